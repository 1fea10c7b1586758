/*
 * Points the shared energy panel model at the MK energy pool, and gives it its enum type and its
 * description localisation key.
 */
using PestelLib.SharedLogic.Modules;
using ValbeVo;

namespace Fencing
{
	public class MkEnergyModel : EnergyModel
	{
		protected override Energy _model
		{
			get { return _logic.Context.MkEnergy; }
		}

		public override S.EnergyType EnergyType
		{
			get { return S.EnergyType.EnergyTypeMK; }
		}

		protected override string Description
		{
			get { return "stats_mk_energy_desc"; }
		}
	}
}
