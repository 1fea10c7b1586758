using PestelLib.SharedLogic.Defs;

namespace Fencing
{
    /// <summary>
    /// Makes the view model of a revenue definition: what the reward gives.
    /// </summary>
    public class RevenueModel
    {
        public RevenueModel(RevenueDef def)
        {
            ViewModel = new RevenueContext(this)
            {
                Description = def.Description,
                Icon = def.Icon,
                Ingame = def.Ingame,
                Real = def.Real,
                Exp = def.Exp,
                PRating = def.PRating
            };
        }

        public RevenueContext ViewModel { get; private set; }
    }
}
