/*
 * Announces one or more unlocked outfit pieces. It holds a list of (part, customization id) pairs
 * that AddCustomizationPart can extend, while the dialog text and reward show only the first pair.
 * Serialize writes the pairs as two parallel lists, slot and customizationId, and the second
 * constructor reads them back by index. On the second button the customization screen is focused
 * on every stored item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;

namespace Fencing {
    public class UnlockCustomizationNotification : FencingNotificationBase {
        /// <summary>
        /// Item1 is the body part and Item2 the customization id. Insertion order is kept, and
        /// Serialize writes the pairs in that order.
        /// </summary>
        private List<Tuple<S.CustomizationPart, string>> _customizations;

        public UnlockCustomizationNotification(CustomizationDef customization) {
            _customizations = new List<Tuple<S.CustomizationPart, string>>();
            AddCustomizationPart(customization);
        }

        public UnlockCustomizationNotification(S.CommandCustomizationUnlockNotification serialized) {
            _customizations = new List<Tuple<S.CustomizationPart, string>>();
            // The loop counts by slot, so customizationId needs at least as many entries. For
            // example, slots [Body, Head] with ids [a, b] rebuild the pairs (Body, a) and (Head,
            // b).
            for(int i = 0; i < serialized.slot.Count; i++) {
                AddCustomizationPart(serialized.customizationId[i], serialized.slot[i]);
            }
        }

        public void AddCustomizationPart(CustomizationDef customization) {
            _customizations.Add(new Tuple<S.CustomizationPart, string>(customization.Part, customization.Id));
        }

        public void AddCustomizationPart(string id, S.CustomizationPart part) {
            _customizations.Add(new Tuple<S.CustomizationPart, string>(part, id));
        }

        string GetSlotName(S.CustomizationPart part) {
            // Only body, head and legs have slot names. Any other part throws here when SetData
            // formats the description.
            switch ( part ) {
                case S.CustomizationPart.CustomizationPartBody: return LocalizationData.Get("unlock_slot_jacket");
                case S.CustomizationPart.CustomizationPartHead: return LocalizationData.Get("unlock_slot_helmet");
                case S.CustomizationPart.CustomizationPartLegs: return LocalizationData.Get("unlock_slot_pants");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        string GetName(string id) {
            // First throws if the id is not among CustomizationDefs.
            return LocalizationData.Get(DefinitionsComponent.Defs.CustomizationDefs.First(x => x.Id == id).Name);
        }

        protected override void SetData() {

            // Only the first pair is named. An empty list, which the serialized constructor yields
            // for zero slots, throws here.
            var customization = _customizations[0];

            _msgCaption = LocalizationData.Get("unlock_caption");
            // The template gets the localized slot name as {0} and the localized item name as {1}.
            _msgDescription = string.Format(LocalizationData.Get("unlock_new_customization"), GetSlotName(customization.Item1), GetName(customization.Item2));
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        protected override void OnButtonB() {
            var screen = _gui.Show<CustomizationScreen>();
            base.OnButtonA();
            // Walks backwards, so the first added part gets the last focus call. With [a, b, c]
            // the calls are c, b, a.
            for(int i = _customizations.Count - 1; i >= 0; i--) {
                screen.FocusOnPart(_customizations[i].Item2);
            }
        }

        public override object Serialize() {
            var serialized = new S.CommandCustomizationUnlockNotification();
            // Splits each pair into the two lists at the same index, the order the serialized
            // constructor reads back.
            for(int i = 0; i < _customizations.Count; i++) {
                serialized.slot.Add(_customizations[i].Item1);
                serialized.customizationId.Add(_customizations[i].Item2);
            }
            return new S.NotificationContainer {
                CommandCustomizationUnlockNotification = serialized,
            };
        }

        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);

            // The reward uses only the first pair, and its Icon is the part enum's name from
            // ToString.
            var item = _customizations[0];
            var customizationId = item.Item2;
            var slot = item.Item1;
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            var customizationDef = DefinitionsComponent.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == customizationId);
            // A RevenueDef built for display from the customization definition.
            var revenue = new RevenueDef() {
                Icon = slot.ToString(),
                Description = customizationDef != null ? customizationDef.Name : string.Empty,
                LockerId = customizationDef.LockerId,
                PropertyId = customizationDef.PropertyId
            };
            msg.SetRevenue(revenue);
        }
    }
}
