// Stand-in for the Unity IAP tutorial's sample script (CompleteProject.Purchaser). The client names its namespace in a
// using line and calls nothing in it, so the class is empty.
using UnityEngine;

namespace CompleteProject
{
    public class Purchaser : MonoBehaviour
    {
    }
}
