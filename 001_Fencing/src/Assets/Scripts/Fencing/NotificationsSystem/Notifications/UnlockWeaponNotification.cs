/*
 * Builds a pop-up from one weapon id. SetData looks up that weapon's definition and fills the
 * caption, the description and both button labels from localization keys. Button B opens
 * ChangeWeaponScreen. Serialize stores only the id, inside a NotificationContainer.
 */
using System.Linq;

namespace Assets.Scripts.Fencing.NotificationsSystem.Notifications
{
    /// <summary>
    /// Pop-up for a newly unlocked weapon; its accept button opens the weapon screen.
    /// </summary>
    public class UnlockWeaponNotification : global::Fencing.FencingNotificationBase
    {
        private readonly string _weaponId;

        public UnlockWeaponNotification(string weaponId)
        {
            _weaponId = weaponId;
        }

        protected override void SetData()
        {
            // First throws if no weapon definition has this id, so an unknown id fails here.
            var weapon = DefinitionsComponent.Defs.WeaponDefs.First(x => x.Id == _weaponId);
            _msgCaption = LocalizationData.Get("unlock_caption");
            // The weapon's Name is used as a localization key.
            _msgDescription = LocalizationData.Get(weapon.Name);
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        protected override void OnButtonB()
        {
            _gui.Show<ChangeWeaponScreen>();
        }

        public override object Serialize()
        {
            return new S.NotificationContainer
            {
                CommandWeaponUnlockNotification = new S.CommandWeaponUnlockNotification { weaponId = _weaponId }
            };
        }
    }
}
