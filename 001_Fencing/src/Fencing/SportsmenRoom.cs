/*
 * Builds a preview room from a prefab high above the scene and parents the player and opponent
 * into its left and right slots. It also adds animation components and applies banner, HUD flag
 * and country textures. When the loading screen opens, it switches to the loading animation. When
 * the loading screen closes, it unparents both sportsmen and can hide the room. On return from
 * battle it rebuilds the scene while keeping poses. Flags are recomputed when either sportsman's
 * customization changes. SafeStart must run before any handler, since it creates the room and the
 * customization fields they use.
 */
using DG.Tweening;
using PestelLib.ClientConfig;
using PestelLib.SharedLogic;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Fencing
{
    public class SportsmenRoom : InitableMonoBehaviour
    {
        [DependencyAttribute("Player")]
        private Player _player;
        [DependencyAttribute("Opponent")]
        private AISportsman _opponent;
        [DependencyAttribute]
        private SharedLogicCore _sharedLogicCore;
        [DependencyAttribute]
        private PestelLib.SharedLogic.Defs.Definitions _definitions;
        
        [DependencyAttribute]
        private GameBBMediator _gameBbMediator;

        [SerializeField]
        private GameObject _previewRoomPrefab;
        [DependencyAttribute]
        private CustomizationDataStorage _customizationDataStorage;

        /// <summary>
        /// Instance of _previewRoomPrefab made by MakeRoom and destroyed in OnDestroy.
        /// </summary>
        private GameObject _previewRoom;

        private Animator _animator;

        private SportsmanCustomizationAI _opponentCustomization;

        private SportsmanCustomization _playerCustomization;

        /// <summary>
        /// When true, the room is deactivated once the loading screen closes; SetupScene
        /// reactivates it.
        /// </summary>
        [SerializeField]
        private bool _hideMeWhileLoading;

        /// <summary>
        /// When false, the opponent is still placed in the right slot, but it is moved to the
        /// "Hidden" layer and gets no flag during setup.
        /// </summary>
        [SerializeField]
        private bool _spawnOpponent = true;

        /// <summary>
        /// True adds SportsmanLoadingScreenAnimations during setup. False adds
        /// SportsmanCustomizationAnimation instead and leaves the loading animations to
        /// ShowLoadingAnim.
        /// </summary>
        [SerializeField]
        private bool _randomIdleAnim = true;

        private GameObject _leftSlot;
        private ObjectPreview _preview;

        public SportsmanCustomizationAI OpponentCustomization
        {
            get { return _opponentCustomization; }
        }

        public GameObject PreviewRoom
        {
            get { return _previewRoom; }
        }

        public SportsmanCustomization PlayerCustomization
        {
            get { return _playerCustomization; }
        }

        

        protected override void SafeStart()
        {
            ContainerHolder.Container.BuildUp(this);
            // The room must exist before SetupScene looks up its slots.
            MakeRoom();

            SetupScene(true);


            _gameBbMediator.OnLoadingScreenOpen += ShowLoadingAnim;
            _gameBbMediator.OnLoadingScreenClose += HidePreviewRoom;
            _gameBbMediator.OnReturnFromBattle += ShowMainMenuAnim;
            // Subscribed only after SetupScene, because the customization fields are assigned
            // inside it.
            _opponentCustomization.OnUpdateCustomization += SetOpponentFlag;
            _playerCustomization.OnUpdateCustomization += SetPlayerFlag;
        }

        private void OnDestroy()
        {
            Destroy(PreviewRoom);
            if (_playerCustomization != null)
            {
                _playerCustomization.OnUpdateCustomization -= SetPlayerFlag;
                // Destroy takes effect at the end of the frame, so unparenting here still detaches
                // the player before the room goes. The player then returns to the "Character"
                // layer.
                _playerCustomization.transform.SetParent(null);
                _playerCustomization.gameObject.ChangeLayersRecursively("Character");
                if (_randomIdleAnim)
                {
                    Destroy(_playerCustomization.GetComponent<SportsmanLoadingScreenAnimations>());
                }
                else
                {
                    Destroy(_playerCustomization.GetComponent<SportsmanCustomizationAnimation>());
                }
            }
            if (_opponentCustomization != null)
            {
                // The opponent gets the same detach and layer reset as the player.
                _opponentCustomization.transform.SetParent(null);
                _opponentCustomization.gameObject.ChangeLayersRecursively("Character");
                if (_randomIdleAnim)
                {
                    Destroy(_opponentCustomization.GetComponent<SportsmanLoadingScreenAnimations>());
                }
                _opponentCustomization.OnUpdateCustomization -= SetOpponentFlag;
            }
            if (_gameBbMediator != null)
            {
                _gameBbMediator.OnLoadingScreenOpen -= ShowLoadingAnim;
                _gameBbMediator.OnLoadingScreenClose -= HidePreviewRoom;
                _gameBbMediator.OnReturnFromBattle -= ShowMainMenuAnim;
            }
        }

        public Animator Animator
        {
            get { return _animator; }
        }

        private void ShowLoadingAnim()
        {
            _opponent.BodyConstructor.SetEnabled(true);
            // Returning to "Character" also undoes the "Hidden" layer set when _spawnOpponent is
            // false.
            _opponentCustomization.gameObject.ChangeLayersRecursively("Character");
            _player.BodyConstructor.SetEnabled(true);
            // A CrossFade of duration 0 switches the room animator to the loading state at once.
            _animator.CrossFade("CustomizationPreviewSceneLoading", 0);

            // In random-idle mode setup already added these components, so they are added here
            // only otherwise.
            if (!_randomIdleAnim)
            {
                _opponentCustomization.gameObject.AddComponent<SportsmanLoadingScreenAnimations>();
                _playerCustomization.gameObject.AddComponent<SportsmanLoadingScreenAnimations>();
            }

            // Clears any rotation left on the player and disables the preview while loading plays.
            _playerCustomization.transform.localRotation = Quaternion.identity;
            _preview.enabled = false;
        }

        private void ShowMainMenuAnim()
        {
            // Removes both animation kinds from each sportsman before SetupScene adds one again.
            Destroy(_playerCustomization.gameObject.GetComponent<SportsmanLoadingScreenAnimations>());
            Destroy(_playerCustomization.gameObject.GetComponent<SportsmanCustomizationAnimation>());

            Destroy(_opponentCustomization.gameObject.GetComponent<SportsmanCustomizationAnimation>());
            Destroy(_opponentCustomization.gameObject.GetComponent<SportsmanLoadingScreenAnimations>());

            // Keeps the current flags and the sportsmen's positions within their slots.
            SetupScene(false, false);

            _animator.CrossFade("CustomizationPreviewScreneCharLeftIdle", 0);
            _preview.enabled = true;
        }

        private void HidePreviewRoom()
        {
            // Both sportsmen leave the room first, so hiding the room does not deactivate them
            // with it.
            if (_player.transform.parent != null)
            {
                _player.transform.SetParent(null);
            }
            if (_opponent.transform.parent != null)
            {
                _opponent.transform.SetParent(null);
            }

            if (_hideMeWhileLoading)
            {
                PreviewRoom.SetActive(false);
            }
        }

        public void SetupScene(bool resetFlags, bool resetSportsmenPoses = true)
		{
		    // Reactivated first because HidePreviewRoom may have hidden it.
		    PreviewRoom.SetActive(true);
			SetupPlayer(resetSportsmenPoses);
		    if (resetFlags)
		    {
                SetPlayerFlag();
		    }
		    
			SetupOpponent(resetSportsmenPoses);
			if (_spawnOpponent)
			{
				// The opponent flag reads OriginalBehaviourPreset, so it is applied only when one
				// is set.
				if (_opponent.OriginalBehaviourPreset != null && resetFlags)
				{
					SetOpponentFlag();
				}
			}
			else
			{
				_opponentCustomization.gameObject.ChangeLayersRecursively("Hidden");
			}
		}

		private void MakeRoom()
		{
		    // Spawned 1000 units up, away from the main scene.
		    _previewRoom = (GameObject)Instantiate(_previewRoomPrefab, Vector3.up*1000, Quaternion.identity);
            _animator = _previewRoom.GetComponent<Animator>();
		}

		private void SetupPlayer(bool resetSportsmenPos = true)
		{
		    // Slots are looked up again on every setup call, and each call adds the player to the
		    // slot's ObjectPreview.
		    _leftSlot = PreviewRoom.FindInChildren("LeftSlot");
		    _playerCustomization = _player.GetComponent<SportsmanCustomization>();
			_playerCustomization.transform.SetParent(_leftSlot.transform);
			if (resetSportsmenPos)
			{
                _playerCustomization.transform.localPosition = Vector3.zero;
                _playerCustomization.transform.localRotation = Quaternion.identity;
			}
			_preview = _leftSlot.GetComponent<ObjectPreview>();
		    _preview.AddModel(_playerCustomization.transform);

		    if (_randomIdleAnim)
		    {
		        _player.gameObject.AddComponent<SportsmanLoadingScreenAnimations>();
		    }
		    else
		    {
		        _player.gameObject.AddComponent<SportsmanCustomizationAnimation>();
		    }
		}

        

        private void SetupOpponent(bool resetSportsmenPos = true)
		{
            var rightSlot = PreviewRoom.FindInChildren("RightSlot");
		    _opponentCustomization = _opponent.GetComponent<SportsmanCustomizationAI>();
			_opponentCustomization.transform.SetParent(rightSlot.transform);
			if (resetSportsmenPos)
			{
			    _opponentCustomization.transform.localPosition = Vector3.zero;
			    _opponentCustomization.transform.localRotation = Quaternion.identity;
			}

		    if (_randomIdleAnim)
		    {
		        _opponentCustomization.gameObject.AddComponent<SportsmanLoadingScreenAnimations>();
		    }
		    else
		    {
		        _opponentCustomization.gameObject.AddComponent<SportsmanCustomizationAnimation>();
		    }
		}


        public void SetAllFlagsTo(string flagId)
        {
            // Passing one id as both banner and country makes the flag, HUD image and country text
            // all load from flagId.
            ApplyBanner(_playerCustomization, flagId, flagId);
            ApplyBanner(_opponentCustomization, flagId, flagId);
        }

        public void SetPlayerFlag()
        {
            // Player values come from shared-logic queries, not from a level.
            var bannerId = _sharedLogicCore.Context.Queries.Banner;
            var countryId = _sharedLogicCore.Context.Queries.Country;
            ApplyBanner(_playerCustomization, bannerId, countryId);
        }


        public void SetOpponentFlag()
        {
            // Preset defaults apply unchanged in Facebook PvP or when no level definition is set.
            var bannerId = _opponent.OriginalBehaviourPreset.BannerId;
            var countryId = _opponent.OriginalBehaviourPreset.CountryId;

            if (_gameBbMediator.CurrentLevel != null && _gameBbMediator.CurrentLevel.Def != null && _gameBbMediator.CurrentGameMode != GameMode.PvpFacebook)
            {
				// Outside Facebook PvP, the country comes from the campaign module for the tier of
				// the level def whose Id matches CurrentLevelId. The banner follows that country.
				PestelLib.SharedLogic.Defs.CampaignLevelDef leveldef = _sharedLogicCore.Defs.LevelDefs.Find(def => def.Id == _gameBbMediator.CurrentLevelId);
                countryId = _sharedLogicCore.Context.CampaignModule.GetCurrentCountry(leveldef.Tier).Id;
                bannerId = countryId;
            }


            // Mode None skips this step, so its banner stays equal to the campaign country.
            // Otherwise an empty OppBanner keeps banner equal to the country, and an OppBanner of
            // "B" sets banner to "B" while the country stays.
            if (_gameBbMediator.CurrentLevel != null && _gameBbMediator.CurrentLevel.Def != null && _gameBbMediator.CurrentGameMode != GameMode.None && _gameBbMediator.CurrentGameMode != GameMode.PvpFacebook)
            {
                var levelBannerId = _gameBbMediator.CurrentLevel.Def.OppBanner;
                if (string.IsNullOrEmpty(levelBannerId))
                {
                    bannerId = countryId;
                }
                else
                {
                    bannerId = _gameBbMediator.CurrentLevel.Def.OppBanner;
                }
            }
            ApplyBanner(_opponentCustomization, bannerId, countryId);
        }


        private void ApplyBanner(SportsmanCustomizationBase customization, string bannerId, string countryId)
        {
            

            // The banner texture comes from the "Flags" cache at 1024x512 RGB565. A new 1024x512
            // texture receives the HUD image.
            var textureFlags = TextureCache.LoadTextureFromCache("Flags", bannerId, 1024, 512, TextureFormat.RGB565);
            var textureHud = new Texture2D(1024, 512);

            // Sides are told apart by comparing GameObjects: the player goes left, anything else
            // goes right.
            if (customization.gameObject == _player.gameObject)
            {
                SetFlags(CustomizationFlagType.Left, textureFlags, textureHud, countryId);
            }
            else
            {
                // The right side appends "1" to the HUD resource name, so country "C" reads
                // "Flags/Flags/C1.gif".
                SetFlags(CustomizationFlagType.Right, textureFlags, textureHud, countryId + "1");
            }

            // The country caption loads at 256x128 from the "CountryText" cache.
            var cTex = TextureCache.LoadTextureFromCache("CountryText", countryId, 256, 128, TextureFormat.RGB565);
            customization.SetCountryText(cTex);
        }


        private void SetFlags(CustomizationFlagType flagType, Texture2D textureFlags, Texture2D textureHud, string countryId)
        {
            // The TextAsset's raw bytes are passed to textureHud.LoadImage. The HUD and world flag
            // textures are then stored for the given side.
            var rnd = Resources.Load<TextAsset>("Flags/Flags/" + countryId + ".gif");
            textureHud.LoadImage(rnd.bytes);
            _customizationDataStorage.SetFlagForHud(flagType, textureHud);
            _customizationDataStorage.SetFlag(flagType, textureFlags);
        }
    }
}
