/*
 * Enum-like class that pairs each TagNameEnum value with its Unity tag string. Four static
 * instances are listed in Values. The static constructor indexes them by enum, so GetFromEnum can
 * turn an id into its tag name, as the trigger filters do.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Synobex
{
    public class TagName
    {
        public static readonly TagName UNTAGGED = new TagName(TagNameEnum.UNTAGGED, "Untagged");
        public static readonly TagName MOVABLE = new TagName(TagNameEnum.MOVABLE, "Movable");
        public static readonly TagName GAMEOVER = new TagName(TagNameEnum.GAMEOVER, "GameOver");
        public static readonly TagName PUZZLE = new TagName(TagNameEnum.PUZZLE, "Puzzle");

        private readonly TagNameEnum id;
        private readonly string name;


        /// <summary>
        /// Static field initializers run in declaration order before the static constructor, so the
        /// four instances and this map both exist when the constructor fills it.
        /// </summary>
        private static readonly Dictionary<TagNameEnum, TagName> BY_ENUM = new Dictionary<TagNameEnum, TagName>();
        private TagName(TagNameEnum id, string name)
        {
            this.id = id;
            this.name = name;
        }
        static TagName()
        {
            foreach (TagName t in Values)
            {
                // Add throws on a repeated id, so every instance needs a distinct enum value.
                BY_ENUM.Add(t.GetEnum(), t);
            }
        }
        public static IEnumerable<TagName> Values
        {
            get {
                yield return UNTAGGED;
                yield return MOVABLE;
                yield return GAMEOVER;
                yield return PUZZLE;
            }
        }

        internal TagNameEnum GetEnum()
        {
            return id;
        }

        public string GetName()
        {
            return name;
        }

        internal static TagName GetFromEnum(TagNameEnum myEnum)
        {
            // An enum value with no instance in Values throws KeyNotFoundException.
            return BY_ENUM[myEnum];
        }

    }
}
