/*
 * Points the shared energy panel model at the advertisement energy pool, and gives it its enum
 * type and its description key.
 */
using PestelLib.SharedLogic.Modules;
using ValbeVo;

namespace Fencing
{
	public class AdvertisementEnergyModel : EnergyModel
	{
		protected override Energy _model
		{
			get { return _logic.Context.AdvertisementEnergy; }
		}

		public override S.EnergyType EnergyType
		{
			get { return S.EnergyType.EnergyTypeAdvertisement; }
		}

		protected override string Description
		{
			get { return "stats_advertisement_energy_desc"; }
		}
	}
}
