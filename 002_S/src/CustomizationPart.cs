/*
 * Declares the customization slots as a protobuf-net enum. Each ProtoEnum pins the wire number to
 * the C# value, 0 through 5, so stored or sent data depends on these numbers, not on the names.
 */
using ProtoBuf;

namespace S {
    [ProtoContract(Name = "CustomizationPart")]
    public enum CustomizationPart {
        [ProtoEnum(Name = "CustomizationPartBody", Value = 0)]
        CustomizationPartBody = 0,
        [ProtoEnum(Name = "CustomizationPartHead", Value = 1)]
        CustomizationPartHead = 1,
        [ProtoEnum(Name = "CustomizationPartLegs", Value = 2)]
        CustomizationPartLegs = 2,
        [ProtoEnum(Name = "CustomizationPartWeapon", Value = 3)]
        CustomizationPartWeapon = 3,
        [ProtoEnum(Name = "CustomizationPartBanner", Value = 4)]
        CustomizationPartBanner = 4,
        [ProtoEnum(Name = "CustomizationPartWeaponZoom", Value = 5)]
        CustomizationPartWeaponZoom = 5
    }
}
