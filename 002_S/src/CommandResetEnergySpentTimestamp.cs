/*
 * Protobuf-net message with no declared fields. Serialized, it is empty except for any extension
 * fields it picked up while being decoded.
 */
using System;
using ProtoBuf;

namespace S
{
	[Serializable, ProtoContract(Name=@"CommandResetEnergySpentTimestamp")]
	public class CommandResetEnergySpentTimestamp :
		global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
