using UnityEngine;
using UnityEngine.EventSystems;

namespace UiData
{
#if PROTOBUF
    [ProtoBuf.ProtoContract]
#endif
    [System.Serializable]
    public class UICommandBinding : UIBinding, IPointerDownHandler
	{
		protected System.Delegate _command;

		protected override void Unbind()
		{
			base.Unbind();
			_command = null;
		}

        protected override void Bind()
        {
            base.Bind();
            var context = GetContext(Path);
            if (context == null) return;

            _command = context.FindCommand(Path, this);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            UICommandEventDispatcher.Execute(this);
        }
    }
}
