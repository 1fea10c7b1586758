/*
 * Lets the player skip the intro camera once touch input is allowed. Update looks for a touch in
 * its Began phase, a held left mouse button or Escape. With no dialog visible, it calls Skip,
 * which stops the intro, disables this component and shows the touch hint.
 */
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class IntroScreen : MonoBehaviour 
    {
		[DependencyAttribute]
		private IntroCamera _intro;
		[DependencyAttribute]
		private Gui _gui;
		[SerializeField]
		private GameObject _touchHint;

		private bool _isTouchAvailable = false;

		public void SetTouchStatus(bool isAvailable)
		{
			_isTouchAvailable = isAvailable;
			_touchHint.SetActive(isAvailable);
		}

		private void Start ()
		{
		    ContainerHolder.Container.BuildUp(this);
		}

	    public void Skip()
	    {
	        if (_intro != null)
	        {
	            _intro.Skip();
	        }
	        // Disabling stops Update, so input can trigger Skip only once; the hint is then turned
	        // on.
	        enabled = false;
	        SetTouchStatus(true);
	    }
		
		private void Update()
		{
		    bool touch = false;
            if (_isTouchAvailable)
			{
				// Only touches in their Began phase count; the first one found ends the scan.
				for (int i = 0, count = Input.touchCount; i < count; i++)
				{
				    if (Input.GetTouch(i).phase == TouchPhase.Began)
				    {
				        touch = true;
				        break;
				    }
				}
				if (Input.GetMouseButton(0))
				{
				    touch = true;
				}

                touch |= Input.GetKeyDown(KeyCode.Escape);

				if (touch && !_gui.AnyVisibleDialog)
				{
                    Skip();
				}
			}
		}
    }
}
