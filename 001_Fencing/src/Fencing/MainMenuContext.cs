/*
 * Holds the state a main menu view binds to, as a component deriving from MonoBehaviourContext.
 * Scalar values live in private readonly Property fields, each published twice: as the Property
 * object for binding, and as a plain property whose getter and setter call GetValue and SetValue.
 * Four nested LockerContext values are held instead in public readonly VariableContext fields,
 * wrapped by properties that read and write their Value. No property here is computed from
 * another, so callers set every flag and text directly.
 */
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UiData;

namespace Fencing
{
    public class MainMenuContext : MonoBehaviourContext, IModelReference
    {
        /// <summary>
        /// The backing fields are readonly and built at construction, so a Property taken by a
        /// binding is the same object for the life of the component, and only its value changes.
        /// </summary>
        private readonly Property<bool> _privateIsDebugModeProperty = new Property<bool>(false);
        private readonly Property<bool> _privateOnlyPlayAvailableProperty = new Property<bool>(false);
        /// <summary>
        /// Attack speeds and AI state are kept as strings, so whatever sets them decides the text
        /// format. This class does no number formatting or parsing.
        /// </summary>
        private readonly Property<string> _privatePlayerAttackSpeedProperty = new Property<string>(false);
        private readonly Property<string> _privateAIAttackSpeedProperty = new Property<string>(false);
        private readonly Property<string> _privateAIStateProperty = new Property<string>(false);
        private readonly Property<bool> _privateLoggedInProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsEditorProperty = new Property<bool>(false);

        /// <summary>
        /// Unlike the scalar fields, these are public, so binding code can reach a VariableContext
        /// directly as well as through the locker properties below. Each is constructed with a null
        /// argument rather than a LockerContext.
        /// </summary>
        public readonly VariableContext<LockerContext> PvpLockerEzVariableContext = new VariableContext<LockerContext>(null);
        public readonly VariableContext<LockerContext> CustomizationLockerEzVariableContext = new VariableContext<LockerContext>(null);
        public readonly VariableContext<LockerContext> StyleGroupsLockerEzVariableContext = new VariableContext<LockerContext>(null);
        public readonly VariableContext<LockerContext> ClubLockerEzVariableContext = new VariableContext<LockerContext>(null);

        /// <summary>
        /// The Visited flags are independent booleans. Nothing here sets or clears them in response
        /// to a locker or a New flag.
        /// </summary>
        private readonly Property<bool> _privateIsPvpVisitedProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsCustomizationVisitedProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsStylesVisitedProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsClubVisitedProperty = new Property<bool>(false);
        /// <summary>
        /// IsLoggingInFB is kept apart from LoggedIn, so both can be true at once unless the caller
        /// clears one when the other changes.
        /// </summary>
        private readonly Property<bool> _privateIsLoggingInFBProperty = new Property<bool>(false);
        /// <summary>
        /// This is the only integer value in the context, and it passes through this class
        /// unchanged.
        /// </summary>
        private readonly Property<int> _privateRevenueUnusedProperty = new Property<int>(false);

        /// <summary>
        /// IsLeaderboardVisited is declared among the New flags but is read and written like the
        /// other Visited flags. Every flag in both groups is an independent boolean.
        /// </summary>
        private readonly Property<bool> _privateIsNewCustomizationProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsNewStyleGroupProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsNewTournamentProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsNewCompletedMissionsProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsLeaderboardVisitedProperty = new Property<bool>(false);

        /// <summary>
        /// Model is an untyped slot that this class never reads or writes, so code that uses it has
        /// to cast it to whatever it stored.
        /// </summary>
        public object Model { get; set; }
        public Property<bool> IsDebugModeProperty
        {
            get
            {
                return _privateIsDebugModeProperty;
            }
        }

        public bool IsDebugMode
        {
            get { return IsDebugModeProperty.GetValue(); }
            // The getter and setter keep no copy of their own, so IsDebugMode and
            // IsDebugModeProperty always report the same stored value.
            set { IsDebugModeProperty.SetValue((value)); }
        }

        public Property<bool> OnlyPlayAvailableProperty
        {
            get
            {
                return _privateOnlyPlayAvailableProperty;
            }
        }

        public bool OnlyPlayAvailable
        {
            get { return OnlyPlayAvailableProperty.GetValue(); }
            set { OnlyPlayAvailableProperty.SetValue((value)); }
        }

        public Property<string> PlayerAttackSpeedProperty
        {
            get
            {
                return _privatePlayerAttackSpeedProperty;
            }
        }

        /// <summary>
        /// This class never assigns a value here, so the text comes entirely from outside.
        /// </summary>
        public string PlayerAttackSpeed
        {
            get { return PlayerAttackSpeedProperty.GetValue(); }
            set { PlayerAttackSpeedProperty.SetValue((value)); }
        }

        public Property<string> AIAttackSpeedProperty
        {
            get
            {
                return _privateAIAttackSpeedProperty;
            }
        }

        public string AIAttackSpeed
        {
            get { return AIAttackSpeedProperty.GetValue(); }
            set { AIAttackSpeedProperty.SetValue((value)); }
        }

        public Property<string> AIStateProperty
        {
            get
            {
                return _privateAIStateProperty;
            }
        }

        public string AIState
        {
            get { return AIStateProperty.GetValue(); }
            set { AIStateProperty.SetValue((value)); }
        }

        public Property<bool> LoggedInProperty
        {
            get
            {
                return _privateLoggedInProperty;
            }
        }

        public bool LoggedIn
        {
            get { return LoggedInProperty.GetValue(); }
            set { LoggedInProperty.SetValue((value)); }
        }

        public Property<bool> IsEditorProperty
        {
            get
            {
                return _privateIsEditorProperty;
            }
        }

        /// <summary>
        /// IsEditor is not detected here, so the value is whatever the owning code assigns.
        /// </summary>
        public bool IsEditor
        {
            get { return IsEditorProperty.GetValue(); }
            set { IsEditorProperty.SetValue((value)); }
        }

        /// <summary>
        /// Setting a locker replaces the object stored in its VariableContext field, while the
        /// field itself is never replaced. Code holding PvpLockerEzVariableContext therefore reads
        /// the current locker through Value.
        /// </summary>
        public LockerContext PvpLocker
        {
            get { return PvpLockerEzVariableContext.Value; }
            set { PvpLockerEzVariableContext.Value = value; }
        }

        public LockerContext CustomizationLocker
        {
            get { return CustomizationLockerEzVariableContext.Value; }
            set { CustomizationLockerEzVariableContext.Value = value; }
        }

        public LockerContext StyleGroupsLocker
        {
            get { return StyleGroupsLockerEzVariableContext.Value; }
            set { StyleGroupsLockerEzVariableContext.Value = value; }
        }

        public LockerContext ClubLocker
        {
            get { return ClubLockerEzVariableContext.Value; }
            set { ClubLockerEzVariableContext.Value = value; }
        }

        public Property<bool> IsPvpVisitedProperty
        {
            get
            {
                return _privateIsPvpVisitedProperty;
            }
        }

        public bool IsPvpVisited
        {
            get { return IsPvpVisitedProperty.GetValue(); }
            set { IsPvpVisitedProperty.SetValue((value)); }
        }

        public Property<bool> IsCustomizationVisitedProperty
        {
            get
            {
                return _privateIsCustomizationVisitedProperty;
            }
        }

        public bool IsCustomizationVisited
        {
            get { return IsCustomizationVisitedProperty.GetValue(); }
            set { IsCustomizationVisitedProperty.SetValue((value)); }
        }

        public Property<bool> IsStylesVisitedProperty
        {
            get
            {
                return _privateIsStylesVisitedProperty;
            }
        }

        public bool IsStylesVisited
        {
            get { return IsStylesVisitedProperty.GetValue(); }
            set { IsStylesVisitedProperty.SetValue((value)); }
        }

        public Property<bool> IsClubVisitedProperty
        {
            get
            {
                return _privateIsClubVisitedProperty;
            }
        }

        public bool IsClubVisited
        {
            get { return IsClubVisitedProperty.GetValue(); }
            set { IsClubVisitedProperty.SetValue((value)); }
        }

        public Property<bool> IsLoggingInFBProperty
        {
            get
            {
                return _privateIsLoggingInFBProperty;
            }
        }

        public bool IsLoggingInFB
        {
            get { return IsLoggingInFBProperty.GetValue(); }
            set { IsLoggingInFBProperty.SetValue((value)); }
        }

        public Property<int> RevenueUnusedProperty
        {
            get
            {
                return _privateRevenueUnusedProperty;
            }
        }

        /// <summary>
        /// This class applies no range check before SetValue, so negative numbers reach the
        /// Property as given.
        /// </summary>
        public int RevenueUnused
        {
            get { return RevenueUnusedProperty.GetValue(); }
            set { RevenueUnusedProperty.SetValue((value)); }
        }

        public Property<bool> IsNewCustomizationProperty
        {
            get
            {
                return _privateIsNewCustomizationProperty;
            }
        }

        /// <summary>
        /// IsNewCustomization and IsCustomizationVisited are independent, so clearing one when the
        /// other changes is left to the caller.
        /// </summary>
        public bool IsNewCustomization
        {
            get { return IsNewCustomizationProperty.GetValue(); }
            set { IsNewCustomizationProperty.SetValue((value)); }
        }

        public Property<bool> IsNewStyleGroupProperty
        {
            get
            {
                return _privateIsNewStyleGroupProperty;
            }
        }

        public bool IsNewStyleGroup
        {
            get { return IsNewStyleGroupProperty.GetValue(); }
            set { IsNewStyleGroupProperty.SetValue((value)); }
        }

        public Property<bool> IsNewTournamentProperty
        {
            get
            {
                return _privateIsNewTournamentProperty;
            }
        }

        public bool IsNewTournament
        {
            get { return IsNewTournamentProperty.GetValue(); }
            set { IsNewTournamentProperty.SetValue((value)); }
        }

        public Property<bool> IsNewCompletedMissionsProperty
        {
            get
            {
                return _privateIsNewCompletedMissionsProperty;
            }
        }

        public bool IsNewCompletedMissions
        {
            get { return IsNewCompletedMissionsProperty.GetValue(); }
            set { IsNewCompletedMissionsProperty.SetValue((value)); }
        }

        public Property<bool> IsLeaderboardVisitedProperty
        {
            get
            {
                return _privateIsLeaderboardVisitedProperty;
            }
        }

        /// <summary>
        /// This last pair follows the same pattern, with the getter and setter reaching one
        /// Property field through IsLeaderboardVisitedProperty.
        /// </summary>
        public bool IsLeaderboardVisited
        {
            get { return IsLeaderboardVisitedProperty.GetValue(); }
            set { IsLeaderboardVisitedProperty.SetValue((value)); }
        }
    }
}
