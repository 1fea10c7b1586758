/*
 * Defines a protobuf-net message holding one TutorialFlags value as field 1 and keeping unknown
 * fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandTutorInfoPassed")]
  public class CommandTutorInfoPassed : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private TutorialFlags _Flag = TutorialFlags.MainMenuTutor;
    /// <summary>
    /// The enum is written as a varint of its underlying value and is omitted while it equals
    /// MainMenuTutor, the same value the field is initialized to.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(TutorialFlags.MainMenuTutor)]
    public TutorialFlags Flag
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
