/*
 * Defines the protobuf-net message contracts for client commands. Most classes here declare no
 * fields, so they serialize to an empty payload and only their type tells the commands apart; two
 * classes carry data. Each class implements IExtensible, so fields from a wider schema that these
 * classes do not declare are kept on read and written back out. Tag numbers and DataFormat are the
 * wire identity: renaming a property is harmless, but changing a tag or format breaks exchange
 * with data that has already been serialized.
 */
using ProtoBuf;

namespace S
{
    /// <summary>
    /// Declares no members, so an instance encodes to zero bytes and the type alone carries the
    /// meaning.
    /// </summary>
    [System.Serializable, ProtoContract(Name = @"CommandMkTowerStarted")]
    public  class CommandMkTowerStarted : IExtensible
    {
        /// <summary>
        /// Holds unknown fields met while reading. It stays null until protobuf-net asks for it
        /// with createIfMissing true, so a message with no unknown data allocates nothing.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Passes the field by ref so Extensible.GetExtensionObject can create the extension and
        /// store it on first demand. The explicit interface implementation keeps the method off the
        /// class's public surface.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandMkBattleStarted")]
    public  class CommandMkBattleStarted : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandEnteredLeaderboardScreen")]
    public  class CommandEnteredLeaderboardScreen : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandClearMkTowerMessages")]
    public class CommandClearMkTowerMessages : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandAdvertisementForMkEnergy")]
    public class CommandAdvertisementForMkEnergy : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandRemoveNotificationToIndex")]
    public class CommandRemoveNotificationToIndex : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Zero is both the initial value and the DefaultValue, so an index of 0 is not written at
        /// all. A reader that finds no field 1 also ends up with 0, so the two cases look the same.
        /// TwosComplement writes a plain varint, so a negative index takes ten bytes.
        /// </summary>
        private int _index = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandPlayerRegistrationDate")]
    public class CommandPlayerRegistrationDate : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandCleanPlayerFightStaticTier")]
    public class CommandCleanPlayerFightStaticTier : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable, ProtoContract(Name = @"CommandMessageBoxEventNotification")]
    public  class CommandMessageBoxEventNotification : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Starts as the empty string, which matches its DefaultValue, so an unset id is left out
        /// of the payload and reads back as "".
        /// </summary>
        private string _MessageId = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"MessageId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }
        private NotificationMessageType _NotificationMessageType = NotificationMessageType.Default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"NotificationMessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(NotificationMessageType.Default)]
        public NotificationMessageType NotificationMessageType
        {
            get { return _NotificationMessageType; }
            set { _NotificationMessageType = value; }
        }
        /// <summary>
        /// The initializer and the DefaultValue are both GameResultDraw, so a draw is never written
        /// and a missing field 3 decodes as a draw. Changing only one of the two would make omitted
        /// data read as a different result from the one the sender meant.
        /// </summary>
        private EloRatingGameResult _GameResult = EloRatingGameResult.GameResultDraw;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"GameResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EloRatingGameResult.GameResultDraw)]
        public EloRatingGameResult GameResult
        {
            get { return _GameResult; }
            set { _GameResult = value; }
        }
        /// <summary>
        /// Tag 4 completes the notification payload. As with the three members above, it is written
        /// only when it differs from its default.
        /// </summary>
        private string _ModelId = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ModelId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ModelId
        {
            get { return _ModelId; }
            set { _ModelId = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
