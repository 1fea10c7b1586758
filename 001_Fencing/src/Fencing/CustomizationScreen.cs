/*
 * Drives the customization screen, where the player previews and equips body parts, weapons and
 * banners on a preview sportsman. Initialization builds one slot model per customization part from
 * shared-logic state, then one weapon slot and one banner slot, and adds each to both an internal
 * list and the view model's Slots collection. Selection changes in the view model preview items on
 * the player, play sounds and recompute stat comparisons. Shared-logic events mark which item is
 * equipped. When the screen closes it restores the equipped flag and weapon. Every subscription
 * made in TryInitialize is removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using S;
using UnityEngine;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.Utils;
using PestelLib.UI;
using PestelLib.Localization;
using UnityDI;
using UiData;

namespace Fencing
{
    public class CustomizationScreen : AnimatedGuiScreen, IChangeWeaponScreen, IScreen
    {
        /// <summary>
        /// Alpha used to fade the left flag while the screen is open; 0 removes the fade.
        /// </summary>
        private const float _fadeFlagValue = 0.2f;

        [SerializeField] private WeaponPreviewSlot _previewPrefab;
        
        [Dependency] private CityGrid _cityGrid;

        [Dependency] private CameraStack _cameraStack;
        
        [Dependency] private CustomizationWeaponSpawner _customizationWeaponSpawner;
        
        [Dependency] private CustomizationFlags _flags;
        
        [Dependency] private SharedLogicCore _sharedLogic;
        
        [Dependency] private Definitions _defs;

        [Dependency] private Gui _gui;

        [Dependency] private SportsmenRoom _sportsmenRoom;

        [Dependency] private CommandProcessor _commandProcessor;
        
        [Dependency] private LocalizationData _localizationData;

        [Dependency] private CustomizationDataStorage _customizationDataStorage;

        [Dependency("Player")] private SportsmanConstructor _playerConstructor;
        
        [Dependency("Opponent")] private SportsmanCustomizationAI _opponentCustomization;

        [Dependency] private BattleSettings _battleSettings;

        /// <summary>
        /// Created lazily by InstantiatePreview the first time ObjectPreview or Slot is read.
        /// </summary>
        private WeaponPreviewSlot _preview;

        private CustomizationContext _viewModel;

        private SportsmanCustomizationBase _customization;

        private GameObject _previewRoom;

        private CustomizationBannerSlotModel _bannerSlotModel;

        private CustomizationWeaponSlotModel _customizationWeaponSlotModel;

        /// <summary>
        /// Kept in the same order as _viewModel.Slots, because both are filled together in
        /// InitializeSlotModel.
        /// </summary>
        private List<CustomizationSlotBaseModel> _slotModels = new List<CustomizationSlotBaseModel>(4);

        private WeaponChanger _weaponChanger;

        /// <summary>
        /// Guards TryInitialize so that Awake, FocusOnWeapon and FocusOnPart can each call it and
        /// the setup runs once.
        /// </summary>
        private bool _initialized = false;

        private Animator _roomAnimator;

        private void Awake()
        {
            TryInitialize();
        }
        
        /// <summary>
        /// Sets the guard flag before doing any work, so a call that comes back in during setup
        /// returns at once instead of registering handlers twice. BuildUp must run first because
        /// every dependency field used below is filled by it. The weapon slot model has to exist
        /// before _customizationWeaponSpawner.Init, since the spawner reads
        /// CustomizationWeaponSlotModel and this screen's Slot and ObjectPreview to create one
        /// preview model per weapon.
        /// </summary>
        private void TryInitialize()
        {
            if (_initialized)
                return;
            
            _initialized = true;

            ContainerHolder.Container.BuildUp(this);

            _viewModel = new CustomizationContext(this);

            GetComponent<UIRootContext>().SetContext(_viewModel);

            _previewRoom = _sportsmenRoom.PreviewRoom;

            _customization = _sportsmenRoom.PlayerCustomization;

            _previewRoom.GetComponent<CustomizationCameras>().OnFreeCameraActivated += OnFreeCameraActivated;
            
            // parts
            _sharedLogic.Context.CustomizationModule.StateClone.ForEach(state =>
            	InitializeSlotModel(new CustomizationSlotModel(state.Part, _customization)));
            
            // weapons
            InitializeSlotModel(new CustomizationWeaponSlotModel());

            // banners
            InitializeSlotModel(new CustomizationBannerSlotModel());
            
            _viewModel.Slots.OnSelectionChange += SlotsOnOnSelectionChange;

            _sharedLogic.Context.CustomizationModule.OnCustomizationChanged += OnCustomizationChanged;

            _sharedLogic.Context.CustomizationModule.OnCollectionCompleted += OnCollectionCompleted;
            
            _sharedLogic.Context.BannerModule.OnChangeBanner += OnChangeBanner;

            _sharedLogic.Context.WeaponModule.OnChangeActiveWeapon += OnChangeActiveWeapon;

            _weaponChanger = _playerConstructor.Body.GetComponent<WeaponChanger>();
            
            _customizationWeaponSpawner.Init();

            ObjectPreview.Camera = _cameraStack.TopCamera;

            // Shows the preview model at the weapon slot's current selection index, which relies
            // on the spawner having added its models in the same order as the weapon parts.
            ObjectPreview.ShowIndex(CustomizationWeaponSlotModel.ViewModel.Parts.SelectedIndex);

            // Moves the opponent to the "Hidden" layer so that only the player is seen in the
            // preview room.
            _opponentCustomization.gameObject.ChangeLayersRecursively("Hidden");
            _roomAnimator = _previewRoom.GetComponent<Animator>();

            _viewModel.ZoomProperty.OnChange += ZoomPropertyOnOnChange;
            ObjectPreview.OnObjectZoomed += SwitchZoom;
        }

        /// <summary>
        /// Opens the reward splash for a completed collection; if no revenue definition has the
        /// given id, FirstOrDefault yields null and null is passed to SetRevenue.
        /// </summary>
        private void OnCollectionCompleted(string revenueId)
        {
            var revenueScreen = (MessageBoxRevenueScreen) MessageBoxScreen.Show("RewardSplashScreen");
            revenueScreen.SetRevenue(_sharedLogic.Defs.Revenues.FirstOrDefault(x => x.Id == revenueId));
        }

        /// <summary>
        /// Resets the slot model, then hooks the handler that matches its concrete type. Part slots
        /// preview on the sportsman, the banner slot swaps the flag texture and the weapon slot
        /// swaps the held weapon. The banner and weapon slot models are also kept in fields for
        /// direct access.
        /// </summary>
        private void InitializeSlotModel(CustomizationSlotBaseModel slotModel)
        {
            slotModel.Reset();

            if (slotModel is CustomizationSlotModel)
            {
                slotModel.ViewModel.Parts.OnSelectionChange += PartsOnOnSelectionChange;
            }
            else if (slotModel is CustomizationBannerSlotModel)
            {
                _bannerSlotModel = (CustomizationBannerSlotModel) slotModel;
                _bannerSlotModel.ViewModel.Parts.OnSelectionChange += OnBannerSelectionChanged;
            }
            else if (slotModel is CustomizationWeaponSlotModel)
            {
                _customizationWeaponSlotModel = (CustomizationWeaponSlotModel) slotModel;
                _customizationWeaponSlotModel.ViewModel.Parts.OnSelectionChange += OnWeaponSelectionChanged;
            }

            _slotModels.Add(slotModel);
            _viewModel.Slots.Add(slotModel.ViewModel);
        }

        /// <summary>
        /// Refreshes the lock state of every slot; it is also called from a banner model after a
        /// GreatBanner is set.
        /// </summary>
        public void UpdateLockers()
        {
            foreach (var slotModel in _slotModels)
            {
                slotModel.UpdateLockers();
            }
        }

        /// <summary>
        /// Skips all work unless this screen is on top, so events arriving while another screen
        /// covers it do not touch the view model.
        /// </summary>
        private void CalculateBaseStats()
        {
            if (_gui.TopScreen != this)
                return;

            // Clears the set-bonus and stat fields first, so that values from a previous selection
            // cannot survive when no item is selected.
            _viewModel.FocusAmountBase = _viewModel.FocusRecoverySpeedBase = 0;
            _viewModel.WeaponEvasionChanceBase = _viewModel.WeaponCritChanceBase = 0;
            _viewModel.RevenueSetBonusIsAvailable = false;
            _viewModel.RevenueSetBonusAlreadyReceived = false;
            _viewModel.RevenueSetBonus = 0;
            _viewModel.IsBasicStatsShown = false;
            var selectedFocusRecoverySpeed = 0f;
            var focusAmountBonusOnSelected = 0f; 

            var equippedFocusRecoverySpeed = 0f;
            var equippedFocusAmount = 0f;
            var selectedCritChance = 0f;
            var selectedEvasionChance = 0f;;
            var equippedCritChance = 0f;
            var equippedEvasionChance = 0f;

            // Both the selected and the equipped totals start from the battle-settings base
            // values, so the colour comparison below only reflects differences between items.
            equippedFocusAmount = focusAmountBonusOnSelected = _battleSettings.MaxFocus;
            equippedFocusRecoverySpeed = selectedFocusRecoverySpeed = _battleSettings.ConcentrationRecovery;
            selectedCritChance = equippedCritChance = _battleSettings.BreakChance;
            selectedEvasionChance = equippedEvasionChance = _battleSettings.EvasionChance;
            
            // Adds the bonuses of every slot's selected item to the selected totals. Crit and
            // evasion bonuses count only for weapon items. Example: MaxFocus 100 with selected
            // items giving focus amount 10 and 5 yields 115. Any selected item that is not
            // equipped turns on the basic-stats display.
            for (int i = 0; i < _viewModel.Slots.Count; i++)
            {
                var selectedItem = _viewModel.Slots.GetItem(i).Parts.SelectedItem;
                if (selectedItem != null)
                {
                    selectedFocusRecoverySpeed += selectedItem.FocusRecoverySpeedBonus;
                    focusAmountBonusOnSelected += selectedItem.FocusAmountBonus;
                    if (selectedItem.IsWeapon)
                    {
                        selectedCritChance += selectedItem.WeaponCritChanceBonus;
                        selectedEvasionChance += selectedItem.WeaponEvasionChanceBonus;
                    }
                    
                    if (!selectedItem.Equipped)
                    {
                        _viewModel.IsBasicStatsShown = true;
                    }
               }
            }
            
            // The equipped crit and evasion totals take the active weapon's definition values. The
            // selected totals instead come from the selected weapon item's bonuses in the loop
            // above.
            var activeWeapon = _sharedLogic.Context.WeaponModule.ActiveWeapon;
            var weaponDef = _defs.WeaponDefs.FirstOrDefault(x => x.Id == activeWeapon);
            if (weaponDef != null)
            {
                _viewModel.WeaponCritChanceBase += weaponDef.CritChance;
                _viewModel.WeaponEvasionChanceBase += weaponDef.EvasionChance;
                equippedCritChance += weaponDef.CritChance;
                equippedEvasionChance += weaponDef.EvasionChance;
            }
            
            var headId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(CustomizationPart.CustomizationPartHead);
            var bodyId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(CustomizationPart.CustomizationPartBody);
            var legsId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(CustomizationPart.CustomizationPartLegs);

            // Set-bonus information is computed only for the item selected in the currently
            // selected slot. RevenueOnDefaultItem stays true when no customization definition
            // matches the item id.
            if (_viewModel.Slots.SelectedItem != null)
            {
                var currentItem = _viewModel.Slots.SelectedItem.Parts.SelectedItem;
                if (currentItem != null)
                {
                    _viewModel.RevenueOnDefaultItem = true;
                    var customizationDef = _defs.CustomizationDefs.FirstOrDefault(x => x.Id == currentItem.Id);
                    if (customizationDef != null)
                        _viewModel.RevenueOnDefaultItem = customizationDef.Default;
                    
                    // The bonus counts as available only when exactly three selected items across
                    // all slots share the current item's group; a count of 2 or 4 leaves it
                    // unavailable.
                    if (!Mathf.Approximately(currentItem.RevenueSetBonus, 0f))
                    {
                        _viewModel.RevenueSetBonus = _viewModel.Slots.SelectedItem.Parts.SelectedItem.RevenueSetBonus;
                        
                        var groupId = currentItem.GroupId;
                        var count = CountSameGroupItemsOnSelected(groupId);
                        _viewModel.RevenueSetBonusIsAvailable = count == 3;
                        _viewModel.RevenueSetBonusAlreadyReceived = _sharedLogic.Context.CustomizationModule.
                            HasAlreadyReceivedRevenue(groupId);
                        _viewModel.RevenueSetBonus = currentItem.RevenueSetBonus;
                    }
                }
            }

            // Looks up the definitions of the equipped head, body and legs. This is a deferred
            // LINQ query, so it is evaluated again by the Count call further down.
            var equippedItems = _defs.CustomizationDefs.Where(x => x.Id == headId || x.Id == bodyId || x.Id == legsId);
            foreach (var equippedItem in equippedItems)
            {
                equippedFocusRecoverySpeed += equippedItem.FocusRecoverySpeedBonus;
                equippedFocusAmount += equippedItem.FocusAmountBonus;
            }

            // Example: selected focus recovery 12.5 against equipped 10 gives "Green", while 8
            // against 10 gives "Red".
            _viewModel.FocusRecoverySpeedColor = CompareForColor(selectedFocusRecoverySpeed, equippedFocusRecoverySpeed);
            _viewModel.FocusRecoverySpeedBase = selectedFocusRecoverySpeed;
            _viewModel.FocusAmountColor = CompareForColor(focusAmountBonusOnSelected, equippedFocusAmount);
            _viewModel.FocusAmountBase = focusAmountBonusOnSelected;
            
            // The equipped values are truncated toward zero when cast to int, so 12.7 is shown as
            // 12.
            _viewModel.FocusRecoverySpeedEquipped = (int) equippedFocusRecoverySpeed;
            _viewModel.FocusAmountEquipped = (int) equippedFocusAmount;

            _viewModel.WeaponCritChanceColor = CompareForColor(selectedCritChance, equippedCritChance);
            _viewModel.WeaponCritChanceBase = selectedCritChance;
            _viewModel.WeaponEvasionChanceColor = CompareForColor(selectedEvasionChance, equippedEvasionChance);
            _viewModel.WeaponEvasionChanceBase = selectedEvasionChance;
                
            _viewModel.WeaponCritChanceEquipped = (int )equippedCritChance;
            _viewModel.WeaponEvasionChanceEquipped = (int) equippedEvasionChance;

            // Fills the localized "items needed" text with the number of equipped head, body and
            // legs items in the selected item's group, counted from the equipped definitions
            // rather than from the selections.
            if (_viewModel.Slots.SelectedItem != null)
            {
                var selectedItem = _viewModel.Slots.SelectedItem.Parts.SelectedItem;
                if (selectedItem == null)
                    return;
                // Counts equipped items in the selected item's group.
                var selectedItemsInSet =
                    equippedItems.Count(x => x.GroupId == selectedItem.GroupId);
                _viewModel.ItemsToGetSetBonus = string.Format(_localizationData.Get("customization_fullset_items_needed"), selectedItemsInSet);
            }
        }

        /// <summary>
        /// Returns the group of the first slot whose selected item is not `current`, walking slots
        /// in order, or 0 when no such slot exists.
        /// </summary>
        private int InstalledGroupIdOnSelected(CustomizationItemContext current)
        {
            for (int i = 0; i < _viewModel.Slots.Count; i++)
            {
                var item = _viewModel.Slots.GetItem(i).Parts.SelectedItem;
                if (item != null && current != item)
                {
                    return item.GroupId;
                }
            }

            return 0;
        }

        /// <summary>
        /// Counts the slots whose selected item belongs to the given group; slots with no selection
        /// are skipped.
        /// </summary>
        private int CountSameGroupItemsOnSelected(int itemGroup)
        {
            int sum = 0;
            for (int i = 0; i < _viewModel.Slots.Count; i++)
            {
                var item = _viewModel.Slots.GetItem(i).Parts.SelectedItem;
                if (item != null && itemGroup == item.GroupId)
                {
                    sum++;
                }
            }

            return sum;
        }

        /// <summary>
        /// Compares the floats exactly, with no tolerance, so equal values give "White" and any
        /// difference picks "Green" or "Red".
        /// </summary>
        private string CompareForColor(float selected, float equipped)
        {
            if (selected > equipped)
            {
                return "Green";
            }

            if (selected < equipped)
            {
                return "Red";
            }

            return "White";
        }

        /// <summary>
        /// When zoom is on, the camera always focuses the head. When zoom is off, it returns to the
        /// selected slot's part, or to the default position if no slot is selected.
        /// </summary>
        private void ZoomPropertyOnOnChange()
        {
            if (_viewModel.Zoom)
            {
                _previewRoom.GetComponent<CustomizationCameras>().FocusOn(CustomizationPart.CustomizationPartHead);
            }
            else if (_viewModel.Slots.SelectedItem == null)
            {
                _previewRoom.GetComponent<CustomizationCameras>().DefaultPosition();
            }
            else
            {
                _previewRoom.GetComponent<CustomizationCameras>().FocusOn(_viewModel.Slots.SelectedItem.Part);
            }
        }

        [BindableMethod]
        public void SwitchZoom()
        {
            _viewModel.Zoom = !_viewModel.Zoom;
        }

        /// <summary>
        /// Ignores a cleared selection or an item with an empty id. Otherwise it swaps the weapon
        /// held by the player, shows the matching preview model, recomputes stats and marks the
        /// item spotted.
        /// </summary>
        private void OnWeaponSelectionChanged()
        {
            var item = CustomizationWeaponSlotModel.ViewModel.Parts.SelectedItem;
            if (item == null || string.IsNullOrEmpty(item.Id))
                return;
            
            MasterAudio.PlaySound("WeaponSwitch");
            _weaponChanger.SetWeapon(CustomizationWeaponSlotModel.ViewModel.Parts.SelectedItem.Id);
            ObjectPreview.ShowIndex(CustomizationWeaponSlotModel.ViewModel.Parts.SelectedIndex);
            CalculateBaseStats();
            TrySetSpotted((CustomizationItemBaseModel) CustomizationWeaponSlotModel.ViewModel.
                Parts.SelectedItem.Model);
        }

        /// <summary>
        /// Only unlocked items are marked spotted; both the command and the view model flag are
        /// set, so the "new" marker updates without waiting for a reload.
        /// </summary>
        private void TrySetSpotted(CustomizationItemBaseModel itemModel)
        {
            if (!_sharedLogic.Context.LockerModule.IsLocked(itemModel.Def.LockerId))
            {
                _commandProcessor.ExecuteCommand(new CommandSetItemSpotted
                {
                    ItemId = itemModel.Def.Id
                });

                itemModel.ViewModel.IsSpotted = true;
            }
        }

        /// <summary>
        /// Can be called before Awake, so it initializes first and refreshes lockers before
        /// searching. The first item whose id matches in any slot wins. Its slot is selected before
        /// the item, so the slot handler runs before the part handler. If nothing matches, the
        /// selection is left unchanged.
        /// </summary>
        public void FocusOnWeapon(string weaponId)
        {
            TryInitialize();

            UpdateLockers();

            for (int scInd = 0; scInd < _viewModel.Slots.Count; scInd++)
            {
                var slotContext = _viewModel.Slots.GetItem(scInd);
                var partItems = slotContext.Parts;
                for (int itmInd = 0; itmInd < partItems.Count; itmInd++)
                {
                    var itemContext = partItems.GetItem(itmInd);
                    if (itemContext.Id == weaponId)
                    {
                        _viewModel.Slots.SelectItem(scInd);
                        partItems.SelectItem(itmInd);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Works like FocusOnWeapon but reaches the parts through the slot's model, skipping slots
        /// whose model is not a CustomizationSlotBaseModel.
        /// </summary>
        public void FocusOnPart(string id)
        {
            TryInitialize();
            
            UpdateLockers();
            
            for (int slotInd = 0; slotInd < _viewModel.Slots.Count; slotInd++)
            {
                var slotContext = _viewModel.Slots.GetItem(slotInd);
                var def = slotContext.Model as CustomizationSlotBaseModel;
                
                if(def == null)
                    continue;
                
                for (int partInd = 0; partInd < def.ViewModel.Parts.Count; partInd++)
                {
                    var partItem = def.ViewModel.Parts.GetItem(partInd);
                    
                    if (partItem.Id == id)
                    {
                        _viewModel.Slots.SelectItem(slotInd);
                        def.ViewModel.Parts.SelectItem(partInd);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// On devices that report under 1024 MB of system memory, unused assets are unloaded before
        /// a new 1024x512 RGB565 flag texture is loaded from the "Flags" cache for the selected
        /// banner.
        /// </summary>
        private void OnBannerSelectionChanged()
        {
        	if (SystemInfo.systemMemorySize < 1024)
            {
                Resources.UnloadUnusedAssets();
            }

            _customizationDataStorage.SetFlag(CustomizationFlagType.Left, 
                TextureCache.LoadTextureFromCache("Flags", _bannerSlotModel.ViewModel.Parts.SelectedItem.Id, 1024,
                    512, TextureFormat.RGB565));
            TrySetSpotted((CustomizationItemBaseModel) _bannerSlotModel.ViewModel.Parts.SelectedItem.Model);
        }

        /// <summary>
        /// When the free camera starts and the selected index is below 4 (including -1), the
        /// selection is cleared and the camera is reset; indices 4 and above keep their selection.
        /// </summary>
        private void OnFreeCameraActivated()
        {
            if (_viewModel.Slots.SelectedIndex < 4)
            {
                _viewModel.Slots.SelectItem(-1);
                _previewRoom.GetComponent<CustomizationCameras>().DefaultPosition();
            }
        }

        /// <summary>
        /// Undoes the subscriptions made in TryInitialize. Removing PartsOnOnSelectionChange from
        /// the weapon and banner slots, which never added it, is a no-op for C# events. Each slot
        /// model is also disposed.
        /// </summary>
        private void OnDestroy()
        {
            if(_previewRoom != null)
                _previewRoom.GetComponent<CustomizationCameras>().OnFreeCameraActivated -= OnFreeCameraActivated;
            
            foreach (var slotModel in _slotModels)
            {
                 slotModel.ViewModel.Parts.OnSelectionChange -= PartsOnOnSelectionChange;
                 slotModel.Dispose();
            }

            if (_preview != null)
            {
                Destroy(_preview.gameObject);
            }

            _viewModel.Slots.OnSelectionChange -= SlotsOnOnSelectionChange;
            _sharedLogic.Context.CustomizationModule.OnCustomizationChanged -= OnCustomizationChanged;
            _sharedLogic.Context.CustomizationModule.OnCollectionCompleted -= OnCollectionCompleted;

            _sharedLogic.Context.BannerModule.OnChangeBanner -= OnChangeBanner;
            _sharedLogic.Context.WeaponModule.OnChangeActiveWeapon -= OnChangeActiveWeapon;

            _bannerSlotModel.ViewModel.Parts.OnSelectionChange -= OnBannerSelectionChanged;
            CustomizationWeaponSlotModel.ViewModel.Parts.OnSelectionChange -= OnWeaponSelectionChanged;

            _viewModel.ZoomProperty.OnChange -= ZoomPropertyOnOnChange;
            ObjectPreview.OnObjectZoomed -= SwitchZoom;
        }

        /// <summary>
        /// Marks only the banner whose id equals the one from shared logic as equipped, then
        /// applies the flag to the player in the room.
        /// </summary>
        private void OnChangeBanner(string s)
        {
            MasterAudio.PlaySound("CustomizationEquip");
            
            for (int i = 0; i < _bannerSlotModel.ViewModel.Parts.Count; i++)
            {
                var part = _bannerSlotModel.ViewModel.Parts.GetItem(i);
                part.Equipped = part.Id == s;
            }

            _sportsmenRoom.SetPlayerFlag();
        }

        /// <summary>
        /// Marks only the part whose id equals the shared-logic active weapon as equipped, then
        /// recomputes stats so the equipped columns follow the new weapon.
        /// </summary>
        private void OnChangeActiveWeapon()
        {
            MasterAudio.PlaySound("CustomizationEquip");
            string activeWeapon = _sharedLogic.Context.WeaponModule.ActiveWeapon;
            for (int i = 0; i < CustomizationWeaponSlotModel.ViewModel.Parts.Count; i++)
            {
                var part = CustomizationWeaponSlotModel.ViewModel.Parts.GetItem(i);
                part.Equipped = part.Id == activeWeapon;
            }
            CalculateBaseStats();
        }

        /// <summary>
        /// Updates the equipped marks only in slots for the changed part; the item whose id equals
        /// `s` becomes equipped and every other item in those slots is unmarked.
        /// </summary>
        private void OnCustomizationChanged(CustomizationPart customizationPart, string s, string hexColor)
        {
            MasterAudio.PlaySound("CustomizationEquip");
            
            for (int i = 0; i < _viewModel.Slots.Count; i++)
            {
                if (_viewModel.Slots.GetItem(i).Part == customizationPart)
                {
                    for (int j = 0; j < _viewModel.Slots.GetItem(i).Parts.Count; j++)
                    {
                        var part = _viewModel.Slots.GetItem(i).Parts.GetItem(j);
                        part.Equipped = part.Id == s;
                    }
                }
            }
            CalculateBaseStats();
        }

        /// <summary>
        /// Previews the selected item on the player with its selected colour, using an empty colour
        /// id when none is chosen. Loading stays true until the asynchronous callback clears it,
        /// while stats and the spotted flag are updated at once.
        /// </summary>
        private void PartsOnOnSelectionChange()
        {
            if (_viewModel.Slots.SelectedItem == null)
                return;

            var selectedItem = _viewModel.Slots.SelectedItem.Parts.SelectedItem;

            if (selectedItem == null)
                return;

            var selectedIdColor = string.Empty;
            var selectedColor = selectedItem.Colors.SelectedItem;
            if (selectedColor != null)
                selectedIdColor = selectedColor.Id;

            _viewModel.Loading = true;
            _customization.SetCustomizationAsync(_viewModel.Slots.SelectedItem.Part, selectedItem.Id, selectedIdColor,
                () => { _viewModel.Loading = false; });

            CalculateBaseStats();
            TrySetSpotted((CustomizationItemBaseModel) selectedItem.Model);
        }

        /// <summary>
        /// Clearing the slot selection turns off the weapon-slot flag. Otherwise the camera focuses
        /// on the slot's part and stats are recomputed. The left flag loses its fade at selected
        /// index 4 and fades to 0.2 at every other index.
        /// </summary>
        private void SlotsOnOnSelectionChange()
        {
            if (_viewModel.Slots.SelectedItem == null)
            {
                _viewModel.IsWeaponSlot = false;
                return;
            }

            _previewRoom.GetComponent<CustomizationCameras>().FocusOn(_viewModel.Slots.SelectedItem.Part);
            CalculateBaseStats();

            if (_viewModel.Slots.SelectedItem.Part == CustomizationPart.CustomizationPartWeapon)
            {
                _viewModel.IsWeaponSlot = true;
            }
            _flags.SetLeftFlagFade(_viewModel.Slots.SelectedIndex == 4 ? 0 : _fadeFlagValue);
        }

        /// <summary>
        /// Escape acts like the back button unless a dialog is visible.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            
            if(Input.GetKeyDown(KeyCode.Escape) && !_gui.AnyVisibleDialog)
                GoBack();
        }

        /// <summary>
        /// Going back is two-step: with a slot selected, it refreshes the slots' "new" markers,
        /// clears the selection and resets the camera and flag fade; only with no slot selected
        /// does it close the screen.
        /// </summary>
        [BindableMethod]
        public virtual void GoBack()
        {
            if (_viewModel.Slots.SelectedIndex != -1)
            {
                UpdateSlotsIsNew();
                _viewModel.Slots.SelectItem(-1);
                _previewRoom.GetComponent<CustomizationCameras>().DefaultPosition();
                _flags.SetLeftFlagFade(_fadeFlagValue);
            }
            else
                GoBack(true, 0.3f);
        }

        /// <summary>
        /// Reading this creates the preview prefab instance on first access, so callers such as the
        /// weapon spawner need no set-up order.
        /// </summary>
        public ObjectPreview ObjectPreview
        {
            get
            {
                if (_preview == null)
                    InstantiatePreview();

                return _preview.ObjectPreview;
            }
        }

        private void InstantiatePreview()
        {
            _preview = Instantiate(_previewPrefab);
        }

        public Transform Slot
        {
            get
            {
                if (_preview == null)
                    InstantiatePreview();

                return _preview.Slot;
            }
        }

        public CustomizationWeaponSlotModel CustomizationWeaponSlotModel
        {
            get { return _customizationWeaponSlotModel; }
        }

        /// <summary>
        /// On activation it refreshes lockers and "new" markers, hides the city grid, records the
        /// first visit once, fades the flag and enables the room's ObjectPreview. On close it
        /// undoes those steps. It then loads the flag texture and weapon from the shared-logic
        /// banner and active weapon, so a previewed but unequipped item does not stay on the
        /// player, and updates every slot model.
        /// </summary>
        public void OnScreenEvent(ScreenEvent evt)
        {
            switch (evt)
            {
                case ScreenEvent.OnActive:
                    UpdateLockers();
                    UpdateSlotsIsNew();
                    _cityGrid.SetVisible(false);
                    if (!_sharedLogic.Context.PlayerIdentity.IsMenuVisited("Customization"))
                    {
                        ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(
                            new CommandSetMenuVisited
                            {
                                MenuId = "Customization"
                            });
                    }
                   
                    _flags.SetLeftFlagFade(_fadeFlagValue);
                    
                    _sportsmenRoom.PreviewRoom.GetComponentInChildren<ObjectPreview>().enabled = true;
                    break;
                case ScreenEvent.OnClosed:
                    _flags.SetLeftFlagFade(0);
                    _cityGrid.SetVisible(true);
                    _roomAnimator.SetTrigger("Side");
                    _previewRoom.GetComponent<CustomizationCameras>().DefaultPosition();
                    _customizationDataStorage.SetFlag(CustomizationFlagType.Left, 
                        TextureCache.LoadTextureFromCache("Flags", _sharedLogic.Context.Queries.Banner,
                            1024, 512, TextureFormat.RGB565));
                    _weaponChanger.SetWeapon(_sharedLogic.Context.WeaponModule.ActiveWeapon);

                    _slotModels.ForEach(slotModel => slotModel.Update());
                    break;
            }
        }

        /// <summary>
        /// Picks the weapon version of the stats hint when the weapon slot is active.
        /// </summary>
        [BindableMethod]
        public void ShowStatsHint()
        {
            if (!_viewModel.IsWeaponSlot)
                MessageBoxScreen.Show(null, null, null, null, null, null, () => { }, "CoachStatsHintScreen");
            else
                MessageBoxScreen.Show(null, null, null, null, null, null, () => { }, "CoachStatsHintScreenWeapon");
        }

        /// <summary>
        /// A slot is flagged new when at least one of its items is unlocked and not yet spotted;
        /// the scan stops at the first such item.
        /// </summary>
        private void UpdateSlotsIsNew()
        {
            for (int scInd = 0; scInd < _viewModel.Slots.ItemsCount; scInd++)
            {
                var slotContext = _viewModel.Slots.GetItem(scInd);
                bool notSpottedInSlot = false;
                
                for (int itmInd = 0; itmInd < slotContext.Parts.ItemsCount; itmInd++)
                {
                    var itemContext = slotContext.Parts.GetItem(itmInd);

                    if (!itemContext.IsSpotted && !itemContext.Locker.Locked)
                    {
                        notSpottedInSlot = true;
                        break;
                    }
                }

                slotContext.IsNew = notSpottedInSlot;
            }
        }
    }
}
