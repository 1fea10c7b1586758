/*
 * Runs a feedback form. Awake builds a FeedbackScreenContext that points back at this component
 * and binds it to the UIRootContext on the same object, and Start injects the dependencies. The
 * bound Send method checks subject, message and email and paints each field's outline red or
 * white. Only when all three pass does it queue a SendFeedback request and close the screen;
 * GoBack closes without sending.
 */
using System;
using PestelLib.ServerClientUtils;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

namespace Fencing
{
    public class FeedbackScreen : MonoBehaviour
    {
        [Dependency]
        private MRGS _mrgs;

        [Dependency]
        private Gui _gui;
        
        [Dependency]
        private RequestQueue _requestQueue;
        
        private FeedbackScreenContext _viewModel;

        [SerializeField]
        private Image _captionOutline;
        
        [SerializeField]
        private Image _messageOutline;
        
        [SerializeField]
        private Image _emailOutline;


        private void Awake()
        {
            _viewModel = new FeedbackScreenContext {Model = this};
            var root = gameObject.GetComponent<UiData.UIRootContext>();
            root.SetContext(_viewModel);
        }

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        [BindableMethod]
        public void GoBack()
        {
            _gui.Close(gameObject);
        }

        [BindableMethod]
        public void Send()
        {
            var success = true;
            // All three fields are checked even after one fails, so every bad field is highlighted
            // at once; success is only ever lowered, never raised back.
            UpdateOutline(_captionOutline, _viewModel.Subject, ref success);
            UpdateOutline(_messageOutline, _viewModel.Message, ref success);
            UpdateOutline(_emailOutline, _viewModel.Email, ref success, true);

            if (success)
            {
                // The response callback is empty and the screen closes right after queuing, so the
                // result of the request is never shown.
                _requestQueue.SendRequest(new S.Request
                {
                    SendFeedback = new S.SendFeedback
                    {
                        caption = _viewModel.Subject,
                        description = _viewModel.Message,
                        email = _viewModel.Email
                    }
                }, (resp, data) => { });
                _gui.Close(gameObject);
            }
        }

        private void UpdateOutline(Image outline, string message, ref bool success, bool isEmail = false)
        {
            if (String.IsNullOrEmpty(message))
            {
                outline.color = Color.red;
                success = false;
            }
            else
            {
                outline.color = Color.white;
            }

            // For the email this check runs after the emptiness check and sets the final colour;
            // an empty email also fails here, because the pattern needs at least one character on
            // each side of '@'.
            if (isEmail)
            {
                if (!CheckEmail(message))
                {
                    outline.color = Color.red;
                    success = false;
                }
                else
                {
                    outline.color = Color.white;
                }
            }
        }

        bool CheckEmail(string email)
        {
            // Takes one '@' with allowed characters on both sides and dot-separated domain labels,
            // no dot required: 'a@b' and 'a.b@c-d.org' pass, while 'a@' and 'a@b..c' fail.
            Regex regex = new Regex(@"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9-]+(?:\.[a-zA-Z0-9-]+)*$");
            return email != null && regex.IsMatch(email);
        }
    }
}
