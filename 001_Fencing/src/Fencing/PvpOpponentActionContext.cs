using UiData;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// One fighting-style icon in an opponent card; Id is the icon name, not a player id.
    /// </summary>
    public class PvpOpponentActionContext: Context
    {
        /// <summary>
        /// For changing the value use: context.Property = value;
        /// </summary>
        public UiData.Property<string> IdProperty { get { return _privateIdProperty; } }
        public string Id { get { return IdProperty.GetValue(); } set { IdProperty.SetValue(value); } } // Created by inject context

        private readonly UiData.Property<string> _privateIdProperty = new UiData.Property<string>();
    }
}
