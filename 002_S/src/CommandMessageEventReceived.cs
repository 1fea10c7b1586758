/*
 * Defines a protobuf-net message with a single optional MessageEventId string under field 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandMessageEventReceived")]
  public class CommandMessageEventReceived : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _MessageEventId = "";
    /// <summary>
    /// The value is encoded as tag byte 0x0A, then a varint byte length, then the UTF-8 bytes; a
    /// three-character ASCII id takes five bytes in total.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"MessageEventId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string MessageEventId
    {
      get { return _MessageEventId; }
      set { _MessageEventId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
