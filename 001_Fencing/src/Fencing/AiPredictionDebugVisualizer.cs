/*
 * Records per-frame snapshots of both fencers' head and chest hit box poses and weapon rays, and
 * replays a chosen snapshot in the scene. Update watches IsVisualise for changes: switching it on
 * clones the AI's and player's hit boxes, and switching it off destroys the clones. While it is
 * on, Update moves the clones to the pose stored in Data[DebugFrameVisualize], and OnDrawGizmos
 * draws the two weapon rays. The opponent and player come from the DI container in Awake, so they
 * are set before any toggle can create clones.
 */
using System;
using System.Collections.Generic;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	[Serializable]
	public class AIPredictionDebugContainer
	{
		public Vector3 PlrHeadPos;
		public Vector3 AIHeadPos;
		public Quaternion PlrHeadRot;
		public Quaternion AIHeadRot;

		public Vector3 PlrChestPos;
		public Vector3 AIChestPos;
		public Quaternion PlrChestRot;
		public Quaternion AIChestRot;

		public Ray PlrWeapon;
		public Ray AIWeapon;

		public bool IsPlrHit;
		public bool IsAIHit;
	}

	public class AIPredictionDebugVisualizer : MonoBehaviour
	{
		public List<AIPredictionDebugContainer> Data = new List<AIPredictionDebugContainer>();

		[Dependency("Opponent")]
		private AISportsman _aiSportsman;
		[Dependency("Player")]
		private Player _player;

		public int DebugFrameVisualize;
		public bool IsVisualise;
		private bool _lastIsVisualize;

		private Transform _aiChestHitBox;
		private Transform _aiHeadHitBox;
		private Transform _plrChestHitBox;
		private Transform _plrHeadHitBox;

		void Awake()
		{
			ContainerHolder.Container.BuildUp<AIPredictionDebugVisualizer>(this);
		}

		void OnDestroy()
		{
			CleanUp();
		}

		public void Update()
		{
			// Acting only on a change of the flag means the clones are created or destroyed once
			// per toggle, not every frame.
			if (_lastIsVisualize != IsVisualise)
			{
				_lastIsVisualize = IsVisualise;

				if (IsVisualise)
				{
					StartVisualization();
				}
				else
				{
					StopVisualization();
				}
			}

			if (IsVisualise)
			{
				// Data must hold at least one entry while visualising; the clamp keeps the index
				// inside 0..Count-1, so with 5 entries an index of 7 becomes 4.
				DebugFrameVisualize = Mathf.Clamp(DebugFrameVisualize, 0, Data.Count - 1);
				var data = Data[DebugFrameVisualize];
				
				_aiChestHitBox.position = data.AIChestPos;
				_aiHeadHitBox.position = data.AIHeadPos;
				_plrChestHitBox.position = data.PlrChestPos;
				_plrHeadHitBox.position = data.PlrHeadPos;

				_aiChestHitBox.rotation = data.AIChestRot;
				_aiHeadHitBox.rotation = data.AIHeadRot;
				_plrChestHitBox.rotation = data.PlrChestRot;
				_plrHeadHitBox.rotation = data.PlrHeadRot;
			}
		}

		void OnDrawGizmos()
		{
			if (IsVisualise)
			{
				DebugFrameVisualize = Mathf.Clamp(DebugFrameVisualize, 0, Data.Count - 1);
				var data = Data[DebugFrameVisualize];

				// The AI ray is green unless IsAIHit is set, in which case it is red.
				Gizmos.color = Color.green;
				if (data.IsAIHit)
				{
					Gizmos.color = Color.red;
				}
				Gizmos.DrawLine(data.AIWeapon.origin, data.AIWeapon.GetPoint(0.9f));

				if (data.IsPlrHit)
				{
					Gizmos.color = Color.red;
				}
				Gizmos.DrawLine(data.PlrWeapon.origin, data.PlrWeapon.GetPoint(1.1f));
			}
		}

		private void StartVisualization()
		{
			_aiChestHitBox = CreateCollisionVisual(_aiSportsman.BodyConstructor.ChestHitBox.gameObject);
			_aiHeadHitBox = CreateCollisionVisual(_aiSportsman.BodyConstructor.HeadHitBox.gameObject);

			_plrChestHitBox = CreateCollisionVisual(_player.BodyConstructor.ChestHitBox.gameObject);
			_plrHeadHitBox = CreateCollisionVisual(_player.BodyConstructor.HeadHitBox.gameObject);
		}

		/// <summary>
		/// Clones a hit box as a visible ghost: puts it on the "Preview" layer, turns off its
		/// MeshCollider so the copy does not collide, and adds a Diffuse renderer so it can be
		/// seen.
		/// </summary>
		private Transform CreateCollisionVisual(GameObject origin)
		{
			var hitBox = GameObject.Instantiate(origin) as GameObject;
			hitBox.layer = LayerMask.NameToLayer("Preview");
			hitBox.GetComponent<MeshCollider>().enabled = false;
			var meshRenderer = hitBox.AddComponent<MeshRenderer>();
			meshRenderer.material = new Material(Shader.Find("Diffuse")); 
			return hitBox.transform;
		}

		private void StopVisualization()
		{
			CleanUp();
		}

		/// <summary>
		/// Each null check lets this run even if visualisation was never started, as happens when
		/// OnDestroy fires first.
		/// </summary>
		private void CleanUp()
		{
			if (_aiChestHitBox != null)
			{
				Destroy(_aiChestHitBox.gameObject);
			}

			if (_aiHeadHitBox != null)
			{
				Destroy(_aiHeadHitBox.gameObject);
			}

			if (_plrChestHitBox != null)
			{
				Destroy(_plrChestHitBox.gameObject);
			}

			if (_plrHeadHitBox != null)
			{
				Destroy(_plrHeadHitBox.gameObject);
			}
		}
	}
}
