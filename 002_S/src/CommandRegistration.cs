/*
 * Defines a protobuf-net message with a Name string (field 1), a Country string (field 2) and a
 * SetHomeCountry flag (field 3), all optional.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandRegistration")]
  public class CommandRegistration : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private string _Name = "";
    /// <summary>
    /// Both strings are written as a tag, a varint length and the UTF-8 bytes, and only when they
    /// differ from their DefaultValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _Country = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Country", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
    public string Country
    {
      get { return _Country; }
      set { _Country = value; }
    }
    private bool _SetHomeCountry = false;
    /// <summary>
    /// Nothing in this type links SetHomeCountry to Country; setting it true writes 0x18 0x01,
    /// while false is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"SetHomeCountry", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
    public bool SetHomeCountry
    {
      get { return _SetHomeCountry; }
      set { _SetHomeCountry = value; }
    }

    #region IExtensible Members
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion
  }
}
