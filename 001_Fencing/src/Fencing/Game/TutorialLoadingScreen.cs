using UiData;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The screen that covers the start of the tutorial fights; SetLoading shows it as loading.
    /// </summary>
    public class TutorialLoadingScreen : MonoBehaviour
    {
        private LoadingScreenContext _viewModel;

        private void Awake()
        {
            _viewModel = new LoadingScreenContext { Model = this };
            var root = GetComponent<UIRootContext>();
            if (root != null)
            {
                root.SetContext(_viewModel);
            }
        }

        public void SetLoading()
        {
            _viewModel.IsLoading = true;
        }
    }
}
