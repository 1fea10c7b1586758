namespace Fencing
{
    public enum QTESequenceDirection
    {
        /// <summary>
        /// None is 0, so a default-initialised element has no direction.
        /// </summary>
        None,//пустая - обычная кнопка - без резких движений
        Left,
        Right
    }

}
