/*
 * Merges several IPlayerInput sources into one. AddInput attaches handlers to a source, and each
 * handler re-raises the same event from this object. Action, forward and backward events are also
 * recorded in an InputHistory with the mediator's frame count and a running order number.
 * Reset-movement events are forwarded but not recorded, and RemoveInput detaches a source.
 */
using System;
using PestelLib.ServerShared;

namespace Fencing
{
	public class CompositeInput : UnityDI.InitableMonoBehaviour, IPlayerInput
	{
		[UnityDI.Dependency]
		private GameBBMediator _gameBbMediator;

		/// <summary>
		/// Each event starts with an empty handler, so raising it with no subscribers does not
		/// throw.
		/// </summary>
		public event Action<S.BattleActionSlot> ActionSelected = (S.BattleActionSlot action) =>{};
		public event Action<bool> OnBackwardPressed = (bool pressed) =>{};
		public event Action<bool> OnForwardPressed = (bool pressed) => {};
		
		private InputHistory _history = new InputHistory();
		/// <summary>
		/// Increases once per recorded event, ordering events that fall in the same frame.
		/// </summary>
		private int _inputEventCount;
		private bool _battle;

		public event Action OnResetMovement = () => {};

		/// <summary>
		/// Adding the same source twice subscribes twice, so each of its events is forwarded and
		/// recorded twice.
		/// </summary>
		public void AddInput(IPlayerInput input)
		{
			input.ActionSelected += InputOnActionSelected;
			input.OnBackwardPressed += InputOnOnBackwardPressed;
			input.OnForwardPressed += InputOnOnForwardPressed;
			input.OnResetMovement += InputOnResetMovement;
		}

		void InputOnOnForwardPressed(bool b)
		{
			OnForwardPressed(b);
			_history.Events.Add(new InputEvent
			{
				EventType = b ? InputEventType.ForwardDown : InputEventType.ForwardUp,
				Frame = _gameBbMediator.FrameCount,
				Order = _inputEventCount++
			});
		}

		void InputOnOnBackwardPressed(bool b)
		{
			OnBackwardPressed(b);
			_history.Events.Add(new InputEvent
			{
				EventType = b ? InputEventType.BackwardDown : InputEventType.BackwardUp,
				Frame = _gameBbMediator.FrameCount,
				Order = _inputEventCount++
			});
		}

		void InputOnActionSelected(S.BattleActionSlot slot)
		{
			ActionSelected(slot);
			_history.Events.Add(new InputEvent
			{
				EventType = InputEventType.Action,
				Slot = slot,
				Frame = _gameBbMediator.FrameCount,
				Order = _inputEventCount++
			});
		}

		private void InputOnResetMovement()
		{
			OnResetMovement();
		}

		public void RemoveInput(IPlayerInput input)
		{
			input.ActionSelected -= InputOnActionSelected;
			input.OnBackwardPressed -= InputOnOnBackwardPressed;
			input.OnForwardPressed -= InputOnOnForwardPressed;
			input.OnResetMovement -= InputOnResetMovement;
		}
	}
}
