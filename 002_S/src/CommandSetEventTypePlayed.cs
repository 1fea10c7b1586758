/*
 * Protobuf-net message that pairs a level identifier string (field 1) with a CampaignEventType
 * (field 2).
 */
using System;
using ProtoBuf;

namespace S
{
  [Serializable, ProtoContract(Name=@"CommandSetEventTypePlayed")]
  public class CommandSetEventTypePlayed : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is a string, unlike the int CurrenLevel in CampaignLevelState. Its default is not
    /// written, and a missing field 1 leaves the initializer value in place.
    /// </summary>
    private string _CurrentLevel = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CurrentLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string CurrentLevel
    {
      get { return _CurrentLevel; }
      set { _CurrentLevel = value; }
    }
    /// <summary>
    /// Enums are written as the varint of their underlying number. CampaignEventTypeRegular is the
    /// default, so a Regular event type sends no field 2 and an absent field 2 decodes as Regular.
    /// </summary>
    private S.CampaignEventType _EventType = CampaignEventType.CampaignEventTypeRegular;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"EventType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CampaignEventType.CampaignEventTypeRegular)]
    public S.CampaignEventType EventType
    {
      get { return _EventType; }
      set { _EventType = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
