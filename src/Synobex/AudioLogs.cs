namespace Synobex
{
    /// <summary>
    /// The audio logs (category AudioLog); a log's name shows as "LOG  1" for Log_01. None (0) is no log.
    /// </summary>
    public enum AudioLogs
    {
        None,
        Log_01,
        Log_02,
        Log_03,
        Log_04,
        Log_05,
        video_log_8_Final_Audio_Log
    }
}
