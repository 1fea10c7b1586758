/*
 * Defines a protobuf-net message carrying a QuestId string as field 1, plus an extension store for
 * unknown fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandQuestNotification")]
  public class CommandQuestNotification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _QuestId = "";
    /// <summary>
    /// The string is written with tag byte 0x0A and a length prefix, and only when it differs from
    /// its DefaultValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string QuestId
    {
      get { return _QuestId; }
      set { _QuestId = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
