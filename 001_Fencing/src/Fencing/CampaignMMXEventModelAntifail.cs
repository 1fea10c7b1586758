/*
 * Four seconds after the component starts, activates the serialized object if it is still
 * inactive.
 */
using System.Collections;
using UnityEngine;

namespace Fencing
{
    public class CampaignMMXEventModelAntifail : MonoBehaviour
    {
        [SerializeField] private GameObject _antifailObj;

        private IEnumerator Start()
        {
            yield return new WaitForSeconds(4f);

            if (!_antifailObj.activeSelf)
            {
                _antifailObj.SetActive(true);
            }
        }
    }
}
