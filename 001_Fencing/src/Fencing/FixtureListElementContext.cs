/*
 * Represents one bracket slot in the fixture list: a name plus four flags. Each value is kept in a
 * Property the UI can bind to, with a typed accessor over the same storage.
 */
using UiData;


namespace Fencing
{
    public class FixtureListElementContext : Context
    {
        private readonly Property<string> _privateNameProperty = new Property<string>();
        private readonly Property<bool> _privatePassedProperty = new Property<bool>();
        private readonly Property<bool> _privateIsPlayerProperty = new Property<bool>();
        private readonly Property<bool> _privateIsRealProperty = new Property<bool>();
        private readonly Property<bool> _privateStrikethroughProperty = new Property<bool>();

        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }
        
        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }
            
        public Property<bool> PassedProperty
        {
            get { return _privatePassedProperty; }
        }
        
        /// <summary>
        /// FixtureListScreen sets this on the loser of each pair; slots still false are the ones it
        /// copies into the next round.
        /// </summary>
        public bool Passed
        {
            get { return PassedProperty.GetValue(); }
            set { PassedProperty.SetValue(value); }
        }
        public Property<bool> IsPlayerProperty
        {
            get { return _privateIsPlayerProperty; }
        }
        
        /// <summary>
        /// True on both slots of the player's current pair; FixtureListScreen clears it on the old
        /// pair and sets it on the new one each round.
        /// </summary>
        public bool IsPlayer
        {
            get { return IsPlayerProperty.GetValue(); }
            set { IsPlayerProperty.SetValue(value); }
        }
        public Property<bool> IsRealProperty
        {
            get { return _privateIsRealProperty; }
        }
        
        /// <summary>
        /// Set on the slot that holds the player (0, then 8, then 12), unlike IsPlayer, which the
        /// opponent in the pair also carries.
        /// </summary>
        public bool IsReal
        {
            get { return IsRealProperty.GetValue(); }
            set { IsRealProperty.SetValue(value); }
        }
        public Property<bool> StrikethroughProperty
        {
            get { return _privateStrikethroughProperty; }
        }
        
        public bool Strikethrough
        {
            get { return StrikethroughProperty.GetValue(); }
            set { StrikethroughProperty.SetValue(value); }
        }
    }

}
