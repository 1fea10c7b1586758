/*
 * Builds the weapon-selection screen. It creates one WeaponModel per weapon definition, sorted by
 * Order, adds each model's WeaponContext to the view model and pre-selects the equipped weapon. A
 * preview prefab is instantiated lazily the first time Slot or ObjectPreview is read. Page
 * navigation keeps the view-model selection, the preview index and the zoom flag in step, and is
 * ignored while the preview rotates. OnDestroy disposes every model so its shared-logic handlers
 * are removed, then destroys the preview.
 */
using System;
using System.Collections.Generic;
using Fencing;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using UiData;

public class ChangeWeaponScreen : MonoBehaviour, IChangeWeaponScreen
{
    private ChangeWeaponContext _viewModel;
    [Dependency] DefinitionsComponent _defs;
    [Dependency] Gui _Gui;
    [SerializeField] WeaponPreviewSlot _previewPrefab;
    
    WeaponPreviewSlot _preview;
    
    /// <summary>
    /// Kept so OnDestroy can dispose each WeaponModel, since the view model holds only their
    /// contexts.
    /// </summary>
    List<IDisposable> _weaponModels = new List<IDisposable>();
    /// <summary>
    /// Set by the preview's OnStartRotation and cleared at the end of the frame after
    /// OnEndRotation. NextPage and PrevPage return early while it is true.
    /// </summary>
    bool _isRotatingInProgress;

    void Awake()
    {
        ContainerHolder.Container.BuildUp(this);
        
        _viewModel = new ChangeWeaponContext(this);
        
        // Sorting before the loop makes i match both the Objects index and the preview index, so
        // SelectItem(i) picks the equipped weapon in both.
        var weaponDefs = _defs.WeaponDefs.OrderBy(wd=>wd.Order).ToArray();
        for (var i = 0; i < weaponDefs.Length; i++)
        {
            var weaponDef = weaponDefs[i];
            var model = new WeaponModel(weaponDef, _defs);
            _weaponModels.Add(model);
            ViewModel.Objects.Add(model.ViewModel);
            // If no weapon is equipped, nothing is selected here.
            if (model.ViewModel.Equipped)
                ViewModel.Objects.SelectItem(i);
        }
        
        GetComponent<UiData.UIRootContext>().SetContext(ViewModel);
    }

    IEnumerator Start()
    {
        // Waits until the end of the first frame before showing the selected index. Reading
        // ObjectPreview here also creates the preview if nothing has created it yet.
        yield return new WaitForEndOfFrame();
        ObjectPreview.ShowIndex(ViewModel.Objects.SelectedIndex);
    }

    void OnDestroy()
    {
        foreach (var weaponModel in _weaponModels)
        {
            weaponModel.Dispose();
        }
        
        if (_preview != null)
            Destroy(_preview.gameObject);
    }

    public Transform Slot
    {
        get
        {
            // Whichever of Slot or ObjectPreview is read first instantiates the prefab, once.
            if (_preview == null)
                InstantiatePreview();
            return _preview.Slot;
        }
    }

    public ObjectPreview ObjectPreview
    {
        get
        {
            if (_preview == null)
                InstantiatePreview();
            return _preview.ObjectPreview;
        }
    }

    public ChangeWeaponContext ViewModel {
        get { return _viewModel; }
    }

    void InstantiatePreview()
    {
        _preview = Instantiate(_previewPrefab);
        // _preview is already assigned, so reading ObjectPreview here re-enters the getter without
        // making a second instance.
        ObjectPreview.OnStartRotation += () => _isRotatingInProgress = true;
        ObjectPreview.OnEndRotation += () => StartCoroutine(DelayedClearRotatingFlag());
    }

    IEnumerator DelayedClearRotatingFlag()
    {
        // Because the flag stays set until the end of the frame, any NextPage or PrevPage call
        // later in the same frame as OnEndRotation is still ignored.
        yield return new WaitForEndOfFrame();
        _isRotatingInProgress = false;
    }

    [BindableMethod]
    public void GoBack()
    {
        _Gui.Show<MainMenuScreen>();
    }

    [BindableMethod]
    public void NextPage()
    {
        if (_isRotatingInProgress)
            return;

        // The index is clamped to the last item. At the end of the list the same item is
        // reselected and shown again in the preview.
        var selectedIndex = Mathf.Min(_viewModel.Objects.SelectedIndex + 1, _viewModel.Objects.Count - 1);
        _viewModel.Objects.SelectItem(selectedIndex);
        ObjectPreview.ShowIndex(selectedIndex);
        // IsZoomedOut is copied from the preview after each change so bound UI matches the
        // preview's zoom state.
        _viewModel.IsZoomedOut = ObjectPreview.IsZoomed;
    }

    [BindableMethod]
    public void PrevPage()
    {
        if (_isRotatingInProgress)
            return;

        var selectedIndex = Mathf.Max(_viewModel.Objects.SelectedIndex - 1, 0);
        _viewModel.Objects.SelectItem(selectedIndex);
        ObjectPreview.ShowIndex(selectedIndex);
        _viewModel.IsZoomedOut = ObjectPreview.IsZoomed;
    }

    [BindableMethod]
    public void ToggleZoom()
    {
        ObjectPreview.ToggleZoom();
        _viewModel.IsZoomedOut = ObjectPreview.IsZoomed;
    }
}
