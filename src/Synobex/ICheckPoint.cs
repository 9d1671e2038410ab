/*
 * CheckPointManager reads each checkpoint's id and restarts it with NewGame.
 */
namespace Synobex
{
    public interface ICheckPoint
    {
        CheckPointId GetCheckPointId();
        void NewGame();
    }
}
