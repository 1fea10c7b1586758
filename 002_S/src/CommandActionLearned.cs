/*
 * Defines a protobuf-net message holding one TutorialActionFlags value as field 1, and keeps
 * unknown fields so they survive a round trip.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandActionLearned")]
  public class CommandActionLearned : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private TutorialActionFlags _Flag = TutorialActionFlags.FeintTutoral;
    /// <summary>
    /// The value is written as a varint of the enum's underlying number and is skipped when it
    /// equals FeintTutoral; a reader that finds no field 1 keeps that same initial value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(TutorialActionFlags.FeintTutoral)]
    public TutorialActionFlags Flag
    {
      get { return _Flag; }
      set { _Flag = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
