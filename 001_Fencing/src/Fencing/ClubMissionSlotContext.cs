/*
 * Bindable state and setup for one club mission slot. ClubMissionSlotModel builds a
 * ClubMissionSlotContext from the slot definition, with its id, lock level and colour. It adds the
 * context to the collection it is given as soon as it is constructed. A mission is attached later
 * through AssignMission, which stores both the mission model and its view model.
 */
using System;
using System.Linq;
using PestelLib.Localization;
using PestelLib.Log;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.Utils;
using PestelLib.ServerShared;
using UiData;
using UnityEngine;

namespace Fencing
{
	public class ClubMissionSlotContext : UiData.Context
	{
		readonly UiData.Property<int> _privateSlotIdProperty = new UiData.Property<int>();
		public UiData.Property<int> SlotIdProperty { get { return _privateSlotIdProperty; } }
		public int SlotId { get { return SlotIdProperty.GetValue(); } set { SlotIdProperty.SetValue(value); } }
	
		readonly UiData.Property<int> _privateLevelLockerProperty = new UiData.Property<int>();
		public UiData.Property<int> LevelLockerProperty { get { return _privateLevelLockerProperty; } }
		public int LevelLocker { get { return LevelLockerProperty.GetValue(); } set { LevelLockerProperty.SetValue(value); } }

		/// <summary>
		/// The mission sits in a VariableContext that starts as null, so UI bound to the nested
		/// mission context follows when it is replaced.
		/// </summary>
		public readonly UiData.VariableContext<ClubMissionContext> MissionEzVariableContext = new UiData.VariableContext<ClubMissionContext>(null);
		public ClubMissionContext Mission
		{
			get { return this.MissionEzVariableContext.Value; }
			set { this.MissionEzVariableContext.Value = value; }
		}
		
		readonly UiData.Property<bool> _privateIsMissionAssignedProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsMissionAssignedProperty { get { return _privateIsMissionAssignedProperty; } }
		public bool IsMissionAssigned { get { return IsMissionAssignedProperty.GetValue(); } set { IsMissionAssignedProperty.SetValue(value); } }
	
		readonly UiData.Property<string> _privateColorProperty = new UiData.Property<string>();
		public UiData.Property<string> ColorProperty { get { return _privateColorProperty; } }
		public string Color { get { return ColorProperty.GetValue(); } set { ColorProperty.SetValue(value); } }
	}

	public class ClubMissionSlotModel
	{
		private ClubMissionSlotContext _viewModel;

		public ClubMissionSlotModel(SharedLogicCore sharedLogic, ClubMissionSlot slot, UiData.Collection<ClubMissionSlotContext> holder)
		{
			_viewModel = new ClubMissionSlotContext();
			_viewModel.SlotId = slot.Id;
			
			// LevelLocker stays 0 when the slot has no locker id. Otherwise it takes the level of
			// the matching locker definition, and First throws if none matches.
			if(!String.IsNullOrEmpty(slot.LockerId))
			{
				_viewModel.LevelLocker =  sharedLogic.Defs.LockerDefs.First(l => l.Id == slot.LockerId).Level;
			}
			
			_viewModel.IsMissionAssigned = false;
			// The colour is looked up again in the definitions by slot id, not read from the slot
			// argument.
			_viewModel.Color = sharedLogic.Defs.ClubMissionSlots.First(x => x.Id == slot.Id).Color;
			// Adding the context here means constructing the model is enough to make the slot
			// appear; nothing in this class removes it again.
			holder.Add(_viewModel);
		}

		public ClubMissionModel Mission { get; private set; }

		/// <summary>
		/// Overwrites any earlier mission. IsMissionAssigned is only ever set true here; nothing in
		/// this class clears it.
		/// </summary>
		public void AssignMission(ClubMissionModel mission)
		{
			_viewModel.IsMissionAssigned = true;
			_viewModel.Mission = mission.ViewModel;
			Mission = mission;
		}
	}
}
