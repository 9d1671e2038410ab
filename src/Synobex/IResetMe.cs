namespace Synobex
{
    /// <summary>
    /// An object that ResetManager puts back to its start state.
    /// </summary>
    public interface IResetMe
    {
        void MyReset();
        int GetID();
    }
}
