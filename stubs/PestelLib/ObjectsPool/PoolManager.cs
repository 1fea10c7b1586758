// Replacement of the maker's framework (PestelLib.ObjectsPool): the pool manager object the container makes; the
// client calls none of its members.
using UnityEngine;

namespace PestelLib.ObjectsPool
{
    public class PoolManager : MonoBehaviour
    {
    }
}
