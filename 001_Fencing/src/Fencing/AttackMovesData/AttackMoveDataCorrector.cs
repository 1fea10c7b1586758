/*
 * Tracks a sportsman's animator against a predicted move recording. Each Update works out the
 * current clip frame and, when it differs from the last matched frame, searches the recorded
 * frames for one with that frame number and the dispatcher's AnimId.
 */
using UnityEngine;
using Fencing;

namespace Fencing.AttackMovesData
{
    public class AttackMoveDataCorrector
    {
		private readonly S.MoveRecordData _predicteData;
		private int _lastCheckedFrame;
		private int _currentRecordIdx;
		private readonly SportsmanConstructor _sportsmanConstructor;

		public AttackMoveDataCorrector(S.MoveRecordData predictedData, SportsmanConstructor sportsmanConstructor)
		{
			_predicteData = predictedData;
			_sportsmanConstructor = sportsmanConstructor;

			// Starting at -1 means the first Update differs from any non-negative frame and always
			// searches.
			_lastCheckedFrame = -1;
			_currentRecordIdx = 0;
		}

		public void Update()
		{
			var frame = GetCurrentAnimNum(_sportsmanConstructor.Animator);
			if (_lastCheckedFrame != frame)
			{
				var move = GetCurrentFrameMoveData(frame);
				if (move == null)
				{
					return;
				}

				// The frame is remembered only after a match, so a frame with no record is
				// searched again on the next Update.
				_lastCheckedFrame = frame;
			}
		}

		private S.MoveFrameData GetCurrentFrameMoveData(int frame)
		{
			AnimEventDispatcher animEventDispatcher = _sportsmanConstructor.AnimEventDispatcher;
			// The search starts at the last matched index and only moves forward, so recorded
			// frames before an earlier match are never revisited.
			for (int i = _currentRecordIdx; i < _predicteData.Frames.Count; i++)
			{
				var moveFrameData = _predicteData.Frames[i];
				if (moveFrameData.FrameNum == frame && moveFrameData.AnimId == animEventDispatcher.AnimId)
				{
					_currentRecordIdx = i;
					return moveFrameData;
				}
			}

			return null;
		}

		/// <summary>
		/// Frame = (int)(length * frameRate) * normalizedTime, truncated. For example, a 2 s clip
		/// at 30 fps has 60 frames, and normalizedTime 0.5 gives frame 30. Layer 0 must be playing
		/// at least one clip for clips[0] to exist.
		/// </summary>
		protected int GetCurrentAnimNum(Animator animator)
		{
			var clips = animator.GetCurrentAnimatorClipInfo(0);
			var curState = animator.GetCurrentAnimatorStateInfo(0);
			
			var animFramerate = clips[0].clip.frameRate;
			var normalizedTime = curState.normalizedTime;
			var animLenght = curState.length;

			var frameCount = (int)(animLenght * animFramerate);
			int animFrame = (int)(frameCount * normalizedTime);

			return animFrame;
		}
	}
}
