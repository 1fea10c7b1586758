/*
 * Converts one recorded move frame into world space by placing each recorded point relative to the
 * move's start position and rotation.
 */
using Utils;
using UnityEngine;
using S;
using UnityDI;
using DG.Tweening;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using Fencing;

namespace Fencing.AttackMovesData
{
    public struct AttackMoveDataConverted
    {
        public readonly Vector3 WeaponRootPos;
        public readonly Vector3 WeaponTipPos;
		public readonly Vector3 AttackerPos;
        public readonly Vector3 HeadHitBoxPos;
        public readonly Vector3 ChestHitBoxPos;

		/// <summary>
		/// Each of the five points is converted with ToUnityV3 and then passed through
		/// TransformPoint with initPos, initRot and unit scale, so all points share one frame of
		/// reference.
		/// </summary>
		public AttackMoveDataConverted(Vector3 initPos, Quaternion initRot, S.MoveFrameData data)
        {
			AttackerPos = data.AttackerPos.ToUnityV3();
			WeaponRootPos = data.WeaponRootPos.ToUnityV3();
			WeaponTipPos = data.WeaponTipPos.ToUnityV3();
			HeadHitBoxPos = data.HeadCollisionPos.ToUnityV3();
			ChestHitBoxPos = data.ChestCollisionPos.ToUnityV3();
			
			// AttackerPos is scaled by (1,1,1), the same as the other points.
			AttackerPos = VectorUtils.TransformPoint(initPos, initRot, Vector3.one, AttackerPos);		
			WeaponRootPos = VectorUtils.TransformPoint(initPos, initRot, Vector3.one, WeaponRootPos);
			WeaponTipPos = VectorUtils.TransformPoint(initPos, initRot, Vector3.one, WeaponTipPos);
			HeadHitBoxPos = VectorUtils.TransformPoint(initPos, initRot, Vector3.one, HeadHitBoxPos);
			ChestHitBoxPos = VectorUtils.TransformPoint(initPos, initRot, Vector3.one, ChestHitBoxPos);
        }
    }
}
