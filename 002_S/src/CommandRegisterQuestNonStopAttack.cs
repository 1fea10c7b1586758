/*
 * Protobuf-net message with no fields of its own. Any incoming fields are held only in the
 * extension object and are written back out from there.
 */
using System;
using ProtoBuf;

namespace S
{
	[Serializable, ProtoContract(Name=@"CommandRegisterQuestNonStopAttack")]
	public class CommandRegisterQuestNonStopAttack :
		global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
