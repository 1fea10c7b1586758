/*
 * Shows a 3D world map between campaign tiers and animates a flight from the previous country's
 * city to the next one. Awake spawns a departure marker and a destination marker, and Start
 * injects dependencies and hides the map. Show loads the map texture, scales the map to the screen
 * and places the destination marker. StartUnlockTierSequence then sets both markers up and gives
 * the destination marker StartRouteSequence as its callback, which runs the DrawRoute coroutine.
 * At the end of that flight, a touch fades to the campaign screen; Escape fades to the main menu
 * at any time while the state is SHOWN. Each fade handler subscribes when its fade starts and
 * removes itself when the fade completes.
 */
namespace Fencing
{
    using System.Collections;
    using System.Linq;
    using DG.Tweening;
    using DarkTonic.MasterAudio;
    using PestelLib.Localization;
    using PestelLib.QualitySwitcher;
    using PestelLib.SharedLogic.Defs;
    using PestelLib.SharedLogicClient;
    using PestelLib.UI;
    using S;
    using UnityDI;
    using UnityEngine;

    [RequireComponent(typeof(Widget3dSpawner))]
    public class CitiesMap : MonoBehaviour
    {
        [SerializeField]
        private Transform _root;
        [SerializeField]
        private Transform _locatorsRoot;
        [SerializeField]
        private Widget3dSpawner _destinationWidgetSpawner;
        [SerializeField]
        private Widget3dSpawner _departureWidgetSpawner;
        [SerializeField]
        private GameObject _route;
        [SerializeField]
        private Transform _airplane;
        /// <summary>
        /// Flight speed in world units per second, so the flight lasts distance / _flySpeed
        /// seconds.
        /// </summary>
        [SerializeField]
        private float _flySpeed = 1f;

        [SerializeField]
        private string _fromDbg;
        [SerializeField]
        private string _toDbg;
        /// <summary>
        /// Maps normalized progress from 0 to 1 to the fraction of the path covered, both while the
        /// route line grows and while the plane flies.
        /// </summary>
        [SerializeField]
        private AnimationCurve _flySpeedCurve;
        /// <summary>
        /// Gives the plane's uniform scale at each point of flight progress.
        /// </summary>
        [SerializeField]
        private AnimationCurve _planeScaleCurve;
        [SerializeField]
        private Animation _mapAnimation;

        /// <summary>
        /// The empty default lets the handler be invoked with no subscribers; it runs after the
        /// fade to the campaign screen.
        /// </summary>
        public System.Action OnCampaignScreenShown = () =>
        {
        };
        public bool IsSuspended { get { return _state == STATE.SUSPENDED; } }

        /// <summary>
        /// GetComponentsInChildren also returns _locatorsRoot itself; every lookup matches a
        /// locator by its transform name.
        /// </summary>
        private Transform[] _citiesLocators;
        private CityMapMarker _destinationMarker;
        private CityMapMarker _departureMarker;
        private Camera _camera;
        private Transform _bindedCity;
        private Coroutine _routeCoroutine;
        /// <summary>
        /// While this is non-null the map texture is loaded; Close destroys the texture and clears
        /// this field, so the next Show loads it again.
        /// </summary>
        private Material _mapMaterial;
        private bool _flightEnd;

        /// <summary>
        /// The fields marked [Dependency] stay null until Start calls BuildUp.
        /// </summary>
        [Dependency]
        private CommandProcessor _commandProcessor;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private LocalizationData _localization;

        [Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogic;
        [Dependency]
        private FadeEffect _fadeEffect;
        [Dependency]
        private QualitySettingsManager _qualitySettingsManager;
        [Dependency]
        private IFencingStats _fencingStats;
        private enum STATE
        {
            HIDDEN,
            SHOWN,
            SUSPENDED
        }

        /// <summary>
        /// Starts as HIDDEN, the enum's zero value.
        /// </summary>
        private STATE _state;

        private void Awake()
        {
            _citiesLocators = _locatorsRoot.GetComponentsInChildren<Transform>();
            // The handlers are subscribed before ForceSpawn, so a spawn event raised during that
            // call is still handled.
            _destinationWidgetSpawner.OnWidgetSpawned += OnDestinationMarkerSpawned;
            _departureWidgetSpawner.OnWidgetSpawned += OnDepatrureMarkerSpawned;
            _departureWidgetSpawner.ForceSpawn();
            _destinationWidgetSpawner.ForceSpawn();
        }

        /// <summary>
        /// Scales _root so the map's world width spans the middle 90% of the screen, from 5% to 95%
        /// of its width; for example, a screen span of 18 units over a map 12 units wide gives
        /// scaleCoef 1.5. It needs _camera, which SetCamera assigns.
        /// </summary>
        private void SetScale()
        {
            Vector2 bounds = CalculateHorizontalBounds();
            Vector3 leftBound = _camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.05f, 0, 0));
            Vector3 rightBound = _camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.95f, 0, 0));
            float screenCoordX = Mathf.Abs(rightBound.x - leftBound.x);
            float mapCoordX = Mathf.Abs(bounds.y - bounds.x);
            float scaleCoef = screenCoordX / mapCoordX;
            _root.localScale *= scaleCoef;
        }
        /// <summary>
        /// Returns the world-space minimum x in x and the maximum x in y over every mesh under
        /// _mapAnimation. If there are no meshes, the result stays (float.MaxValue,
        /// float.MinValue).
        /// </summary>
        private Vector2 CalculateHorizontalBounds()
        {
            Vector2 bounds = new Vector2(float.MaxValue, float.MinValue);
            foreach (MeshFilter filter in _mapAnimation.GetComponentsInChildren<MeshFilter>())
            {
                var center = filter.mesh.bounds.center;
                var extents = filter.mesh.bounds.extents;
                // Takes the four corners of the mesh's bounding rectangle at the centre depth and
                // transforms them to world space, so each filter's own rotation and scale count
                // toward the bounds.
                Vector3 topLeft = new Vector3(center.x - extents.x, center.y + extents.y, center.z);
                Vector3 topRight = new Vector3(center.x + extents.x, center.y + extents.y, center.z);
                Vector3 bottomLeft = new Vector3(center.x - extents.x, center.y - extents.y, center.z);
                Vector3 bottomRight = new Vector3(center.x + extents.x, center.y - extents.y, center.z);

                topLeft = filter.transform.TransformPoint(topLeft);
                topRight = filter.transform.TransformPoint(topRight);
                bottomLeft = filter.transform.TransformPoint(bottomLeft);
                bottomRight = filter.transform.TransformPoint(bottomRight);

                if (topLeft.x < bounds.x)
                {
                    bounds.x = topLeft.x;
                }
                if (topRight.x < bounds.x)
                {
                    bounds.x = topRight.x;
                }
                if (bottomLeft.x < bounds.x)
                {
                    bounds.x = bottomLeft.x;
                }
                if (bottomRight.x < bounds.x)
                {
                    bounds.x = bottomRight.x;
                }

                if (topLeft.x > bounds.y)
                {
                    bounds.y = topLeft.x;
                }
                if (topRight.x > bounds.y)
                {
                    bounds.y = topRight.x;
                }
                if (bottomLeft.x > bounds.y)
                {
                    bounds.y = bottomLeft.x;
                }
                if (bottomRight.x > bounds.y)
                {
                    bounds.y = bottomRight.x;
                }

            }

            return bounds;

        }
        private void Start()
        {
            // Dependencies must be injected before Hide, because Hide unsubscribes from
            // _fadeEffect.
            ContainerHolder.Container.BuildUp(this);
            Hide();

        }

        /// <summary>
        /// SetScale and Update read this camera every time, and InitMarker passes it to each
        /// marker.
        /// </summary>
        public void SetCamera(Camera gridCamera)
        {
            _camera = gridCamera;
        }

        private void OnDestroy()
        {
            if (_destinationWidgetSpawner != null)
            {
                _destinationWidgetSpawner.OnWidgetSpawned -= OnDestinationMarkerSpawned;
            }
            if (_departureMarker != null)
            {
                _departureWidgetSpawner.OnWidgetSpawned -= OnDestinationMarkerSpawned;
            }
            // Removing a delegate that was never added is a no-op in C#, so both removals are
            // harmless whichever fade is pending.
            if (_fadeEffect != null)
            {
                _fadeEffect.OnFadeComplete -= OnFadeToCampaignComplete;
                _fadeEffect.OnFadeComplete -= OnFadeToMainComplete;
            }
        }

        private void OnDestinationMarkerSpawned()
        {
            // The handler removes itself so it runs once, and the marker is kept inactive until
            // the map shows it.
            _destinationWidgetSpawner.OnWidgetSpawned -= OnDestinationMarkerSpawned;
            _destinationMarker = _destinationWidgetSpawner.Widget.GetComponent<CityMapMarker>();
            InitMarker(_destinationMarker, false);
        }

        private void OnDepatrureMarkerSpawned()
        {
            _departureWidgetSpawner.OnWidgetSpawned -= OnDestinationMarkerSpawned;
            _departureMarker = _departureWidgetSpawner.Widget.GetComponent<CityMapMarker>();
            _departureMarker.SetUnlocked();
            InitMarker(_departureMarker, true);
        }

        private void InitMarker(CityMapMarker marker, bool isUnlocked)
        {
            marker.Init(_camera, isUnlocked);
            // Markers stay inactive until Show or the unlock sequence turns them on.
            marker.gameObject.SetActive(false);
        }

        public void Show(string geoLocator, CountryDef countryDef)
        {
            // The texture is loaded only when none is held, so repeated Show calls reuse it until
            // Close.
            if (_mapMaterial == null)
            {
                int w = 1920;
                int h = 1140;
                var bgr = TextureCache.LoadTextureFromCache("Misc", "map", w, h, TextureFormat.RGB565);
                _mapMaterial = _mapAnimation.GetComponentInChildren<MeshRenderer>().sharedMaterial;
                // The texture is set on the shared material, so every renderer using that material
                // shows it.
                _mapMaterial.SetTexture("_MainTex", bgr);
            }
            _state = STATE.SHOWN;
            SetScale();
            _route.SetActive(false);
            _destinationMarker.gameObject.SetActive(true);
            _departureMarker.gameObject.SetActive(false);
            _departureMarker.SetCallback(null);
            // First throws an InvalidOperationException if no city definition has this country's
            // id.
            var NameLocalized = _sharedLogic.Defs.Cities.First(x => x.CountryId == countryDef.Id).Name;
            var countryName = _localization.Get(NameLocalized);

            // Names are compared with string.Equals, which is ordinal and case-sensitive. When no
            // locator matches, an error is logged and the marker keeps its earlier locator.
            var locator = _citiesLocators.FirstOrDefault(x => string.Equals(geoLocator, x.name));
            if (locator == null)
            {
                Debug.LogError("Can't find map locator " + geoLocator);
            }
            else
            {
                _destinationMarker.SetLocator(locator);
            }
            _destinationMarker.SetHintShown(false);
            _destinationMarker.SetCallback(null);
            _departureMarker.SetHintShown(false);
            _departureMarker.SetCallback(null);

            // Activating the object is what lets Update run input and camera tracking.
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Stops the route coroutine and drops both pending fade handlers, so no fade started from
        /// this map reaches its handler once the map is hidden.
        /// </summary>
        private void Hide()
        {
            if (_destinationMarker != null)
            {
                _destinationMarker.gameObject.SetActive(false);
            }
            if (_departureMarker != null)
            {
                _departureMarker.gameObject.SetActive(false);
            }
            if (_route != null)
            {
                _route.gameObject.SetActive(false);
            }
            if (_routeCoroutine != null)
            {
                StopCoroutine(_routeCoroutine);
            }
            gameObject.SetActive(false);

            _fadeEffect.OnFadeComplete -= OnFadeToCampaignComplete;
            _fadeEffect.OnFadeComplete -= OnFadeToMainComplete;

            _state = STATE.HIDDEN;
        }

        public void Close()
        {
            // Close runs Hide and also frees the loaded map texture, so the next Show loads it
            // again.
            Hide();
            if (_mapMaterial != null)
            {
                var tex = _mapMaterial.GetTexture("_MainTex");
                Destroy(tex);
                _mapMaterial = null;
            }
        }

        /// <summary>
        /// Unlike Hide, this also hides the airplane, and it leaves the state and the active object
        /// unchanged.
        /// </summary>
        public void HideMarkers()
        {
            if (_destinationMarker != null)
            {
                _destinationMarker.gameObject.SetActive(false);
            }
            if (_departureMarker != null)
            {
                _departureMarker.gameObject.SetActive(false);
            }
            if (_route != null)
            {
                _route.gameObject.SetActive(false);

            }
            if (_airplane != null)
            {
                _airplane.gameObject.SetActive(false);
            }
        }

        public bool IsShown()
        {
            return _state == STATE.SHOWN;
        }

        public void Suspend()
        {
            // Hide sets the state to HIDDEN, so SUSPENDED must be assigned afterward.
            Hide();
            _state = STATE.SUSPENDED;
        }

        public void BindToCity(Transform city)
        {
            _bindedCity = city;
        }

        /// <summary>
        /// If the previous city has no locator, the method logs and returns before changing
        /// anything. The destination marker's locator is not set here, so this method reads the
        /// locator placed by Show.
        /// </summary>
        public void StartUnlockTierSequence(CountryDef nextCountryDefCity, int level, CountryDef prevCountryDef)
        {
            var fromLocator = _citiesLocators.FirstOrDefault(x => string.Equals(prevCountryDef.GeoLocator, x.name));
            if (fromLocator == null)
            {
                Debug.LogError("Can't find geo locator for " + prevCountryDef.GeoLocator);
                return;
            }
            var LocalizedValue = _sharedLogic.Defs.Cities.First(x => x.CountryId == prevCountryDef.Id).Name;
            var countryName = _localization.Get(LocalizedValue);

            _departureMarker.SetInfo(level, countryName);
            _departureMarker.SetLocator(fromLocator);
            _departureMarker.SetUnlocked();
            _departureMarker.gameObject.SetActive(true);

            LocalizedValue = _sharedLogic.Defs.Cities.First(x => x.CountryId == nextCountryDefCity.Id).Name;
            countryName = _localization.Get(LocalizedValue);

            _destinationMarker.SetCallback(StartRouteSequence);
            _destinationMarker.SetLocked();
            _destinationMarker.SetInfo(0, countryName);
            // The marker that lies further left gets its text flipped: with departure at x = 2 and
            // destination at x = -1 the destination is flipped; otherwise the departure is.
            if (_destinationMarker.Locator.position.x < _departureMarker.Locator.position.x)
            {
                _destinationMarker.FlipText();
            }
            else
            {
                _departureMarker.FlipText();
            }

            _gui.Hide<CampaignMMXScreen>();
            _gui.Hide<PlayerStatsScreen>();
            _destinationMarker.StartFlight();
            _flightEnd = false;

        }

        /// <summary>
        /// Run as the destination marker's callback; the flight goes between the two markers'
        /// Target transforms.
        /// </summary>
        private void StartRouteSequence()
        {
            _routeCoroutine = StartCoroutine(DrawRoute(_departureMarker.Target, _destinationMarker.Target));
        }

        private void ShowRoute(string from, string to)
        {
            var fromLocator = _citiesLocators.FirstOrDefault(x => string.Equals(from, x.name));
            var toLocator = _citiesLocators.FirstOrDefault(x => string.Equals(to, x.name));
            if (fromLocator == null || toLocator == null)
            {
                Debug.LogError("Can't build route from " + from + " to " + to);
                return;
            }
            _departureMarker.gameObject.SetActive(true);
            _departureMarker.SetInfo(0, from);
            _departureMarker.SetLocator(fromLocator);
            _routeCoroutine = StartCoroutine(DrawRoute(fromLocator.transform, toLocator.transform));
        }

        /// <summary>
        /// Works in two phases: first the route line grows from start to end, then the plane flies
        /// the same path. After that the destination unlocks, and the map becomes interactable once
        /// the marker's animation finishes.
        /// </summary>
        private IEnumerator DrawRoute(Transform from, Transform to)
        {

            _airplane.gameObject.SetActive(true);
            SetAirplanePos(from.position);

            //Rotate route
            Vector3 targetLook = from.position - to.position;
            // LookRotation points local Z from the end toward the start, and the extra 90° turn
            // about Y then points local X from start to end, which is why route length goes into
            // scale.x.
            _route.transform.rotation = Quaternion.LookRotation(targetLook.normalized) * Quaternion.Euler(0, 90, 0);

            _airplane.transform.rotation = _route.transform.rotation;
            _airplane.localScale = Vector3.one * _planeScaleCurve.Evaluate(0);

            yield return new WaitForSeconds(0.1f);
            _route.gameObject.SetActive(true);
            float planeInterpolation = 0;
            var routeRenderer = _route.GetComponent<Renderer>();
            var distance = Vector3.Distance(from.position, to.position);
            var time = distance / _flySpeed;
            float routeInterpolation = 0;
            // Progress moves six times faster than the plane's later flight. With distance 3 and
            // _flySpeed 1, time is 3 s, so the route takes about 0.5 s and the flight about 3 s.
            while (routeInterpolation < 1)
            {
                routeInterpolation += Time.deltaTime / time * 6;
                var curveValue = _flySpeedCurve.Evaluate(routeInterpolation);
                var toPos = Vector3.Lerp(from.position, to.position, curveValue);
                var routeCenter = Vector3.Lerp(from.position, toPos, 0.5f);
                var routeScale = _route.transform.localScale;
                // Dividing by _root.localScale.x turns the world length into local scale under the
                // scaled root.
                routeScale.x = Vector3.Distance(from.position, toPos) / _root.localScale.x;
                _route.transform.position = routeCenter;
                _route.transform.localScale = routeScale;
                var currentScale = routeRenderer.material.GetTextureScale("_Main");
                // Setting the texture scale in step with the length makes the texture tile along
                // the route instead of stretching.
                currentScale.x = routeScale.x * 100;
                routeRenderer.material.SetTextureScale("_Main", currentScale);
                yield return null;
            }
            yield return new WaitForSeconds(0.1f);

            // The group volume is saved here and restored after the sound stops, because the fade
            // below changes it.
            float defaultAirjetSound = MasterAudio.GetGroupVolume("Airjet");
            MasterAudio.PlaySoundAndForget("Airjet");

            while (planeInterpolation < 1)
            {
                planeInterpolation += Time.deltaTime / time;
                var curveValue = _flySpeedCurve.Evaluate(planeInterpolation);
                var toPos = Vector3.Lerp(from.position, to.position, curveValue);
                _airplane.localScale = Vector3.one * _planeScaleCurve.Evaluate(planeInterpolation);
                if (planeInterpolation > 0.5f)
                {
                    // Over the second half of the flight the volume falls linearly; at progress
                    // 0.75, multiplier = 1 - 0.25 / 0.5 = 0.5.
                    float multiplier = 1 - (planeInterpolation - 0.5f) / 0.5f;
                    MasterAudio.SetGroupVolume("Airjet", multiplier);


                }
                SetAirplanePos(toPos);
                yield return null;
            }
            MasterAudio.StopAllOfSound("Airjet");
            MasterAudio.SetGroupVolume("Airjet", defaultAirjetSound);
            _destinationMarker.Unlock();
            _gui.Show<IntroScreen>(GuiScreenType.Overlay);
            // The sequence is marked inactive only after the unlock animation finishes.
            while (_destinationMarker.IsPlayingAnim())
            {
                yield return null;
            }
            _commandProcessor.ExecuteCommand(new CommandSetTierUnlockSequence() { IsSequenceActive = false });
            yield return new WaitForSeconds(0.5f);
            var currentTier = _sharedLogic.Context.CampaignModule.GetCurrentTierDef().Tier;
            _destinationMarker.SetHintShown(true);
            _isInteractable = true;
            // The current tier is read after the command has run.
            CleanPlayerFightStatistic(_sharedLogic.Context.CampaignModule.GetCurrentTierDef().Tier);

        }

        /// <summary>
        /// Reports the flight to the tier by name. Tier B also calls OnBeginTierB, and tiers B and
        /// C both execute the clean command; any other tier gets only the flight report.
        /// </summary>
        private void CleanPlayerFightStatistic(CampaignTier campaignTier)
        {
            _fencingStats.FlightToTier(campaignTier.ToString());
            if (campaignTier == CampaignTier.CampaignTierB)
            {
                _fencingStats.OnBeginTierB();
                _commandProcessor.ExecuteCommand(new CommandCleanPlayerFightStaticTier());
            }
            else if (campaignTier == CampaignTier.CampaignTierC)
            {
                _commandProcessor.ExecuteCommand(new CommandCleanPlayerFightStaticTier());
            }
        }

        private void OnFadeToMainComplete()
        {
            // The handler unsubscribes first so a later fade does not run it again; Close also
            // frees the map texture.
            _fadeEffect.OnFadeComplete -= OnFadeToMainComplete;
            Close();
            HideMarkers();
            gameObject.SetActive(false);
            _gui.Show<MainMenuScreen>(GuiScreenType.Screen);
            _fadeEffect.FadeOut();
        }

        private void OnFadeToCampaignComplete()
        {
            _fadeEffect.OnFadeComplete -= OnFadeToCampaignComplete;
            Close();
            HideMarkers();
            gameObject.SetActive(false);
            _gui.Show<CampaignMMXScreen>(GuiScreenType.Screen);
            _fadeEffect.FadeOut();
            // The event fires after the campaign screen is shown and the fade-out has started.
            OnCampaignScreenShown();
        }

        private void SetAirplanePos(Vector3 pos)
        {
            // After placing the plane at the world position, the plane is nudged 0.01 along its
            // local z, so it sits just off the map surface instead of in the same plane.
            _airplane.position = pos;
            var posCorrection = _airplane.localPosition;
            posCorrection.z += 0.01f;
            _airplane.localPosition = posCorrection;
        }

        /// <summary>
        /// Becomes true only at the end of DrawRoute and is cleared on close, so only a touch after
        /// the flight closes the map.
        /// </summary>
        private bool _isInteractable;

        private void Update()
        {
            if (_bindedCity != null)
            {
                // The map follows the bound city, turns to match the camera and has its local z
                // reset to 0 on every frame.
                transform.position = _bindedCity.transform.position;
            }

            transform.rotation = _camera.transform.rotation;

            Vector3 localPos = transform.localPosition;
            localPos.z = 0;
            transform.localPosition = localPos;

            ProcessTouchInput();
            // Escape acts only while SHOWN and while no fade in or out is running, so holding the
            // key cannot start a second fade.
            if (_state == STATE.SHOWN &&
                    !_fadeEffect.IsFadeInActive && !_fadeEffect.IsFadeOutActive &&
                    Input.GetKey(KeyCode.Escape))
            {
                StopAllCoroutines();
                MasterAudio.StopAllOfSound("Airjet");
                _fadeEffect.OnFadeComplete += OnFadeToMainComplete;
                _fadeEffect.FadeIn();

            }
        }

        /// <summary>
        /// Any touch that begins while interactable closes the map; CloseMapInternal clears the
        /// flag, so several touches in one frame close it once.
        /// </summary>
        private void ProcessTouchInput()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (_isInteractable)
                    {
                        CloseMapInternal();
                    }
                }
            }
        }

        /// <summary>
        /// The fade's completion calls OnFadeToCampaignComplete, which swaps to the campaign screen
        /// and fades back out.
        /// </summary>
        private void CloseMapInternal()
        {
            _fadeEffect.OnFadeComplete += OnFadeToCampaignComplete;
            _fadeEffect.FadeIn();
            _routeCoroutine = null;
            _destinationMarker.SetHintShown(false);
            _isInteractable = false;
            _gui.Close<IntroScreen>();
        }

    }

}
