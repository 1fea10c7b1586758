/*
 * Shows a loading overlay whose title and description come from Init, and lets a tap close it only
 * after LoadComplete has cleared the loading flag.
 */
using System;
using UiData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fencing
{

    public class LoadingScreen : MonoBehaviour, IPointerClickHandler
    {
	    private LoadingScreenContext _viewModel;

        private void Awake()
        {
            _viewModel = new LoadingScreenContext();
			_viewModel.Model = this;
            GetComponent<UIRootContext>().SetContext(_viewModel);
        }

        /// <summary>
        /// Starts as a no-op so a click with no subscriber does nothing.
        /// </summary>
        public Action<LoadingScreen> OnCloseClick = t => {};

        public void Init(string title, string desc, bool isAutoClose)
        {
            _viewModel.IsLoading = true;
            // False only when both texts are null or empty.
            _viewModel.HasDescription = !(string.IsNullOrEmpty(title) && string.IsNullOrEmpty(desc));
            _viewModel.Title = title;
            _viewModel.Description = desc;
            _viewModel.IsAutoClose = isAutoClose;
        }

        public void LoadComplete()
        {
            _viewModel.IsLoading = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_viewModel.IsLoading)
            {
                OnCloseClick(this);
            }
        }
    }
}
