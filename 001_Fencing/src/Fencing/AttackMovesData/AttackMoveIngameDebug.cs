/*
 * Collects weapon rays for debugging. StoreRay appends a from/to segment with its hit flag, Rays
 * hands them out in insertion order, and Dispose destroys any GameObjects held in the ghost list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fencing;
using UnityEngine;
using PestelLib.SharedLogic;

namespace Fencing.AttackMovesData
{
	public class AttackMoveIngameDebug: IDisposable
	{
		List<GameObject> _colliderGhosts;
        private readonly List<AttackMoveRay> _rayList;

        public AttackMoveIngameDebug()
        {
            _rayList = new List<AttackMoveRay>();
            _colliderGhosts = new List<GameObject>();
		}

        /// <summary>
        /// ToArray returns a new copy on each read, so callers cannot change the stored list, and
        /// rays added later do not appear in an array taken earlier.
        /// </summary>
        public AttackMoveRay[] Rays { get { return _rayList.ToArray(); } }

        public void StoreColliders(MeshCollider[] colliders)
        {
           
        }

        public void StoreRay(Vector3 from, Vector3 to, bool isHitted)
        {
            _rayList.Add(new AttackMoveRay(from, to, isHitted));
        }

		public void Dispose()
		{
			foreach (var ghost in _colliderGhosts)
			{
				GameObject.Destroy(ghost);
			}
		}
	}

    /// <summary>
    /// An immutable record of one ray segment and whether it hit the target.
    /// </summary>
    public class AttackMoveRay
    {
        public readonly Vector3 FromPoint;
        public readonly Vector3 ToPoint;
        public readonly bool IsHittedTarget;

        public AttackMoveRay(Vector3 from, Vector3 to, bool isHitted)
        {
            FromPoint = from;
            ToPoint = to;
            IsHittedTarget = isHitted;
        }
    }
}
