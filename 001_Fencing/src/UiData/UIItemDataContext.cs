using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UiData
{
    #if PROTOBUF
    [ProtoBuf.ProtoContract]
    #endif
    [Serializable]
    public class UIItemDataContext : UIDataContext, IPointerDownHandler, IPointerUpHandler
    {
        public UIItemsSourceBinding ItemsSource { get; private set; }
        
        public event Action OnSelectedChange;

        private bool _selected;

        public bool Selected
        {
            get { return _selected; }
            private set
            {
                bool notify = value != _selected && OnSelectedChange != null;
                _selected = value;
                if (notify) OnSelectedChange();
            }
        }

        public int Index { get; private set; }
        private Button button;

        void Start()
        {
            button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(OnClick);
        }

        void OnDestroy()
        {
            if (button != null)
                button.onClick.RemoveListener(OnClick);
        }

        private void Update()
        {
            if (ItemsSource == null)
            {
                ItemsSource = UIUtils.GetComponentInParents<UIItemsSourceBinding>(gameObject);
            }
        }

        private void OnClick()
        {
            if (ItemsSource != null)
            {
                ItemsSource.OnSelectionChange(gameObject);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (ItemsSource != null)
            {
                ItemsSource.OnPointerChangeOnItem(gameObject, true);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (ItemsSource != null)
            {
                ItemsSource.OnPointerChangeOnItem(gameObject, false);
            }
        }

        public void SetSelected(bool selected)
        {
            Selected = selected;
        }

        public void SetIndex(int index)
        {
            Index = index;
        }

        public void SetContext(Context c)
        {
            _context = c;

            var bindings = gameObject.GetComponentsInChildren<UIBinding>();
            foreach (var binding in bindings)
            {
                binding.UpdateBinding();
            }
            var multiBindings = gameObject.GetComponentsInChildren<UIMultiBinding>();
            foreach (var binding in multiBindings)
            {
                binding.UpdateBinding();
            }
        }
    }
}
