/*
 * Protobuf-net message that sends one friend count in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
				  [Serializable, ProtoContract(Name=@"CommandCheckClubFriendsCount")]
	public class CommandCheckClubFriendsCount : global::ProtoBuf.IExtensible
  {
		    private global::ProtoBuf.IExtension extensionObject;

					/// <summary>
					/// Zero is the default, so a count of zero produces an empty message body. A
					/// missing field 1 decodes back as zero, not as an error.
					/// </summary>
					private int _FriendCount = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FriendCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int FriendCount
		{
			get { return _FriendCount; }
			set { _FriendCount = value; }
		}
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			  { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
				}
  
}
