/*
 * Tests the UI data-binding components end to end. Each test builds a GameObject tree with a
 * UIRootContext, attaches bindings to child objects, sets a context, and advances frames with
 * EngineHost.Step before checking the views or the model. Some assertions follow a model property
 * set with no Step, so those changes must reach the text at once. Writes from input, context swaps
 * and list rebuilds are only checked after a frame.
 */
using System.Reflection;
using Fencing;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's binding library on the engine stand-in: repo contexts shown by repo bindings
    /// under a UIRootContext, driven by the frame loop.
    /// </summary>
    [Collection("Engine")]
    public class UiDataTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every one.
        /// EngineHost and ContainerHolder.Container are static, and the Engine collection keeps
        /// these tests from running in parallel with each other.
        /// </summary>
        public UiDataTests()
        {
            EngineHost.Reset();
            ContainerHolder.Container = new Container();
        }

        /// <summary>
        /// The child is parented under the given object's transform, so GetComponentsInChildren on
        /// that parent reaches it.
        /// </summary>
        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        [Fact]
        public void EnergyAmountReachesTheTextAndTheInputFieldWritesItBack()
        {
            var screen = new GameObject("EnergyScreen");
            var root = screen.AddComponent<UIRootContext>();
            var label = Child(screen, "Amount");
            var text = label.AddComponent<Text>();
            var input = Child(screen, "AmountInput").AddComponent<InputField>();
            var binding = label.AddComponent<UITextBinding>();
            binding.Path = "Amount";
            binding.Format = "{0} energy";
            binding.Direction = UIBindingDirection.TwoWay;
            // The receiving InputField is stored in a private field through reflection. If that
            // field is renamed, GetField returns null and SetValue throws.
            typeof(UITextBinding).GetField("_UiInputReceiver", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(binding, input);

            var energy = new EnergyContext { Amount = 3 };
            root.SetContext(energy);
            // A frame must pass after SetContext before the text shows the bound value.
            EngineHost.Step();
            Assert.Equal("3 energy", text.text);

            energy.Amount = 4;
            Assert.Equal("4 energy", text.text);

            input.text = "7";
            EngineHost.Step();
            // The typed "7" is parsed into the int property during the next Step, not when the
            // text is assigned.
            Assert.Equal(7, energy.Amount);

            // A text that is no number leaves the int property as it was.
            input.text = "7a";
            EngineHost.Step();
            Assert.Equal(7, energy.Amount);

            // A new context on the root is picked up by the bound views.
            root.SetContext(new EnergyContext { Amount = 9 });
            EngineHost.Step();
            Assert.Equal("9 energy", text.text);
            // The old context is detached once the root holds the new one, so changing it leaves
            // the text at 9.
            energy.Amount = 1;
            Assert.Equal("9 energy", text.text);

            // Model to view only: typing no longer reaches the model.
            var oneWay = new EnergyContext { Amount = 2 };
            // The direction is changed before the context is set again and a frame runs, so the
            // binding picks up the one-way mode before "5" is typed.
            binding.Direction = UIBindingDirection.ModelToViewOnly;
            root.SetContext(oneWay);
            EngineHost.Step();
            input.text = "5";
            EngineHost.Step();
            Assert.Equal(2, oneWay.Amount);
        }

        [Fact]
        public void ATypedTextEndsOnItsLatestValueWithEverySign()
        {
            var screen = new GameObject("CoachHintScreen");
            var root = screen.AddComponent<UIRootContext>();
            var label = Child(screen, "Description");
            var text = label.AddComponent<Text>();
            var binding = label.AddComponent<UITextBinding>();
            binding.Path = "Amount";
            binding.Format = "{0} +5 energy";
            typeof(UITextBinding).GetField("_typewriterEffect", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(binding, true);
            var energy = new EnergyContext { Amount = 3 };
            root.SetContext(energy);
            // Twenty steps of 0.1 seconds give two seconds of typing, which the assertion expects
            // to cover all 11 characters of "3 +5 energy".
            for (var i = 0; i < 20; i++)
            {
                EngineHost.Step(0.1f);
            }
            Assert.Equal("3 +5 energy", text.text);

            // A value that comes while the text is typed is typed in its place.
            energy.Amount = 4;
            EngineHost.Step(0.1f);
            // Amount changes again one frame after the change to 4, so the final text must show 5
            // rather than 4.
            energy.Amount = 5;
            for (var i = 0; i < 20; i++)
            {
                EngineHost.Step(0.1f);
            }
            Assert.Equal("5 +5 energy", text.text);
        }

        [Fact]
        public void PathThroughAVariableContextFollowsTheHeldContext()
        {
            var screen = new GameObject("Hud");
            // The object stays inactive while its components are added. The default context then
            // takes effect when it is activated.
            screen.SetActive(false);
            var hud = screen.AddComponent<HUDContext>();
            screen.AddComponent<UIRootContext>().defaultContext = hud;
            var points = Child(screen, "PlayerPoints");
            var text = points.AddComponent<Text>();
            points.AddComponent<UITextBinding>().Path = "Player.Points";
            screen.SetActive(true);
            EngineHost.Step();
            // Player is still null, so the path "Player.Points" resolves to nothing and the text
            // is empty.
            Assert.Equal("", text.text);

            var player = new SportsmanContext { Points = 2 };
            hud.Player = player;
            // No Step is needed here: setting Player on the held context updates the text at once.
            Assert.Equal("2", text.text);
            player.Points = 3;
            Assert.Equal("3", text.text);

            hud.Player = new SportsmanContext { Points = 8 };
            Assert.Equal("8", text.text);
            // The replaced player is no longer followed, so its change leaves the text at 8.
            player.Points = 4;
            Assert.Equal("8", text.text);
        }

        [Fact]
        public void LanguageListSelectsOnlyWhatIsChosen()
        {
            var screen = new GameObject("LanguagePicker");
            var root = screen.AddComponent<UIRootContext>();
            var list = Child(screen, "Languages");
            var template = Child(list, "LanguageItem");
            // The template is inactive and carries no UIItemDataContext, so only the generated
            // items are counted below.
            template.SetActive(false);
            template.AddComponent<Button>();
            var name = Child(template, "Name");
            name.AddComponent<Text>();
            name.AddComponent<UITextBinding>().Path = "Name";
            list.AddComponent<UIListItemTemplate>().Template = template;
            list.AddComponent<UIItemsSourceBinding>().Path = "Languages";

            var picker = new LanguagePickerContext(null);
            var english = new LanguageContext { Locale = "en", Name = "English" };
            var german = new LanguageContext { Locale = "de", Name = "Deutsch" };
            picker.Languages.Add(english);
            picker.Languages.Add(german);
            var selectionChanges = 0;
            picker.Languages.OnSelectionChange += () => selectionChanges++;
            root.SetContext(picker);
            EngineHost.Step();
            EngineHost.Step();

            // LanguagePickerScreen: with no locale matching, nothing is selected.
            Assert.Equal(-1, picker.Languages.SelectedIndex);
            Assert.Null(picker.Languages.SelectedItem);
            var items = list.GetComponentsInChildren<UIItemDataContext>();
            Assert.Equal(2, items.Length);
            Assert.Equal("English", items[0].GetComponentInChildren<Text>().text);
            Assert.Equal("Deutsch", items[1].GetComponentInChildren<Text>().text);

            // A click on an item selects it, which Apply then reads.
            items[1].GetComponent<Button>().onClick.Invoke();
            Assert.Same(german, picker.Languages.SelectedItem);
            Assert.True(picker.Languages.LastItemSelected);
            Assert.False(picker.Languages.FirstItemSelected);
            Assert.True(items[1].Selected);
            Assert.False(items[0].Selected);
            // The click raised exactly one selection change, and the flags report the last of two
            // items as selected.
            Assert.Equal(1, selectionChanges);

            // Selecting the selected item again, or an index past the end, changes nothing
            // and clears the selection respectively (StylesGroupsScreen selects 0 on empty lists).
            picker.Languages.SelectItem(1);
            // Selecting the index that is already selected raises no event, so the count stays at
            // 1.
            Assert.Equal(1, selectionChanges);
            picker.Languages.SelectItem(5);
            Assert.Equal(-1, picker.Languages.SelectedIndex);
            Assert.Equal(2, selectionChanges);

            // StylesGroupsScreen: clearing the list raises a selection change with nothing selected.
            picker.Languages.SelectItem(0);
            picker.Languages.Clear();
            // SelectItem(0) raises the third change and Clear raises the fourth, leaving nothing
            // selected.
            Assert.Equal(4, selectionChanges);
            Assert.Null(picker.Languages.SelectedItem);
            // The item objects are only removed from the list on the next frame.
            EngineHost.Step();
            Assert.Empty(list.GetComponentsInChildren<UIItemDataContext>());
        }
    }
}
