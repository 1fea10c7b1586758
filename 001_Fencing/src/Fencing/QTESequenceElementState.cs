/*
 * State of a QTE sequence element; Null is zero and therefore the default.
 */
namespace Fencing
{
    public enum QTESequenceElementState
    {
        Null,
        Await,
        Active,
        Success,
        Failed
    }

}
