/*
 * Protobuf-net message that carries a single string, ColorPropertyId, in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
				  [Serializable, ProtoContract(Name=@"CommandSetColor")]
	public class CommandSetColor : global::ProtoBuf.IExtensible
  {
		    private global::ProtoBuf.IExtension extensionObject;

					/// <summary>
					/// The initializer matches the DefaultValue, so an unset id is not written and
					/// a missing field 1 decodes to the same default instead of null.
					/// </summary>
					private string _ColorPropertyId = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ColorPropertyId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ColorPropertyId
		{
			get { return _ColorPropertyId; }
			set { _ColorPropertyId = value; }
		}
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
				}
  
}
