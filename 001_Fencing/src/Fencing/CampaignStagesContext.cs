/*
 * Bindable view model for the campaign stages screen. It holds a collection of event contexts and
 * a Loading flag, and stores the owning object as Model for IModelReference.
 */
using PestelLib.SharedLogic.Defs;
using UiData;
using UnityEngine;

namespace Fencing
{
    public class CampaignStagesContext : Context, IModelReference
    {
        readonly Collection<CampaignMMXEventContext> _privateEvents = new Collection<CampaignMMXEventContext>();
        readonly Property<bool> _privateLoadingProperty = new Property<bool>();

        public CampaignStagesContext(object model)
        {
            Model = model;
        }

        public object Model
        {
            get;
            private set;
        }

        public Collection<CampaignMMXEventContext> Events { get { return _privateEvents; } }
        public Property<bool> LoadingProperty { get { return _privateLoadingProperty; } }
        /// <summary>
        /// Loading reads and writes through LoadingProperty, so bindings on the property see every
        /// set.
        /// </summary>
        public bool Loading { get { return LoadingProperty.GetValue(); } set { LoadingProperty.SetValue(value); } }

    }
}
