// Replacement of the maker's framework (PestelLib.Utils): RandomElement, a uniformly chosen element of a list.
using System.Collections.Generic;

namespace PestelLib.Utils
{
    public static class CollectionExtensions
    {
        public static T RandomElement<T>(this IList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
