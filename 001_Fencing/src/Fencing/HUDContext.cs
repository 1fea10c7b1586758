using UiData;

namespace Fencing
{
    // AUTO GENERATED, DO NOT EDIT!
    /// <summary>
    /// MonoBehaviour context
    /// </summary>
    public class HUDContext : MonoBehaviourContext
    {
        private readonly Property<int> _privateRoundNumProperty = new Property<int>(false);
        public Property<int> RoundNumProperty{ get { return _privateRoundNumProperty; } }
        public int RoundNum
        {
            get { return RoundNumProperty.GetValue(); }
            set { RoundNumProperty.SetValue(value);}
        }

        private readonly Property<int> _privatePlayerPointsProperty = new Property<int>(false);
        public Property<int> PlayerPointsProperty{ get { return _privatePlayerPointsProperty; } }
        public int PlayerPoints
        {
            get { return PlayerPointsProperty.GetValue(); }
            set { PlayerPointsProperty.SetValue(value);}
        }

        private readonly Property<int> _privateOpponentPointsProperty = new Property<int>(false);
        public Property<int> OpponentPointsProperty{ get { return _privateOpponentPointsProperty; } }
        public int OpponentPoints
        {
            get { return OpponentPointsProperty.GetValue(); }
            set { OpponentPointsProperty.SetValue(value);}
        }
        public readonly VariableContext<SportsmanContext> PlayerEzVariableContext = new VariableContext<SportsmanContext>(null);
        public SportsmanContext Player
        {
            get { return PlayerEzVariableContext.Value; }
            set{ PlayerEzVariableContext.Value = value;}
        }
        public readonly VariableContext<SportsmanContext> OpponentEzVariableContext = new VariableContext<SportsmanContext>(null);
        public SportsmanContext Opponent
        {
            get { return OpponentEzVariableContext.Value; }
            set{ OpponentEzVariableContext.Value = value;}
        }

        private readonly Property<string> _privateAddInfoProperty = new Property<string>(false);
        public Property<string> AddInfoProperty{ get { return _privateAddInfoProperty; } }
        public string AddInfo
        {
            get { return AddInfoProperty.GetValue(); }
            set { AddInfoProperty.SetValue(value);}
        }

        private readonly Property<string> _privateRoundTimeProperty = new Property<string>(false);
        public Property<string> RoundTimeProperty{ get { return _privateRoundTimeProperty; } }
        public string RoundTime
        {
            get { return RoundTimeProperty.GetValue(); }
            set { RoundTimeProperty.SetValue(value);}
        }

        private readonly Property<bool> _privateEndlessRoundProperty = new Property<bool>(false);
        public Property<bool> EndlessRoundProperty{ get { return _privateEndlessRoundProperty; } }
        public bool EndlessRound
        {
            get { return EndlessRoundProperty.GetValue(); }
            set { EndlessRoundProperty.SetValue(value);}
        }

        private readonly Property<string> _privateObjectiveProperty = new Property<string>(false);
        public Property<string> ObjectiveProperty{ get { return _privateObjectiveProperty; } }
        public string Objective
        {
            get { return ObjectiveProperty.GetValue(); }
            set { ObjectiveProperty.SetValue(value);}
        }

        private readonly Property<bool> _privateIsShowBattleMessageProperty = new Property<bool>(false);
        public Property<bool> IsShowBattleMessageProperty{ get { return _privateIsShowBattleMessageProperty; } }
        public bool IsShowBattleMessage
        {
            get { return IsShowBattleMessageProperty.GetValue(); }
            set { IsShowBattleMessageProperty.SetValue(value);}
        }

        private readonly Property<string> _privateBattleMessageProperty = new Property<string>(false);
        public Property<string> BattleMessageProperty{ get { return _privateBattleMessageProperty; } }
        public string BattleMessage
        {
            get { return BattleMessageProperty.GetValue(); }
            set { BattleMessageProperty.SetValue(value);}
        }

        private readonly Property<float> _privateLeftSportsmanCooldownProperty = new Property<float>(false);
        public Property<float> LeftSportsmanCooldownProperty{ get { return _privateLeftSportsmanCooldownProperty; } }
        public float LeftSportsmanCooldown
        {
            get { return LeftSportsmanCooldownProperty.GetValue(); }
            set { LeftSportsmanCooldownProperty.SetValue(value);}
        }

        private readonly Property<float> _privateRightSportsmanCooldownProperty = new Property<float>(false);
        public Property<float> RightSportsmanCooldownProperty{ get { return _privateRightSportsmanCooldownProperty; } }
        public float RightSportsmanCooldown
        {
            get { return RightSportsmanCooldownProperty.GetValue(); }
            set { RightSportsmanCooldownProperty.SetValue(value);}
        }

        private readonly Property<bool> _privateIsTutorialProperty = new Property<bool>(false);
        public Property<bool> IsTutorialProperty{ get { return _privateIsTutorialProperty; } }
        public bool IsTutorial
        {
            get { return IsTutorialProperty.GetValue(); }
            set { IsTutorialProperty.SetValue(value);}
        }

        private readonly Property<bool> _privateIsConcentrationCompleteProperty = new Property<bool>(false);
        public Property<bool> IsConcentrationCompleteProperty{ get { return _privateIsConcentrationCompleteProperty; } }
        public bool IsConcentrationComplete
        {
            get { return IsConcentrationCompleteProperty.GetValue(); }
            set { IsConcentrationCompleteProperty.SetValue(value);}
        }

    }
}
