/*
 * Lays out instantiated city prefabs as children of _citiesRoot, one per campaign tier, and slides
 * the camera between them with DOTween so only the focused city stays active. Start injects
 * dependencies, subscribes to screen changes and battle returns, snapshots level states and calls
 * AddCurrentCity, which picks a tier and calls FocusOn. AddCity keeps just the city at
 * _currentIndex plus the new one, then SortCities and UpdatePositions reorder and space them, so
 * both dictionaries and _currentIndex must stay in step with the sibling order. FocusOn and Update
 * decide when the CitiesMap is shown, bound, suspended or closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Fencing;
using PestelLib.ServerShared;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class CityGrid : MonoBehaviour
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private SharedLogicCore _sharedLogicCore;
        [Dependency]
        private GameBBMediator _gameBbMediator;
        [Dependency]
        private CommandProcessor _commandProcessor;

        [SerializeField]
        private Transform _citiesRoot;
        [SerializeField]
        private Transform _camera;
        [SerializeField]
        private Renderer _skyBackground;
        [SerializeField]
        private Vector3 _mainMenuEulerAngles;
        [SerializeField]
        private Vector3 _campaignEulerAngles;
        [SerializeField]
        private Vector3 _centerEulerAngles;
        [SerializeField]
        private float _tweenDuration;
        [SerializeField]
        private CamAnim _camAnim;
        [SerializeField]
        private CitiesMap _map;
        [SerializeField]
        private IntroCityController _introSequence;

        /// <summary>
        /// Maps each tier to its instantiated view; _citiesIndex holds the reverse link from view
        /// to its sibling index under _citiesRoot, and AddCity and SortCities update both together.
        /// </summary>
        private readonly Dictionary<CampaignTierDef, CityView> _intantiatedCities = new Dictionary<CampaignTierDef, CityView>();
        private readonly Dictionary<CityView, int> _citiesIndex = new Dictionary<CityView, int>();

        /// <summary>
        /// Built once in Start from the campaign module; AddCurrentCity reads this list rather than
        /// the live module state.
        /// </summary>
        private List<CampaignLevelState> _levelStates;
        /// <summary>
        /// The current camera slide; KillTweener stops it before a new slide starts so the two do
        /// not both drive the camera position.
        /// </summary>
        private Tweener _tweener;
        /// <summary>
        /// Sibling index of the city the camera last arrived at. HideAllBut and SortCities change
        /// it, and FocusOn sets it only when its tween completes, so during a slide it still points
        /// at the old city.
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// Last tier and view passed to FocusOn, set before any slide finishes; the battle-return
        /// handler re-renders this view.
        /// </summary>
        private CampaignTierDef _currentCityDef;
        private CityView _currentCity;

        public bool DebugNoMap = false;


        /// <summary>
        /// True only when the debug switch is off, the mediator reports the menu and either no
        /// screen is on top or the top one is CampaignMMXScreen; ShowMap and Update both check it.
        /// </summary>
        private bool IsMapCanBeShown
        {
            get
            {
                return !DebugNoMap && _gameBbMediator.IsInMenu && (_gui.TopScreen == null || _gui.TopScreen.GetType() == typeof(CampaignMMXScreen));
            }
        }

        public CamAnim CamAnim { get { return _camAnim; } }

        public Transform CitiesRoot { get { return _citiesRoot; } }
        /// <summary>
        /// Child transform of the city last passed to FocusOn, assigned right after its slide
        /// starts.
        /// </summary>
        public Transform CurrentCity { get; private set; }
        /// <summary>
        /// Starts as an empty handler so FocusOn can invoke it without a null check.
        /// </summary>
        public Action<Transform> OnChangeCity = (c) =>
        {
        };

        /// <summary>
        /// Spacing between each item in the grid
        /// </summary>
        public float Spacing = -2f;

        public CitiesMap Map
        {
            get { return _map; }
        }

        public Gui Gui { get { return _gui; } }


        /// <summary>
        /// Does nothing once the IntroSequenceShow tutorial step is passed; before that it hands
        /// this grid and the shared logic to the intro controller and starts the sequence from
        /// _currentCity.
        /// </summary>
        public void FirstIntro()
        {
            if (_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.IntroSequenceShow) == true)
            {
                return;
            }

            _introSequence.Init(this, _sharedLogicCore, _commandProcessor);
            _introSequence.InitSequence(_currentCity);
        }

        /// <summary>
        /// Walks tiers backward from idx, sliding the camera to each tier's city over 0.25 s and
        /// recursing with idx - 1 from OnComplete, so each slide starts only after the previous one
        /// ends; it stops once idx drops below zero.
        /// </summary>
        private void DoFirstIntro(int idx)
        {
            if (idx < 0)
            {
                return;
            }

            CampaignTierDef c = _sharedLogicCore.Defs.LevelTiers[idx];

            if (c.Hidden)
            {
                DoFirstIntro(idx - 1);
            }

            if (!_intantiatedCities.ContainsKey(c))
            {
                AddCityByDef(c);
            }

            int newIndex = 0;
            newIndex = _citiesIndex[_intantiatedCities[c]];

            int start = Mathf.Min(newIndex, _currentIndex);
            int end = Mathf.Max(newIndex, _currentIndex);
            
            for (int i = start; i <= end; i++)
            {
                Transform child = _citiesRoot.GetChild(i);
                child.gameObject.SetActive(true);
            }

            KillTweener();

            // Same mirrored x target as in FocusOn.
            Vector3 position = _intantiatedCities[c].transform.localPosition;
            position.x = -position.x;
            _tweener = DG.Tweening.DOTween.To(() => _camera.transform.localPosition, (Vector3 y) => _camera.transform.localPosition = y, position, 0.25f).SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        HideAllBut(newIndex);

                        DoFirstIntro(idx - 1);
                    });
        }

        /// <summary>
        /// Moves the camera to the city of def, adding that city first when needed, and decides
        /// what the map does. With instant the camera snaps and other cities hide at once;
        /// otherwise a 2 s tween does both on arrival. Passing mapAllowed false keeps this call
        /// from showing or closing the map.
        /// </summary>
        public void FocusOn(CampaignTierDef def, bool instant = false, bool mapAllowed = true)
        {
            // Nothing happens until at least one city is under the root; AddCurrentCity adds one
            // before its own FocusOn.
            if (_citiesRoot.childCount == 0)
            {
                return;
            }

            int newIndex = 0;

            if (!_intantiatedCities.ContainsKey(def))
            {
                AddCityByDef(def);
                // AddCityByDef adds nothing when the prefab is missing from Resources, so the
                // focus request is dropped.
                if (!_intantiatedCities.ContainsKey(def))
                {
                    return;
                }
            }

            newIndex = _citiesIndex[_intantiatedCities[def]];

            // Every child between the old and new index is activated so the cities passed during
            // the slide are visible; HideAllBut deactivates them again on arrival.
            int start = Mathf.Min(newIndex, _currentIndex);
            int end = Mathf.Max(newIndex, _currentIndex);

            for (int i = start; i <= end; i++)
            {
                Transform child = _citiesRoot.GetChild(i);
                child.gameObject.SetActive(true);
            }

            // An unfinished slide is stopped without completing, so its HideAllBut for the old
            // target never runs.
            KillTweener();

            // The camera target mirrors the city's x: a city at local x = -4 gives a camera x of
            // 4.
            Vector3 position = _intantiatedCities[def].transform.localPosition;
            position.x = -position.x;

            CampaignTierDef curTierDef = _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef();

            bool tierSequenceIsActive = _sharedLogicCore.Context.Queries.IsUnlockTierSequenceActive();
            // The map is wanted when def lies beyond the player's current tier or a tier-unlock
            // sequence is running, and only if the screen allows it and mapAllowed is set.
            // Example: current tier 2, def tier 3, in the menu with the map hidden gives showMap
            // true.
            bool isMapShouldBeShown = (curTierDef.Tier < def.Tier || tierSequenceIsActive) && IsMapCanBeShown && mapAllowed;
            bool showMap = isMapShouldBeShown && !_map.IsShown();
            // Set when the map is open but no longer wanted; it is then closed after the camera
            // arrives, or right away for an instant focus.
            bool isMapDisappears = _map.IsShown() && !isMapShouldBeShown && mapAllowed;

            if (showMap)
            {
                _map.BindToCity(_intantiatedCities[def].transform);
                ShowMap(def, curTierDef);
            }
            else if (isMapDisappears)
            {
                // _currentCity still refers to the city being left, since it is reassigned only at
                // the end of this method, so the closing map stays attached to that city.
                if (_currentCity != null)
                {
                    _map.BindToCity(_currentCity.transform);
                }                
            }
            else
            {
                // In the remaining cases the map follows the camera and is shown again if still
                // wanted.
                _map.BindToCity(_camera.transform);
                if (isMapShouldBeShown)
                {
                    ShowMap(def, curTierDef);
                }
            }

            if (instant)
            {
                _camera.transform.localPosition = position;
                HideAllBut(newIndex);

                if (isMapDisappears)
                {
                    _map.Close();
                }
            }
            else
            {
                // SetUpdate(true) makes the slide run independently of Time.timeScale.
                _tweener = DG.Tweening.DOTween.To(
                    () => _camera.transform.localPosition,
                    (Vector3 y) =>
                    {
                        _camera.transform.localPosition = y;
                    }, position, 2f)
                    .SetUpdate(true)
                    .SetEase(Ease.InOutCubic)
                    .OnComplete(() =>
                    {
                        HideAllBut(newIndex);
                        
                        if(isMapDisappears)
                        {
                             _map.Close();
                        }                            
                    });
            }
          
            // State is updated now, before the tween ends, so CurrentCity and OnChangeCity report
            // the target while the camera is still moving.
            _currentCity = _intantiatedCities[def];
            _currentCity.UpdateView(def, _skyBackground);
            _currentCityDef = def;
            this.CurrentCity = _citiesRoot.GetChild(newIndex);
            OnChangeCity(_citiesRoot.GetChild(newIndex));
        }

        public void TryUpdateMap()
        {
            if (IsMapCanBeShown)
            {
                UpdateMap(_sharedLogicCore.Context.CampaignModule.GetCurrentTierDef());
            }
        }

        /// <summary>
        /// Only shows the map and never hides it. For def equal to the current tier the tier test
        /// is false, so the map then appears only while an unlock sequence runs.
        /// </summary>
        public void UpdateMap(CampaignTierDef def)
        {
            CampaignTierDef curTierDef = _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef();

            bool isMapShouldBeShown = (curTierDef.Tier < def.Tier || _sharedLogicCore.Context.Queries.IsUnlockTierSequenceActive());

            if (isMapShouldBeShown)
            {                
                ShowMap(def, curTierDef);                
            }
        }

        /// <summary>
        /// Shows the map for def's country when the screen allows it and def's BlockerId matches a
        /// level definition. During an unlock sequence for the current tier it also starts the
        /// map's animation from the previous tier's country to the current one.
        /// </summary>
        private void ShowMap(CampaignTierDef def, CampaignTierDef curTierDef)
        {
            if (!IsMapCanBeShown)
            {
                return;
            }

            CountryDef campaign = _sharedLogicCore.Context.CampaignModule.GetCurrentCountry(def);
            var blockerLevel = _sharedLogicCore.Defs.LevelDefs.FirstOrDefault(x => x.Id == def.BlockerId);

            if (blockerLevel == null)
            {
                return;
            }

            _map.Show(campaign.GeoLocator, campaign);

            if (_sharedLogicCore.Context.Queries.IsUnlockTierSequenceActive() && def == curTierDef)
            {
                // tierIdx is the previous tier's numeric value: for def.Tier 3 it is 2, the
                // previous tier is the one whose Tier equals 2, and the current country is looked
                // up for tier 3. When tierIdx is 0 the player's home country is used as the
                // previous one, and First throws if no country has that id.
                int tierIdx = (int)def.Tier - 1;               

                CountryDef prevCountryDef = null;
                CountryDef curCountryDef = null;
                if (tierIdx == 0)
                {
                    string country = _sharedLogicCore.Context.PlayerIdentity.HomeCountry;
                    prevCountryDef = _sharedLogicCore.Defs.Countries.First(x => x.Id == country);
                }
                else
                {
                    var prevTierDef =_sharedLogicCore.Defs.LevelTiers.FirstOrDefault(x => (int)x.Tier == tierIdx);
                    if (prevTierDef == null)
                    {
                        Debug.LogError("Can't find previous tier");
                        return;                        
                    }
                    prevCountryDef = _sharedLogicCore.Context.CampaignModule.GetCurrentCountry(prevTierDef);
                }

                curCountryDef = _sharedLogicCore.Context.CampaignModule.GetCurrentCountry((CampaignTier)(tierIdx + 1));

                _map.StartUnlockTierSequence(curCountryDef, 0, prevCountryDef);
            }
        }

        /// <summary>
        /// Activates only the child at index and records it as _currentIndex; FocusOn calls it once
        /// the camera has arrived.
        /// </summary>
        private void HideAllBut(int index)
        {
            for (int i = 0; i < _citiesRoot.childCount; i++)
            {
                Transform child = _citiesRoot.GetChild(i);
                child.gameObject.SetActive(i == index);
            }
            _currentIndex = index;
        }

        private void Awake()
        {
            // Uses only serialized references, because injected fields are filled later by BuildUp
            // in Start; the map gets the Camera on or under _camera.
            _map.SetCamera(_camera.GetComponentInChildren<Camera>());
        }

        private void Start()
        {
            // Injection has to come first, since the subscriptions and the level-state snapshot
            // below read injected fields.
            ContainerHolder.Container.BuildUp(this);
            _gui.OnChangeScreen += OnChangeScreen;
            _gameBbMediator.OnReturnFromBattle += GameBbMediatorOnOnReturnFromBattle;
            _levelStates = _sharedLogicCore.Context.CampaignModule.LevelStatesClone.ConvertAll(x => new CampaignLevelState(x));
            
            AddCurrentCity();
        }

        /// <summary>
        /// Re-applies the current city's view and sky after a battle.
        /// </summary>
        private void GameBbMediatorOnOnReturnFromBattle()
        {   
            if (_currentCity != null)
            {
                _currentCity.UpdateView(_currentCityDef, _skyBackground);
            }
        }

        /// <summary>
        /// Does nothing until the SwipeUp tutorial step is passed. A tier counts as completed when
        /// it has no BlockerId or its blocker's level state is Passed. Each time an uncompleted
        /// tier follows a completed one, the completed tier is added and focused instantly; with
        /// tiers A and B passed and C not, B is focused.
        /// </summary>
        public void AddCurrentCity()
        {
            if (_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.SwipeUp) == false)
            {
                return;
            }

            var tierDefs = _definitions.LevelTiers;
            CampaignTierDef prevDef = null;

            bool prevDefIsCompleted = true;
            foreach (var campaignTierDef in tierDefs)
            {
                
                // First throws when no level state matches the blocker id.
                var tierIsCompleted = string.IsNullOrEmpty(campaignTierDef.BlockerId) || _levelStates.First(x => x.Id == campaignTierDef.BlockerId).EventState == EventState.Passed;
                if (tierIsCompleted == false && prevDefIsCompleted)
                {
                    AddCityByDef(prevDef);                  
                    FocusOn(prevDef, true);
                }     
                
                prevDefIsCompleted = tierIsCompleted;
                prevDef = campaignTierDef;
            }
        }

        private void AddCityByDef(CampaignTierDef def)
        {
            // The prefab is loaded from Resources under Cities/ by the country's
            // CampaignBackgroundId; a missing prefab adds nothing.
            string preafabName = _sharedLogicCore.Context.CampaignModule.GetCurrentCountry(def).CampaignBackgroundId;
            GameObject prefab = Resources.Load<GameObject>("Cities/" + preafabName);

            if (prefab != null)
            {
                AddCity(def, Instantiate(prefab).GetComponent<CityView>());
            }
        }

        public void SetCameraEnabled(bool isEnabled)
        {
            _camera.gameObject.SetActive(isEnabled);
        }

        public void SetVisible(bool isVisible)
        {
            _citiesRoot.gameObject.SetActive(isVisible);
        }

        public void RotateCityCW()
        {
        }

        public void RotateCityToCenter()
        {
        }

        public void RotateCityCCW()
        {
        }

        private void OnChangeScreen(Component @from, Component to)
        {
            // Cities are hidden on the RegistrationScreen, ChooseGenderScreen,
            // TutorialLoadingScreen, CustomizationScreen and RepertuarScreenTemp screens, and
            // whenever the mediator reports the arena.
            Type toType = to.GetType();
            bool enabled = toType != typeof(RegistrationScreen) &&
                toType != typeof(ChooseGenderScreen) &&
                toType != typeof(TutorialLoadingScreen) &&
                toType != typeof(CustomizationScreen) &&
                toType != typeof(RepertuarScreenTemp);

            enabled &= !_gameBbMediator.IsInArena;

            _citiesRoot.gameObject.SetActive(enabled);

            // Entering CampaignMMXScreen tweens CamAnim.Scale up to 1, and leaving it tweens the
            // scale back to 0 and closes the map, both over _tweenDuration regardless of
            // timescale. Other transitions with a from screen leave the map alone; with no from
            // screen the map closes.
            if (toType == typeof(CampaignMMXScreen))
            {
                DOTween.To(() => _camAnim.Scale, (x) => _camAnim.Scale = x, 1, _tweenDuration).SetUpdate(true);
                RotateCityCW();
            }
            else if (from != null)
            {
                Type fromType = from.GetType();
                if (fromType == typeof(CampaignMMXScreen))
                {
                    DOTween.To(() => _camAnim.Scale, (x) => _camAnim.Scale = x, 0, _tweenDuration).SetUpdate(true);
                    RotateCityCCW();
                    _map.Close();
                }
            }
            else
            {
                _map.Close();
            }
        }

        private void OnDestroy()
        {
            // Injected fields stay null if the object is destroyed before Start runs BuildUp, so
            // both unsubscriptions are guarded.
            if (_gui != null)
            {
                _gui.OnChangeScreen -= OnChangeScreen;
            }
            if (_gameBbMediator != null )
            {
                _gameBbMediator.OnReturnFromBattle -= GameBbMediatorOnOnReturnFromBattle;
            }
            // Stops the camera slide so it no longer writes the camera position once this grid is
            // gone.
            KillTweener();
        }

        /// <summary>
        /// Kill(false) stops the tween without jumping to its end, so OnComplete callbacks are
        /// skipped.
        /// </summary>
        private void KillTweener()
        {
            if (_tweener != null)
            {
                _tweener.Kill(false);
            }
        }
        
        /// <summary>
        /// Registers a new city view. Duplicate tiers or views are logged and ignored. Otherwise
        /// the registered cities shrink to the one at _currentIndex plus the new one, and the
        /// children are re-sorted into tier order and re-spaced.
        /// </summary>
        private void AddCity(CampaignTierDef def, CityView city)
        {
            if (_intantiatedCities.ContainsKey(def))
            {
                Debug.LogError("Trying to instantiate city twice");
                return;
            }
            if (_citiesIndex.ContainsKey(city))
            {
                Debug.LogError("Something wrong");
                return;
            }

            city.Initialize();

            // Passing false keeps the prefab's local transform instead of its world position; the
            // new city becomes the last child.
            city.transform.SetParent(_citiesRoot, false);

            // The loop walks a snapshot of the keys because entries are removed inside it. Destroy
            // takes effect at the end of the frame, so removed views still count as children
            // during the sorting and layout below.
            var cities = _citiesIndex.Keys.ToArray();
            for (int i = cities.Length - 1; i >= 0 ; i--)
            {
                CityView view = cities[i];
                if (_currentIndex != _citiesIndex[view])
                {
                    CampaignTierDef tmpDef = _intantiatedCities.First(x => x.Value == view).Key;
                    _intantiatedCities.Remove(tmpDef);
                    _citiesIndex.Remove(view);
                    Destroy(view.gameObject);
                }
            }

            _intantiatedCities.Add(def, city);
            // The sibling index right after parenting is only provisional; SortCities replaces it.
            _citiesIndex.Add(city, city.transform.GetSiblingIndex());
            SortCities();

            UpdatePositions();
        }

        /// <summary>
        /// Gives the registered cities sibling indices 0, 1, 2 and so on in LevelTiers order, and
        /// moves _currentIndex with the current city. Example: current tier 5 at index 0 and new
        /// tier 3 at index 1 become tier 3 at 0 and tier 5 at 1, with _currentIndex 1.
        /// </summary>
        private void SortCities()
        {

            int newIndex = 0;
            for (int i = 0; i < _definitions.LevelTiers.Count; i++ )
            {
                CampaignTierDef newCampaignTierDef = _definitions.LevelTiers[i];
   
                if (_intantiatedCities.ContainsKey(newCampaignTierDef) == false)
                {
                    continue;
                }
                CityView city = _intantiatedCities[newCampaignTierDef];
                if (_currentIndex == _citiesIndex[city])
                {
                    _currentIndex = newIndex;
                }
                city.transform.SetSiblingIndex(newIndex);
                _citiesIndex[city] = newIndex;
                newIndex++;
            }
        }

        /// <summary>
        /// Keeps the current city where it is and spaces every child Spacing apart by index, with y
        /// and z zeroed. Example: Spacing -2 and current index 1 at x 0 put child 0 at x 2 and
        /// child 2 at x -2.
        /// </summary>
        private void UpdatePositions()
        {
            Vector3 curPosition = _citiesRoot.GetChild(_currentIndex).localPosition;
            for (int i = 0; i < _citiesRoot.childCount; i++)
            {
                Transform child = _citiesRoot.GetChild(i);
                Vector3 position = new Vector3(Spacing * (i - _currentIndex) + curPosition.x, 0, 0);
                child.localPosition = position;
                
                LayerUtils.ChangeLayersRecursively(child, "City");
            }
        }

        public void SetTutorialSky()
        {
            // Sets the sky shader's _Blend to 0.8 at once and suspends the map; SetCitySky later
            // tweens it to 0.5 over one second regardless of timescale.
            _skyBackground.material.SetFloat("_Blend", 0.8f);

            _map.Suspend();
        }

        public void SetCitySky()
        {
            DOTween.To( () => _skyBackground.material.GetFloat("_Blend"),
                            (x) =>
                                {
                                    _skyBackground.material.SetFloat("_Blend", x);
                                }, 0.5f, 1f).SetUpdate(true);
        }

        /// <summary>
        /// Each frame the map is suspended while any dialog is visible. Once the dialogs are gone
        /// and the screen allows the map, UpdateMap runs for the current tier, which shows the map
        /// again only during an unlock sequence.
        /// </summary>
        private void Update()
        {
            if (_map.IsShown() && _gui.AnyVisibleDialog)
            {
                _map.Suspend();
            }
            else if (IsMapCanBeShown && _map.IsSuspended && !_gui.AnyVisibleDialog)
            {
                UpdateMap(_sharedLogicCore.Context.CampaignModule.GetCurrentTierDef());
            }            
        }
    }
}
