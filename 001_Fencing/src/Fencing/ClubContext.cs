/*
 * Bindable state for the club screen. It holds the mission slots, the friends list and a logged-in
 * flag. The model object passed to the constructor is kept as Model, and it can only be set there.
 */
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class ClubContext : UiData.Context, UiData.IModelReference
	{
		public object Model { get; private set; }
		/// <summary>
		/// ClubMissionSlotModel fills this: each slot model adds its own context here when it is
		/// constructed.
		/// </summary>
		readonly UiData.Collection<ClubMissionSlotContext> _privateSlots = new UiData.Collection<ClubMissionSlotContext>();
		public UiData.Collection<ClubMissionSlotContext> Slots { get { return _privateSlots; } }
		readonly UiData.Collection<FriendContext> _privateFriends = new UiData.Collection<FriendContext>();
		public UiData.Collection<FriendContext> Friends { get { return _privateFriends; } }
		readonly UiData.Property<bool> _privateLoggedInProperty = new UiData.Property<bool>();
		public UiData.Property<bool> LoggedInProperty { get { return _privateLoggedInProperty; } }
		public bool LoggedIn { get { return LoggedInProperty.GetValue(); } set { LoggedInProperty.SetValue(value); } }

		public ClubContext(object model)
		{
			Model = model;
		}
	}
}
