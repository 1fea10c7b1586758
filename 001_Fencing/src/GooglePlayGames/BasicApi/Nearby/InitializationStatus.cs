namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Status used by the nearby connections initialize callback.
    /// com.google.android.gms.nearby.connection.Connections.InitializeResult#getStatus()
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Success is 0, so a default-initialised status reads as success.
        /// </summary>
        Success = 0,
        VersionUpdateRequired = 1,
        InternalError = 2
    }
}
