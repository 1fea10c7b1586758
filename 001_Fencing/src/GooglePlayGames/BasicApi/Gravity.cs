namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Constants representing different screen layout positions. Used by
    /// <see cref="PlayGamesPlatform.SetGravityForPopups"/>.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// The numbers match Android Gravity bit values and can be combined with |, for example TOP
        /// | CENTER_HORIZONTAL = 0x31 = 49.
        /// </summary>
        TOP = 48,//0x30
        BOTTOM = 80,//0x50
        LEFT = 3,//0x3
        RIGHT = 5,//0x5
        CENTER_HORIZONTAL = 1,
    }
}
