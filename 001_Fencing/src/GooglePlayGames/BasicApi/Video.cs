using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The indicator for which type of recording mode to use when video capturing.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1 and not 0, so a default-initialised field reads as File, not Unknown.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1
    }
    /// <summary>
    /// The indicator for which type of quality to use when video capturing.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Here too 0 is SD, so an unset field reads as SD rather than Unknown.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3
    }
    /// <summary>
    /// The indicator for the state of the capture overlay UI.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member has value 0, so a default-initialised value matches none of these states.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
}
