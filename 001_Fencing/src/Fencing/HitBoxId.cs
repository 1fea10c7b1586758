/*
 * Hit region: Null is zero and the default, Head is 1 and Body is 2.
 */
namespace Fencing
{
    public enum HitBoxId
    {
        Null = 0,
        Head = 1,
        Body = 2,
    }

}
