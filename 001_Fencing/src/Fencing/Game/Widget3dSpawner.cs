using System;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Makes the screen widget of a 3D object (from the widget prefab, under the Gui's canvas) when
    /// the object starts, or at once on ForceSpawn, and removes it with the object.
    /// </summary>
    public class Widget3dSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject _widgetPrefab;

        public event Action OnWidgetSpawned = () => { };

        public GameObject Widget { get; private set; }

        private void Start()
        {
            ForceSpawn();
        }

        public void ForceSpawn()
        {
            if (Widget != null)
            {
                return;
            }
            var gui = ContainerHolder.Container.Resolve<Gui>();
            Widget = Instantiate(_widgetPrefab, gui.Canvas.transform, false);
            OnWidgetSpawned();
        }

        private void OnDestroy()
        {
            if (Widget != null)
            {
                Destroy(Widget);
            }
        }
    }
}
