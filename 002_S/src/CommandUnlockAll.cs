/*
 * Defines a protobuf-net message with three int amounts (fields 1 to 3), a
 * CommandPvpProcessResults value (field 4) and an unlockAll flag (field 5), each omitted while it
 * holds its default. Readers fill absent fields from the initializers, and every initializer
 * matches its DefaultValue.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandUnlockAll")]
  public class CommandUnlockAll : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private int _ingameAmount = default(int);
    /// <summary>
    /// The three amounts use TwosComplement varints: 100 takes one byte (0x64) after the tag, 200
    /// needs two bytes, and any negative amount takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ingameAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
    public int ingameAmount
    {
      get { return _ingameAmount; }
      set { _ingameAmount = value; }
    }
    private int _realAmount = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"realAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
    public int realAmount
    {
      get { return _realAmount; }
      set { _realAmount = value; }
    }
    private int _expAmount = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
    public int expAmount
    {
      get { return _expAmount; }
      set { _expAmount = value; }
    }
    
    /// <summary>
    /// The value starts as null and is skipped on write while it stays null; a reader that finds no
    /// field 4 leaves it null.
    /// </summary>
    private CommandPvpProcessResults _CommandPvpProcessResults = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CommandPvpProcessResults", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
    public CommandPvpProcessResults CommandPvpProcessResults
    {
      get { return _CommandPvpProcessResults; }
      set { _CommandPvpProcessResults = value; }
    }
    private bool _unlockAll = default(bool);
    /// <summary>
    /// Setting unlockAll to true writes 0x28 0x01, and false is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unlockAll", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
    public bool unlockAll
    {
      get { return _unlockAll; }
      set { _unlockAll = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
