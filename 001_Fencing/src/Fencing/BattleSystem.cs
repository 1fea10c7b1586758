/*
 * Only injects its dependencies when it starts. It holds no fields, and its OnDestroy does
 * nothing.
 */
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.UI;
using PestelLib.Utils;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class BattleSystem : MonoBehaviour
	{
		
		#region Initialization

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
		}
		private void OnDestroy()
		{
		}

		#endregion
		
	}
}
