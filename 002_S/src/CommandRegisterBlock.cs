/*
 * Defines a protobuf-net message pairing a LevelId string (field 1) with a CountOfBlocks int
 * (field 2).
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandRegisterBlock")]
  public class CommandRegisterBlock : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _LevelId = "";
    /// <summary>
    /// The string is written length-prefixed only when it differs from its DefaultValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"LevelId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string LevelId
    {
      get { return _LevelId; }
      set { _LevelId = value; }
    }
    private int _CountOfBlocks = default(int);
    /// <summary>
    /// TwosComplement writes a plain varint: a count of 3 becomes 0x10 0x03, 0 is omitted as the
    /// default, and a negative count takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CountOfBlocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
    public int CountOfBlocks
    {
      get { return _CountOfBlocks; }
      set { _CountOfBlocks = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
