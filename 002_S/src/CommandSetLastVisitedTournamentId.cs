/*
 * Protobuf-net message carrying a single tournament identifier string in field 1.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetLastVisitedTournamentId")]
  public class CommandSetLastVisitedTournamentId : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The initializer and DefaultValue agree. An id equal to them is not serialized, and decoding
    /// a message without field 1 gives back the same value.
    /// </summary>
    private string _TournamentId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string TournamentId
    {
      get { return _TournamentId; }
      set { _TournamentId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
