using PestelLib.SharedLogic.Defs;

namespace Fencing
{
    /// <summary>
    /// Makes the view model of a revenue definition.
    /// </summary>
    public class RevenueModel
    {
        public RevenueModel(RevenueDef def)
        {
            ViewModel = new RevenueContext(this)
            {
                Description = def.Description
            };
        }

        public RevenueContext ViewModel { get; private set; }
    }
}
