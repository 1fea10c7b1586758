/*
 * Provides the shared flow for game notifications. Execute calls SetData to fill the caption,
 * description and button fields, creates the message box, keeps its GameObject in _msgWindow, then
 * wires the box through SetupMessageBoxScreen. Subclasses override the screen factory, the setup
 * and the button hooks, and each turns itself back into a container through Serialize.
 */
using System;
using System.Linq;
using PestelLib.Localization;
using PestelLib.NotificationSystem;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public abstract class FencingNotificationBase : INotificationBase
    {
        protected GameObject _msgWindow;
        protected string _msgCaption;
        protected string _msgDescription;
        protected string _buttonA;
        protected string _buttonB;
        protected string _revenueId;
        
        [Dependency]
        protected DefinitionsComponent DefinitionsComponent;

        [Dependency]
        protected Gui _gui;
        [Dependency]
        protected LocalizationData LocalizationData;

        [Dependency]
        protected GameBBMediator GameBBMediator;
        
        
        /// <summary>
        /// Injection runs in the base constructor, before any subclass constructor body, so
        /// subclasses can read the injected fields in their own constructors.
        /// </summary>
        protected FencingNotificationBase()
        {
            ContainerHolder.Container.BuildUp(this);
        }


        protected abstract void SetData();
        public virtual void Execute(Action onExecuted)
        {
            SetData();
            var msgBox = CreateMessageBoxScreen();
            _msgWindow = msgBox.gameObject;
            SetupMessageBoxScreen(msgBox, onExecuted);
        }

        protected virtual MessageBoxScreen CreateMessageBoxScreen()
        {
            return MessageBoxScreen.Show("RewardSplashScreen");
        }

        protected virtual void SetupMessageBoxScreen(MessageBoxScreen msgBox, Action onExecuted)
        {
            // Each button callback restores the Misc timescale to 1, runs its hook, then reports
            // completion to the caller.
            msgBox.Setup(
                _msgCaption, 
                _msgDescription, 
                null, null,
                () =>
                {
                    TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Misc, 1.0f);
                    OnButtonA();
                    onExecuted();
                },
                () =>
                {
                    TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Misc, 1.0f);
                    OnButtonB();
                    onExecuted();
                },
                null);
        }

        protected virtual void OnButtonA(){}
        protected virtual void OnButtonB(){}
        
        public abstract object Serialize();

        /// <summary>
        /// Returns false for an unknown locker id, and First throws when the menu id or its locker
        /// is missing. The result is true only when both lockers share a level above zero: levels 3
        /// and 3 give true, and levels 0 and 0 give false.
        /// </summary>
        protected bool IsUnlockedWithMenu(string lockerId, string menuId)
        {
            var lockerDef =
                DefinitionsComponent.Defs.LockerDefs.FirstOrDefault(x => x.Id == lockerId);

            if (lockerDef == null)
                return false;

            var menuDef =
                DefinitionsComponent.Defs.MenuButtons.First(x => x.Id == menuId);

            var lockerDefFromMenu =
                DefinitionsComponent.Defs.LockerDefs.First(x => x.Id == menuDef.LockerId);

            return lockerDefFromMenu.Level == lockerDef.Level && lockerDef.Level > 0;
        }
    }
}
