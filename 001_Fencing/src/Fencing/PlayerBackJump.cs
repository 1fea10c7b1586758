/*
 * Tracks a back jump for one sportsman: Jump cancels the current attack, raises OnBackJump and
 * keeps IsJumpingBack true, which makes PlayerAttack refuse input, until the dispatcher's next
 * AttackComplete ends it.
 */
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class PlayerBackJump : InitableMonoBehaviour
	{
		[Dependency]
		private PlayerAttack _playerAttack;

		[Dependency]
		private SportsmanConstructor _constructor;

		public event System.Action OnBackJump = () => { };
		public event System.Action OnBackJumpComplete = () => { };
		public bool IsJumpingBack
		{
			get;
			private set;
		}

		public void Jump()
		{
			this.IsJumpingBack = true;
			this._playerAttack.CancelAttack();
			this._constructor.AnimEventDispatcher.OnAttackComplete += new System.Action(this.OnJumpComplete);
			this.OnBackJump();
		}

		/// <summary>
		/// Drops any pending completion handler and clears the flag at round start.
		/// </summary>
		public void Clear()
		{
			if (this._constructor != null)
			{
				this._constructor.AnimEventDispatcher.OnAttackComplete -= new System.Action(this.OnJumpComplete);
			}
			this.IsJumpingBack = false;
		}

		private void OnJumpComplete()
		{
			this.IsJumpingBack = false;
			this._constructor.AnimEventDispatcher.OnAttackComplete -= new System.Action(this.OnJumpComplete);
			this.OnBackJumpComplete();
		}
	}
}
