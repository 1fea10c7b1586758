namespace Fencing {
    /// <summary>
    /// NULL is 0, the default value. FAKE_MISS is a separate member, so a check that matches only
    /// MISS does not catch FAKE_MISS.
    /// </summary>
    public enum HitResult {
        /// <summary>
        /// на всякий случай - читайте - хз что это
        /// </summary>
        NULL,
        /// <summary>
        /// попадание
        /// </summary>
        HIT,
        /// <summary>
        /// обманный финт
        /// </summary>
        FAKE_MISS,
        /// <summary>
        /// промах
        /// </summary>
        MISS,
        /// <summary>
        /// попадание в блок
        /// </summary>
        BLOCKED,
    }

}
