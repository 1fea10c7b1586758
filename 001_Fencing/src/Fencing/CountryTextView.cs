/*
 * At Start, after dependency injection, puts the player's or the opponent's country text texture
 * on the RawImage, chosen by the serialized _type; any value other than Player selects the
 * opponent.
 */
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
	[RequireComponent(typeof(RawImage))]
	public class CountryTextView : MonoBehaviour
	{
		[Dependency("Player")]
		private SportsmanCustomizationBase _playerCustomization;

		[Dependency("Opponent")]
		private SportsmanCustomizationAI _opponentCustomization;

		[Dependency]
		private RawImage _rawImage;

		[SerializeField]
		private CustomizationFlagType _type;


		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			_rawImage.texture = _type == CustomizationFlagType.Player
				? _playerCustomization.CountryTextTexture
				: _opponentCustomization.CountryTextTexture;
		}
	}
}
