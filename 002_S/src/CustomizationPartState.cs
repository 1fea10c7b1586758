/*
 * Describes one customization slot as a protobuf-net message: which CustomizationPart it is (field
 * 1), plus string Id and Color values (fields 2 and 3). Each field that equals its DefaultValue is
 * left off the wire.
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CustomizationPartState")]
  public class CustomizationPartState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// CustomizationPartBody is the default. A state for the body part therefore writes no field 1,
    /// and any message missing field 1 is read as the body part.
    /// </summary>
    private S.CustomizationPart _Part = CustomizationPart.CustomizationPartBody;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CustomizationPart.CustomizationPartBody)]
    public S.CustomizationPart Part
    {
      get { return _Part; }
      set { _Part = value; }
    }
    private string _Id = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Stored as a plain protobuf string. Nothing here checks its format, so whatever text is set
    /// is sent as is.
    /// </summary>
    private string _Color = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Color", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Color
    {
      get { return _Color; }
      set { _Color = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
