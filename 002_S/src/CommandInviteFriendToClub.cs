/*
 * Protobuf-net message with no declared fields. It encodes to an empty body unless extension data
 * read from the wire is carried through.
 */
using System;
using ProtoBuf;

namespace S
{
	[Serializable, ProtoContract(Name=@"CommandInviteFriendToClub")]
	public class CommandInviteFriendToClub : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
