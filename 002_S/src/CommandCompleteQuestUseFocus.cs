/*
 * Protobuf-net message that carries one counter in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
	[Serializable, ProtoContract(Name=@"CommandCompleteQuestUseFocus")]
	public class CommandCompleteQuestUseFocus : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Written as a two's-complement varint only when nonzero. Zero is skipped, and a negative
		/// count would take ten bytes on the wire.
		/// </summary>
		private int _CounterOfUseFocus = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CounterOfUseFocus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int CounterOfUseFocus
		{
			get { return _CounterOfUseFocus; }
			set { _CounterOfUseFocus = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
}
