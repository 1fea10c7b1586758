/*
 * Declares the enum types used by the protocol messages. On each member, the ProtoEnum Value fixes
 * the integer written on the wire and the Name is its label in the schema. In every member here
 * the C# value equals the ProtoEnum Value, so casting to int gives the wire number. Protobuf
 * stores enums as integers, so renaming a member is harmless, but renumbering one changes the
 * meaning of data already written. BattleActionFamily and BattleActionType share their numbering
 * for the common moves, from 1 for Jab to 21 for SideStep.
 */
using System;

namespace S
{
    /// <summary>
    /// Type of ability.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AbilityType")]
    public enum AbilityType
    {
        /// <summary>
        /// NoAbility sits at zero, so default(AbilityType) and an AbilityType field missing from a
        /// message both read as NoAbility.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NoAbility", Value = 0)]
        NoAbility = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"DodgeLastHit", Value = 1)]
        DodgeLastHit = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"BreakParry", Value = 2)]
        BreakParry = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"RefillEnergy", Value = 3)]
        RefillEnergy = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"IncreaseReward", Value = 4)]
        IncreaseReward = 4
    }

    /// <summary>
    /// Each mastered animation sits exactly 11 above its base move. For example, AnimJab is 6 and
    /// AnimJabMastered is 17, and AnimWeaponGame is 16 and AnimWeaponGameMastered is 27. The values
    /// from AnimIdle to AnimSabreIdle (1 to 5) have no mastered counterpart. Inserting a new base
    /// animation into the 6 to 16 run would break that fixed spacing.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AnimationId")]
    public enum AnimationId
    {
        /// <summary>
        /// AnimNoneId at zero is what an unset animation field decodes to.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"AnimNoneId", Value = 0)]
        AnimNoneId = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimIdle", Value = 1)]
        AnimIdle = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimMoveForward", Value = 2)]
        AnimMoveForward = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimMoveBackward", Value = 3)]
        AnimMoveBackward = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimJumpBack", Value = 4)]
        AnimJumpBack = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimSabreIdle", Value = 5)]
        AnimSabreIdle = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimJab", Value = 6)]
        AnimJab = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimLunge", Value = 7)]
        AnimLunge = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimParry", Value = 8)]
        AnimParry = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimRemise", Value = 9)]
        AnimRemise = 9,
        
        [global::ProtoBuf.ProtoEnum(Name = @"AnimCounterAttack", Value = 10)]
        AnimCounterAttack = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimFeint", Value = 11)]
        AnimFeint = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimDoublet", Value = 12)]
        AnimDoublet = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimBeat", Value = 13)]
        AnimBeat = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimVolt", Value = 14)]
        AnimVolt = 14,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimCounterTemp", Value = 15)]
        AnimCounterTemp = 15,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimWeaponGame", Value = 16)]
        AnimWeaponGame = 16,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimJabMastered", Value = 17)]
        AnimJabMastered = 17,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimLungeMastered", Value = 18)]
        AnimLungeMastered = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimParryMastered", Value = 19)]
        AnimParryMastered = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimRemiseMastered", Value = 20)]
        AnimRemiseMastered = 20,
        
        [global::ProtoBuf.ProtoEnum(Name = @"AnimCounterAttackMastered", Value = 21)]
        AnimCounterAttackMastered = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimFeintMastered", Value = 22)]
        AnimFeintMastered = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimDoubletMastered", Value = 23)]
        AnimDoubletMastered = 23,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimBeatMastered", Value = 24)]
        AnimBeatMastered = 24,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimVoltMastered", Value = 25)]
        AnimVoltMastered = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimCounterTempMastered", Value = 26)]
        AnimCounterTempMastered = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"AnimWeaponGameMastered", Value = 27)]
        AnimWeaponGameMastered = 27        
    }

    [global::ProtoBuf.ProtoContract(Name = @"ArenaTrackId")]
    public enum ArenaTrackId
    {
        /// <summary>
        /// ArenaTrackIdRandom takes 0, so a track field left unset or omitted decodes as
        /// ArenaTrackIdRandom, not as a numbered track. The numbered tracks run from 1 to 5.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ArenaTrackIdRandom", Value = 0)]
        ArenaTrackIdRandom = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"ArenaTrackId_1", Value = 1)]
        ArenaTrackId_1 = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"ArenaTrackId_2", Value = 2)]
        ArenaTrackId_2 = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"ArenaTrackId_3", Value = 3)]
        ArenaTrackId_3 = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"ArenaTrackId_4", Value = 4)]
        ArenaTrackId_4 = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"ArenaTrackId_5", Value = 5)]
        ArenaTrackId_5 = 5,
    }

    /// <summary>
    /// Values 15 and 16 are not assigned, so the numbering jumps from ActionInquartata at 14 to
    /// ActionDoubletSecondPart at 17. An integer of 15 or 16 cast to this enum gives a value with
    /// no named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BattleActionFamily")]
    public enum BattleActionFamily
    {
        [global::ProtoBuf.ProtoEnum(Name = @"ActionNull", Value = 0)]
        ActionNull = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionJab", Value = 1)]
        ActionJab = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionFeint", Value = 2)]
        ActionFeint = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionParry", Value = 3)]
        ActionParry = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionAttackJump", Value = 4)]
        ActionAttackJump = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionCounterAttack", Value = 5)]
        ActionCounterAttack = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionSecond", Value = 6)]
        ActionSecond = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionDoublet", Value = 7)]
        ActionDoublet = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionLunge", Value = 8)]
        ActionLunge = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionBeat", Value = 9)]
        ActionBeat = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionRemise", Value = 10)]
        ActionRemise = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionCounterTemp", Value = 11)]
        ActionCounterTemp = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionVolt", Value = 12)]
        ActionVolt = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionWeaponGame", Value = 13)]
        ActionWeaponGame = 13,
        
        [global::ProtoBuf.ProtoEnum(Name = @"ActionInquartata", Value = 14)]
        ActionInquartata = 14,

        /// <summary>
        /// Leaves the same 15–16 gap as BattleActionType, so a value at or above 17 keeps the same
        /// number in both enums.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ActionDoubletSecondPart", Value = 17)]
        ActionDoubletSecondPart = 17,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionJumpForward", Value = 18)]
        ActionJumpForward = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionJumpBackward", Value = 19)]
        ActionJumpBackward = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionParryStepBack", Value = 20)]
        ActionParryStepBack = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionSideStep", Value = 21)]
        ActionSideStep = 21,

    }

    /// <summary>
    /// SlotHidden at 0 is the default slot for any field or array element of this type. The members
    /// from Finisher on drop the Slot prefix, but only the numeric Value matters on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BattleActionSlot")]
    public enum BattleActionSlot
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SlotHidden", Value = 0)]
        SlotHidden = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"SlotAttack", Value = 1)]
        SlotAttack = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"SlotFeint", Value = 2)]
        SlotFeint = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"SlotParry", Value = 3)]
        SlotParry = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"SlotJumpForward", Value = 4)]
        SlotJumpForward = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"SlotJumpBackward", Value = 5)]
        SlotJumpBackward = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"Finisher", Value = 6)]
        Finisher = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"BlockingAttack", Value = 7)]
        BlockingAttack = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"BlockingSpecial", Value = 8)]
        BlockingSpecial = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"Energy", Value = 9)]
        Energy = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"Chat", Value = 10)]
        Chat = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"Opponent", Value = 11)]
        Opponent = 11,
    }

    /// <summary>
    /// Attack here is 1, while BattleActionType.Attack is 32, so the same member name carries
    /// different numbers in the two enums. A cast between them would not map one Attack to the
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BattleActionSubset")]
    public enum BattleActionSubset
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SubsetNone", Value = 0)]
        SubsetNone = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"Attack", Value = 1)]
        Attack = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"Defence", Value = 2)]
        Defence = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"SafeAttack", Value = 3)]
        SafeAttack = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"ReversedHit", Value = 4)]
        ReversedHit = 4,
    }

    /// <summary>
    /// Extends the family numbering with mastered variants from 22 to 31 and further kinds from 32
    /// to 36. Unlike AnimationId, a mastered value has no fixed offset from its base: Volt 12 pairs
    /// with VoltMastered 22, but Jab 1 pairs with JabMastered 27. The pairing therefore cannot be
    /// computed by adding a constant.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BattleActionType")]
    public enum BattleActionType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"Null", Value = 0)]
        Null = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"Jab", Value = 1)]
        Jab = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"Feint", Value = 2)]
        Feint = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"Parry", Value = 3)]
        Parry = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"AttackJump", Value = 4)]
        AttackJump = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"CounterAttack", Value = 5)]
        CounterAttack = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"Second", Value = 6)]
        Second = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"Doublet", Value = 7)]
        Doublet = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"Lunge", Value = 8)]
        Lunge = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"Beat", Value = 9)]
        Beat = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"Remise", Value = 10)]
        Remise = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"CounterTemp", Value = 11)]
        CounterTemp = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"Volt", Value = 12)]
        Volt = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"WeaponGame", Value = 13)]
        WeaponGame = 13,
        
        [global::ProtoBuf.ProtoEnum(Name = @"Inquartata", Value = 14)]
        Inquartata = 14,

        /// <summary>
        /// The numbers 15 and 16 are skipped here as they are in BattleActionFamily, so
        /// DoubletSecondPart through SideStep keep the same values in both enums.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"DoubletSecondPart", Value = 17)]
        DoubletSecondPart = 17,

        [global::ProtoBuf.ProtoEnum(Name = @"JumpForward", Value = 18)]
        JumpForward = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"JumpBackward", Value = 19)]
        JumpBackward = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"ParryStepBack", Value = 20)]
        ParryStepBack = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"SideStep", Value = 21)]
        SideStep = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"VoltMastered", Value = 22)]
        VoltMastered = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"RemiseMastered", Value = 23)]
        RemiseMastered = 23,

        [global::ProtoBuf.ProtoEnum(Name = @"FeintMastered", Value = 24)]
        FeintMastered = 24,

        [global::ProtoBuf.ProtoEnum(Name = @"CounterTempMastered", Value = 25)]
        CounterTempMastered = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"LungeMastered", Value = 26)]
        LungeMastered = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"JabMastered", Value = 27)]
        JabMastered = 27,
    
        [global::ProtoBuf.ProtoEnum(Name = @"DoubletMastered", Value = 28)]
        DoubletMastered = 28,

        [global::ProtoBuf.ProtoEnum(Name = @"BeatMastered", Value = 29)]
        BeatMastered = 29,

        [global::ProtoBuf.ProtoEnum(Name = @"ParryMastered", Value = 30)]
        ParryMastered = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"CounterAttackMastered", Value = 31)]
        CounterAttackMastered = 31,

        [global::ProtoBuf.ProtoEnum(Name = @"Attack", Value = 32)]
        Attack = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"AttackBlocked", Value = 33)]
        AttackBlocked = 33,

        [global::ProtoBuf.ProtoEnum(Name = @"SpecialAttack", Value = 34)]
        SpecialAttack = 34,

        [global::ProtoBuf.ProtoEnum(Name = @"FleshSpecialAttack", Value = 35)]
        FleshSpecialAttack = 35,

        [global::ProtoBuf.ProtoEnum(Name = @"PassiveThrust", Value = 36)]
        PassiveThrust = 36,
    }

    /// <summary>
    /// ActionResultNull at zero is what a missing result field decodes to, so it is distinct from
    /// each of the four real outcomes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"BattleProtocolRecordResult")]
    public enum BattleProtocolRecordResult
    {
        [global::ProtoBuf.ProtoEnum(Name = @"ActionResultNull", Value = 0)]
        ActionResultNull = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionResultHit", Value = 1)]
        ActionResultHit = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionResultMiss", Value = 2)]
        ActionResultMiss = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionResultBlocked", Value = 3)]
        ActionResultBlocked = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"ActionResultTakeHit", Value = 4)]
        ActionResultTakeHit = 4,
    }

    /// <summary>
    /// Regular is 0, so an omitted camera type or a default-initialized one reads as
    /// CampaignCameraTypeRegular.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CampaignCameraType")]
    public enum CampaignCameraType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"CampaignCameraTypeRegular", Value = 0)]
        CampaignCameraTypeRegular = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"CampaignCameraTypeTraining", Value = 1)]
        CampaignCameraTypeTraining = 1
    }
}
