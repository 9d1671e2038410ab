using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// One checkpoint's address (act, chapter, zone) and, for a checkpoint in a loaded level, its
    /// place. Two ids with the same address are equal.
    /// </summary>
    public class CheckPointId
    {
        readonly Act act;
        readonly Chapter chapter;
        readonly Zone zone;
        readonly Transform transform;

        public CheckPointId(Act act, Chapter chapter, Zone zone) : this(act, chapter, zone, null) { }

        public CheckPointId(Act act, Chapter chapter, Zone zone, Transform transform)
        {
            this.act = act;
            this.chapter = chapter;
            this.zone = zone;
            this.transform = transform;
        }

        public Act GetAct() { return act; }
        public Chapter GetChapter() { return chapter; }
        public Zone GetZone() { return zone; }
        public Transform GetTransform() { return transform; }

        public override bool Equals(object obj)
        {
            var other = obj as CheckPointId;
            return other != null && other.act == act && other.chapter == chapter && other.zone == zone;
        }

        public override int GetHashCode()
        {
            return ((int)act * 100 + (int)chapter) * 100 + (int)zone;
        }

        public override string ToString()
        {
            return string.Concat(act, " / ", chapter, " / ", zone);
        }
    }
}
