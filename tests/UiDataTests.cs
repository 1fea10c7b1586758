using Fencing;
using UiData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's binding library on the engine stand-in: repo contexts shown by repo bindings
    /// under a UIRootContext, driven by the frame loop.
    /// </summary>
    [Collection("EngineHost")]
    public class UiDataTests
    {
        public UiDataTests()
        {
            EngineHost.Reset();
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        [Fact]
        public void EnergyAmountReachesTheSliderAndADraggedSliderWritesItBack()
        {
            var screen = new GameObject("EnergyScreen");
            var root = screen.AddComponent<UIRootContext>();
            var bar = Child(screen, "AmountBar");
            var slider = bar.AddComponent<Slider>();
            var binding = bar.AddComponent<UISliderBinding>();
            binding.Path = "Amount";
            binding.Max = 10;
            binding.Direction = UIBindingDirection.TwoWay;

            var energy = new EnergyContext { Amount = 3 };
            root.SetContext(energy);
            EngineHost.Step();
            Assert.Equal(0.3f, slider.value, 4);

            energy.Amount = 4;
            Assert.Equal(0.4f, slider.value, 4);

            // The player drags the slider (after the binding's own 0.01 s refresh has run): the
            // frame loop writes the value back, scaled to 0..Max.
            EngineHost.Step();
            slider.value = 0.7f;
            EngineHost.Step();
            Assert.Equal(7, energy.Amount);

            // A new context on the root is picked up by the bound views.
            root.SetContext(new EnergyContext { Amount = 9 });
            EngineHost.Step();
            Assert.Equal(0.9f, slider.value, 4);
            energy.Amount = 1;
            Assert.Equal(0.9f, slider.value, 4);

            // Model to view only: dragging no longer reaches the model.
            var oneWay = new EnergyContext { Amount = 2 };
            binding.Direction = UIBindingDirection.ModelToViewOnly;
            root.SetContext(oneWay);
            EngineHost.Step();
            slider.value = 0.5f;
            EngineHost.Step();
            Assert.Equal(2, oneWay.Amount);
        }

        [Fact]
        public void PathThroughAVariableContextFollowsTheHeldContext()
        {
            var screen = new GameObject("Hud");
            screen.SetActive(false);
            var hud = screen.AddComponent<HUDContext>();
            screen.AddComponent<UIRootContext>().defaultContext = hud;
            var bar = Child(screen, "PlayerPoints");
            var slider = bar.AddComponent<Slider>();
            var binding = bar.AddComponent<UISliderBinding>();
            binding.Path = "Player.Points";
            binding.Max = 10;
            screen.SetActive(true);
            EngineHost.Step();
            Assert.Equal(0f, slider.value);

            var player = new SportsmanContext { Points = 2 };
            hud.Player = player;
            Assert.Equal(0.2f, slider.value, 4);
            player.Points = 3;
            Assert.Equal(0.3f, slider.value, 4);

            hud.Player = new SportsmanContext { Points = 8 };
            Assert.Equal(0.8f, slider.value, 4);
            player.Points = 4;
            Assert.Equal(0.8f, slider.value, 4);
        }

        [Fact]
        public void LanguageListSelectsOnlyWhatIsChosen()
        {
            var screen = new GameObject("LanguagePicker");
            var root = screen.AddComponent<UIRootContext>();
            var list = Child(screen, "Languages");
            var template = Child(list, "LanguageItem");
            template.SetActive(false);
            template.AddComponent<Button>();
            list.AddComponent<UIListItemTemplate>().Template = template;
            list.AddComponent<UIItemsSourceBinding>().Path = "Languages";
            var apply = Child(screen, "Apply");
            var applyButton = apply.AddComponent<Button>();
            apply.AddComponent<UIOnClickBinding>().Path = "Apply";

            var model = new PickerModel();
            var picker = new LanguagePickerContext(model);
            model.ViewModel = picker;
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
            Assert.Equal(1, items[1].Index);

            // A click on an item selects it, and the Apply button's command (a bindable method of
            // the context's Model) then reads it.
            items[1].GetComponent<Button>().onClick.Invoke();
            Assert.Same(german, picker.Languages.SelectedItem);
            applyButton.onClick.Invoke();
            Assert.Same(german, model.Applied);
            Assert.True(picker.Languages.LastItemSelected);
            Assert.False(picker.Languages.FirstItemSelected);
            Assert.True(items[1].Selected);
            Assert.False(items[0].Selected);
            Assert.Equal(1, selectionChanges);

            // Selecting the selected item again raises nothing; an index outside the list clears
            // the selection (StylesGroupsScreen runs SelectItem(0) on lists that may be empty).
            picker.Languages.SelectItem(1);
            Assert.Equal(1, selectionChanges);
            picker.Languages.SelectItem(5);
            Assert.Equal(-1, picker.Languages.SelectedIndex);
            Assert.Equal(2, selectionChanges);

            // StylesGroupsScreen: clearing the list raises a selection change with nothing selected.
            picker.Languages.SelectItem(0);
            picker.Languages.Clear();
            Assert.Equal(4, selectionChanges);
            Assert.Null(picker.Languages.SelectedItem);
            EngineHost.Step();
            Assert.Empty(list.GetComponentsInChildren<UIItemDataContext>());
        }
    }

    public class PickerModel
    {
        public LanguagePickerContext ViewModel;

        public LanguageContext Applied;

        [BindableMethod]
        public void Apply()
        {
            Applied = ViewModel.Languages.SelectedItem;
        }
    }
}
