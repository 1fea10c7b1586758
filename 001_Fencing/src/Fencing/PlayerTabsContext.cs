/*
 * Empty view-model that carries only a Model back-reference for its owner.
 */
using UiData;

namespace Fencing
{
    public class PlayerTabsContext : Context, IModelReference
    {
        public object Model { get; set; }
    }
}
