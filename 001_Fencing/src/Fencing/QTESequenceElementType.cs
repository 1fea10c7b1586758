namespace Fencing
{
    public enum QTESequenceElementType
    {
        /// <summary>
        /// Null is 0, so an unset element asks for neither attack nor defence.
        /// </summary>
        Null,
        Attack,//нужна атака
        Defence//нужна защита
    }

}
