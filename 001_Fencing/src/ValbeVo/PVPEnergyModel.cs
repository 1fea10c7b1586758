/*
 * Points the shared energy panel model at the PvP energy pool, and gives it its enum type and its
 * description key.
 */
using PestelLib.SharedLogic.Modules;
using ValbeVo;

namespace ValbeVo
{
	public class PVPEnergyModel : EnergyModel
	{
		protected override Energy _model
		{
			get { return _logic.Context.PVPEnergy; }
		}

		public override S.EnergyType EnergyType
		{
			get { return S.EnergyType.EnergyTypePVP; }
		}

		protected override string Description
		{
			get { return "stats_pvp_energy_desc"; }
		}
	}
}
