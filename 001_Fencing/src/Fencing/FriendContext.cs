/*
 * Bindable view model for one friend entry: name, id, level, marked and occupied flags, and a
 * mission colour string. Each value is held in a Property whose typed accessor reads and writes
 * the same storage. FriendModel creates it with itself as Model, so the bound SwitchMarked method
 * lives on that model and this class only stores values.
 */
using UiData;

namespace Fencing
{
    public class FriendContext : Context, IModelReference
    {
        /// <summary>
        /// Set by the constructor; the private setter keeps the link to the owning model from
        /// changing.
        /// </summary>
        public object Model { get; private set; }
        
        private readonly Property<string> _privateNameProperty = new Property<string>();
        private readonly Property<string> _privateIdProperty = new Property<string>();
        private readonly Property<int> _privateLevelProperty = new Property<int>();
        private readonly Property<bool> _privateMarkedProperty = new Property<bool>();
        private readonly Property<bool> _privateOccupiedProperty = new Property<bool>();
        private readonly Property<string> _privateMissionColorProperty = new Property<string>();

        public FriendContext(object model)
        {
            Model = model;
        }
        
        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }
        
        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }
        
        public Property<string> IdProperty
        {
            get { return _privateIdProperty; }
        }
        
        public string Id
        {
            get { return IdProperty.GetValue(); }
            set { IdProperty.SetValue(value); }
        }
        
        public Property<int> LevelProperty
        {
            get { return _privateLevelProperty; }
        }
        
        public int Level
        {
            get { return LevelProperty.GetValue(); }
            set { LevelProperty.SetValue(value); }
        }
        
        public Property<bool> MarkedProperty
        {
            get { return _privateMarkedProperty; }
        }
        
        /// <summary>
        /// Toggled through FriendModel.SwitchMarked and forced to false by its UpdateOccupiedState
        /// while the friend is occupied.
        /// </summary>
        public bool Marked
        {
            get { return MarkedProperty.GetValue(); }
            set { MarkedProperty.SetValue(value); }
        }
        
        public Property<bool> OccupiedProperty
        {
            get { return _privateOccupiedProperty; }
        }
        
        public bool Occupied
        {
            get { return OccupiedProperty.GetValue(); }
            set { OccupiedProperty.SetValue(value); }
        }
        
        public Property<string> MissionColorProperty
        {
            get { return _privateMissionColorProperty; }
        }
        
        /// <summary>
        /// Holds the result of FriendModel.GetColor: the slot colour for a friend on a mission, or
        /// a fixed default string otherwise.
        /// </summary>
        public string MissionColor
        {
            get { return MissionColorProperty.GetValue(); }
            set { MissionColorProperty.SetValue(value); }
        }
    }
}
