/*
 * Bindable data contexts for message boxes. Each value is stored in a UiData.Property, exposed
 * both as the Property (for bindings) and as a plain C# property that reads and writes through it.
 * MessageBoxContext holds the caption, description and two button labels. MessageBoxEventContext
 * adds flags for event messages.
 */
using PestelLib.Localization;
using PestelLib.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityDI;
using S;
using PestelLib.ClientConfig;
using PestelLib.SharedLogic;
using UnityEngine.EventSystems;
using PestelLib.ServerShared;

namespace Fencing
{
    public class MessageBoxContext : UiData.Context, UiData.IModelReference
    {
        /// <summary>
        /// One Property per bindable value. The fields are readonly, so bindings made against a
        /// Property stay valid for the context's whole life.
        /// </summary>
        private readonly UiData.Property<string> _privateCaptionProperty = new UiData.Property<string>();
        private readonly UiData.Property<string> _privateDescriptionProperty = new UiData.Property<string>();
        private readonly UiData.Property<string> _privateButtonAProperty = new UiData.Property<string>();
        private readonly UiData.Property<string> _privateButtonBProperty = new UiData.Property<string>();
        
        /// <summary>
        /// The model is the screen that owns the context, and UiData reaches it through
        /// IModelReference.
        /// </summary>
        public MessageBoxContext(object model) {
            Model = model;
        }
        
        public object Model { get; private set; }
        public UiData.Property<string> CaptionProperty {
            get { return this._privateCaptionProperty; }
        }
        /// <summary>
        /// The getter and setter go through the Property, so an assignment reaches whatever is
        /// bound to CaptionProperty.
        /// </summary>
        public string Caption {
            get { return this.CaptionProperty.GetValue(); }
            set { this.CaptionProperty.SetValue(value); }
        }
        
        public UiData.Property<string> DescriptionProperty {
            get { return this._privateDescriptionProperty; }
        }
        public string Description {
            get { return this.DescriptionProperty.GetValue(); }
            set { this.DescriptionProperty.SetValue(value); }
        }
        
        public UiData.Property<string> ButtonAProperty {
            get { return this._privateButtonAProperty; }
        }
        public string ButtonA {
            get { return this.ButtonAProperty.GetValue(); }
            set { this.ButtonAProperty.SetValue(value); }
        }
        
        public UiData.Property<string> ButtonBProperty {
            get { return this._privateButtonBProperty; }
        }
        public string ButtonB {
            get { return this.ButtonBProperty.GetValue(); }
            set { this.ButtonBProperty.SetValue(value); }
        }
    }


    /// <summary>
    /// Extends the base context with flags for event messages: speaker kinds (male fencer, trainer,
    /// manager, fencer), a letter flag and whether skipping is disabled.
    /// </summary>
    public class MessageBoxEventContext : MessageBoxContext
    {
        private readonly UiData.Property<bool> _privateIsMaleFencerProperty = new UiData.Property<bool>();
        private readonly UiData.Property<bool> _privateIsTrainerProperty = new UiData.Property<bool>();
        private readonly UiData.Property<bool> _privateIsManagerProperty = new UiData.Property<bool>();
        private readonly UiData.Property<bool> _privateIsFencerProperty = new UiData.Property<bool>();
        
        private readonly UiData.Property<bool> _privateIsLetterProperty = new UiData.Property<bool>();
        private readonly UiData.Property<bool> _privateSkipDisabledProperty = new UiData.Property<bool>();
        
        /// <summary>
        /// Passes the model through to the base context. Every flag starts at its Property's
        /// default value until it is set.
        /// </summary>
        public MessageBoxEventContext(object model) : base(model)
        {
        }
        
        public UiData.Property<bool> IsMaleFencerProperty {
            get { return this._privateIsMaleFencerProperty; }
        }
        public bool IsMaleFencer {
            get { return this.IsMaleFencerProperty.GetValue(); }
            set { this.IsMaleFencerProperty.SetValue(value); }
        }
    
        public UiData.Property<bool> IsTrainerProperty {
            get { return this._privateIsTrainerProperty; }
        }
        public bool IsTrainer {
            get { return this.IsTrainerProperty.GetValue(); }
            set { this.IsTrainerProperty.SetValue(value); }
        }
    
        public UiData.Property<bool> IsManagerProperty {
            get { return this._privateIsManagerProperty; }
        }
        public bool IsManager {
            get { return this.IsManagerProperty.GetValue(); }
            set { this.IsManagerProperty.SetValue(value); }
        }
    
        public UiData.Property<bool> IsFencerProperty {
            get { return this._privateIsFencerProperty; }
        }
        public bool IsFencer {
            get { return this.IsFencerProperty.GetValue(); }
            set { this.IsFencerProperty.SetValue(value); }
        }
        public UiData.Property<bool> IsLetterProperty {
            get { return this._privateIsLetterProperty; }
        }
        public bool IsLetter {
            get { return this.IsLetterProperty.GetValue(); }
            set { this.IsLetterProperty.SetValue(value); }
        }
        public UiData.Property<bool> SkipDisabledProperty {
            get { return this._privateSkipDisabledProperty; }
        }
        /// <summary>
        /// Plain accessor over SkipDisabledProperty, built the same way as the other flags.
        /// </summary>
        public bool SkipDisabled {
            get { return this.SkipDisabledProperty.GetValue(); }
            set { this.SkipDisabledProperty.SetValue(value); }
        }
    }
}
