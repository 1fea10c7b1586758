/*
 * Bindable view model for the weapon screen. It holds the WeaponContext list that
 * ChangeWeaponScreen fills from its WeaponModels, and an IsZoomedOut flag the screen copies from
 * the preview after each page or zoom change. Model refers to the owning screen.
 */
using PestelLib.SharedLogic.Modules;
using UiData;
using UnityEngine;

namespace Fencing
{
    public class ChangeWeaponContext : global::UiData.Context, global::UiData.IModelReference
    {
        readonly global::UiData.Collection<WeaponContext> _privateObjects = new global::UiData.Collection<WeaponContext>();
        readonly Property<bool> _privateIsZoomedOutProperty = new Property<bool>();

        public ChangeWeaponContext(ChangeWeaponScreen model)
        {
            Model = model;
        }

        public object Model
        {
            get;
            private set;
        }

        public global::UiData.Collection<WeaponContext> Objects { get { return _privateObjects; } }
        public Property<bool> IsZoomedOutProperty { get { return _privateIsZoomedOutProperty; } }
        public bool IsZoomedOut { get { return IsZoomedOutProperty.GetValue(); } set { IsZoomedOutProperty.SetValue(value); } }
    }
}
