using System.Linq;
using PestelLib.SharedLogic.Defs;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// The client's view of one campaign level: its saved state (Data) with its definition (Def)
    /// looked up by id. A multi-staged level is a cup or one of its stages (the levels of one tier
    /// and ladder step, some with a stage above 0); the cup's last stage is the one no other level
    /// of the same tier and ladder step comes after.
    /// </summary>
    public class CampaignLevelState
    {
        public CampaignLevelState(S.CampaignLevelState data)
        {
            Data = data;
            if (data != null)
            {
                ContainerHolder.Container.Resolve<Definitions>().LevelDefsById.TryGetValue(data.Id, out var def);
                Def = def;
            }
        }

        public S.CampaignLevelState Data { get; set; }

        public CampaignLevelDef Def { get; private set; }

        public string Id
        {
            get { return Data.Id; }
        }

        public S.EventState EventState
        {
            get { return Data.EventState; }
        }

        public bool MultiStaged
        {
            get { return Def.IsMultiStaged(ContainerHolder.Container.Resolve<Definitions>()); }
        }

        public bool IsLastStage
        {
            get
            {
                var defs = ContainerHolder.Container.Resolve<Definitions>();
                return !defs.LevelDefs.Any(x => x.Tier == Def.Tier && x.LadderStep == Def.LadderStep && x.Stage > Def.Stage);
            }
        }
    }
}
