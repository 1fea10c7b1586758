/*
 * Defines a protobuf-net message with three optional fields: a BattleActionType (field 1), a
 * LevelId string (field 2) and an IsFirst flag (field 3).
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandQuestRegisterBattleAction")]
  public class CommandQuestRegisterBattleAction : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private BattleActionType _ActionType = BattleActionType.Null;
    /// <summary>
    /// The enum is written as a varint of its underlying value and is skipped while it equals
    /// BattleActionType.Null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ActionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(BattleActionType.Null)]
    public BattleActionType ActionType
    {
      get { return _ActionType; }
      set { _ActionType = value; }
    }
    private string _LevelId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"LevelId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string LevelId
    {
      get { return _LevelId; }
      set { _LevelId = value; }
    }
    private bool _IsFirst = false;
    /// <summary>
    /// A bool is written as a one-byte varint, so IsFirst true produces 0x18 0x01, while false
    /// matches the DefaultValue and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IsFirst", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
    public bool IsFirst
    {
      get { return _IsFirst; }
      set { _IsFirst = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
