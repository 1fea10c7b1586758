/*
 * Wraps one friend for the club UI and keeps its FriendContext in step with the club module. The
 * constructor injects dependencies first and then builds the view model with a mission colour.
 * SwitchMarked toggles the mark only for a friend who has a sportsman state and is not occupied.
 * UpdateOccupiedState refreshes the occupied flag and the colour from the club module.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using PestelLib.ClientConfig;
using PestelLib.Log;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class FriendModel
    {
        [Dependency]
        private SharedLogicCore _sharedLogicCore;
        
        private FriendContext _viewModel;
        
        public FriendModel(string uid, string name, SportsmanState state = null)
        {
            // Must come first: the view model initializer below calls GetColor, which reads
            // _sharedLogicCore.
            ContainerHolder.Container.BuildUp(this);
            
            Uid = uid;
            Name = name;

            _viewModel = new FriendContext(this)
            {
                Name = name,
                Id = uid,
                MissionColor = GetColor()
            };
            
            SportsmanState = state;

        }
        
        public string Uid { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// Has no field of its own; the value lives in the view model, so UI bindings and code see
        /// the same flag.
        /// </summary>
        public bool Occupied
        {
            get
            {
                return _viewModel.Occupied;
            }
            set
            {
                _viewModel.Occupied = value;
            }
        }

        public FriendContext ViewModel => _viewModel;
        
        [BindableMethod]
        public void SwitchMarked()
        {
            if (SportsmanState == null)
            {
                return;
            }
            
            // An occupied friend can be neither marked nor unmarked here.
            if (!Occupied)
            {
                ViewModel.Marked = !ViewModel.Marked;
            }
        }
        
        public bool Marked
        {   
            get
            {
                return ViewModel.Marked;
            }
        }

        public SportsmanState SportsmanState { get; set; }

        /// <summary>
        /// An occupied friend is unmarked and recoloured to its mission slot. A friend who becomes
        /// free loses the mission's colour.
        /// </summary>
        public void UpdateOccupiedState()
        {
            Occupied = _sharedLogicCore.Context.ClubModule.IsFriendOccupied(Uid);

            if (Occupied)
            {
                ViewModel.Marked = false;
            }
            ViewModel.MissionColor = GetColor();
        }

        private string GetColor()
        {
            string assignedMissionId = _sharedLogicCore.Context.ClubModule.GetFriendMissionId(Uid);

            // A friend with a null or empty mission id gets the fixed default colour string.
            if (String.IsNullOrEmpty(assignedMissionId))
            {
                return "ffffff00";
            }

            // The mission id must exist in ClubMission and its SlotId in ClubMissionSlots, or
            // First throws InvalidOperationException.
            var missionDef = _sharedLogicCore.Defs.ClubMission.First(x => x.Id == assignedMissionId);
            var missionSlotDef = _sharedLogicCore.Defs.ClubMissionSlots.First(x => x.Id == missionDef.SlotId);
            return missionSlotDef.Color;
        }
    }
}
