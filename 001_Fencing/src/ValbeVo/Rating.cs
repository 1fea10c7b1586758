/*
 * On start, builds a rating view model from the PvP tournament state: the rating, the games
 * played, and a division icon computed from the rating. A coroutine then refreshes only the rating
 * once a second, so games played and the icon keep their start values.
 */
using Fencing;
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using S;
using UnityDI;
using UnityEngine;

namespace ValbeVo
{
	public class Rating : MonoBehaviour
	{
		#region Private Fields

		[Dependency, UsedImplicitly]
		private SharedLogicCore _sharedLogic;

		#endregion

		#region Private methods

		public RatingContext ViewModel { get; private set; }

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);

			EloPlayer rating = _sharedLogic.Context.PvpTournament.TournamentRating;
			ViewModel = new RatingContext();
			ViewModel.Rating = rating.Rating;
			ViewModel.PlayedGames = rating.PlayedGames;
			ViewModel.DivisionIcon = PvpTournamentUtils.GetDivisionIcon(ViewModel.Rating,
				_sharedLogic.Context.PvpTournament);
			StartCoroutine(UpdateRating());
		}

		private System.Collections.IEnumerator UpdateRating()
		{
			while (true)
			{
				var rating = _sharedLogic.Context.PvpTournament.TournamentRating;
				ViewModel.Rating = rating.Rating;
				yield return new WaitForSeconds(1.0f);
			}
		}

		#endregion
	}
}
