using UnityEngine;

namespace Synobex
{
    public interface ICheckPoint
    {
        CheckPointId GetCheckPointId();
        Act GetAct();
        Chapter GetChapter();
        Zone GetZone();
        void NewGame();
        Transform GetTransform();
    }
}
