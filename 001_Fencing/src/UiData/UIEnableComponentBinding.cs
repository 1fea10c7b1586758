using System;
using UnityEngine;
using UnityEngine.UI;
using UiData;

namespace UiData
{

	#if PROTOBUF
	[ProtoBuf.ProtoContract]
	#endif
	[Serializable]
	[AddComponentMenu("NData/Enable Component Binding")]
	public class UIEnableComponentBinding : UIBooleanBinding
	{
		#if PROTOBUF
		[ProtoBuf.ProtoMember(1)]
		#endif
		[SerializeField] 
		private Behaviour _component;

		protected override void ApplyNewValue(bool newValue)
		{
			if (_component == null)
			{
                Debug.LogWarning("Component is not setted!");
				return;
			}

			_component.enabled = newValue;
		}
	}
}
