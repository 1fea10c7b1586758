/*
 * Bindable state for a friends screen: the player's own FriendContext, a collection of friend
 * contexts, loading flags, a screen index, an occupied flag and the player's level. Scalar values
 * live in Property objects, and the player lives in a VariableContext that starts as null. Every
 * typed accessor reads and writes straight through to that storage, and Model is set once by the
 * constructor.
 */
using UiData;

namespace Fencing
{
    public class FriendsContext : Context, IModelReference
    {
        /// <summary>
        /// Null until a caller assigns Player, so bindings through this VariableContext see no
        /// player before then.
        /// </summary>
        public readonly VariableContext<FriendContext> PlayerEzVariableContext = new VariableContext<FriendContext>(null);
        private readonly Property<bool> _privatePlayerLoadedProperty = new Property<bool>();
        private readonly Property<bool> _privateOpponentLoadedProperty = new Property<bool>();
        /// <summary>
        /// Holds FriendContext entries, the same type FriendModel exposes as ViewModel.
        /// </summary>
        private readonly Collection<FriendContext> _privateFriends = new Collection<FriendContext>();
        private readonly Property<bool> _privateLoadingProperty = new Property<bool>();
        private readonly Property<int> _privateScreenIndexProperty = new Property<int>();
        private readonly Property<bool> _privateOccupiedProperty = new Property<bool>();
        private readonly Property<int> _privatePlayerLevelProperty = new Property<int>();
        
        public FriendsContext(object model)
        {
            Model = model;
        }
        
        public FriendContext Player
        {
            get => PlayerEzVariableContext.Value;
            set => PlayerEzVariableContext.Value = value;
        }
        
        public Property<bool> PlayerLoadedProperty
        {
            get { return _privatePlayerLoadedProperty; }
        }
        
        public bool PlayerLoaded
        {
            get { return PlayerLoadedProperty.GetValue(); }
            set { PlayerLoadedProperty.SetValue(value); }
        }
        
        public Property<bool> OpponentLoadedProperty
        {
            get { return _privateOpponentLoadedProperty; }
        }
        
        public bool OpponentLoaded
        {
            get { return OpponentLoadedProperty.GetValue(); }
            set { OpponentLoadedProperty.SetValue(value); }
        }
        
        public Collection<FriendContext> Friends
        {
            get { return _privateFriends; }
        }
        
        public Property<bool> LoadingProperty
        {
            get { return _privateLoadingProperty; }
        }
        
        /// <summary>
        /// Loading, PlayerLoaded and OpponentLoaded are independent Property&lt;bool&gt; values;
        /// nothing in this class ties one to another.
        /// </summary>
        public bool Loading
        {
            get { return LoadingProperty.GetValue(); }
            set { LoadingProperty.SetValue(value); }
        }
        
        public Property<int> ScreenIndexProperty
        {
            get { return _privateScreenIndexProperty; }
        }
        
        public int ScreenIndex
        {
            get { return ScreenIndexProperty.GetValue(); }
            set { ScreenIndexProperty.SetValue(value); }
        }
        
        public Property<bool> OccupiedProperty
        {
            get { return _privateOccupiedProperty; }
        }
        
        /// <summary>
        /// A screen-wide flag, separate from the Occupied value on each FriendContext.
        /// </summary>
        public bool Occupied
        {
            get { return OccupiedProperty.GetValue(); }
            set { OccupiedProperty.SetValue(value); }
        }
        
        public Property<int> PlayerLevelProperty
        {
            get { return _privatePlayerLevelProperty; }
        }
        
        /// <summary>
        /// Separate from the Level on Player's FriendContext, so setting one does not change the
        /// other.
        /// </summary>
        public int PlayerLevel
        {
            get { return PlayerLevelProperty.GetValue(); }
            set { PlayerLevelProperty.SetValue(value); }
        }
        
        /// <summary>
        /// Private setter: the constructor is the only place Model is assigned.
        /// </summary>
        public object Model { get; private set; }
    }
}
