/*
 * Defines a protobuf-net message carrying one bool, IsSequenceActive, as field 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetTierUnlockSequence")]
  public class CommandSetTierUnlockSequence : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private bool _IsSequenceActive = false;
    /// <summary>
    /// Only true is ever written, as the two bytes 0x08 0x01; false equals the DefaultValue and is
    /// skipped, and a reader without field 1 keeps false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"IsSequenceActive", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
    public bool IsSequenceActive
    {
      get { return _IsSequenceActive; }
      set { _IsSequenceActive = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
