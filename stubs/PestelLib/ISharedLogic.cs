// Replacement of the maker's PestelLib framework (PestelLib.SharedLogicBase): the interface through
// which the framework's CommandProcessor hands commands to the game's shared logic (SharedLogicCore).
using S;

namespace PestelLib.SharedLogicBase
{
    public interface ISharedLogic
    {
        /// <summary>The profile the logic works on.</summary>
        SportsmanState State { get; }

        /// <summary>Applies one command, its SerialNumber and Timestamp already stamped, to State.</summary>
        void Process(Command command);
    }
}
