using System;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Base of the modules: the core's state, definitions, context and command time.</summary>
    public abstract class SharedLogicModule
    {
        protected readonly SharedLogicCore Core;

        protected SharedLogicModule(SharedLogicCore core)
        {
            Core = core;
        }

        protected SportsmanState State
        {
            get { return Core.State; }
        }

        protected Definitions Defs
        {
            get { return Core.Defs; }
        }

        protected SharedLogicContext Context
        {
            get { return Core.Context; }
        }

        /// <summary>The processed command's time, in DateTime ticks.</summary>
        protected long Now
        {
            get { return Core.Timestamp; }
        }

        protected void Handle<T>(Action<T> handler)
        {
            Core.Register(handler);
        }

        /// <summary>Reports a command the rules refuse; the caller then leaves the state as it is.</summary>
        protected void Refuse(string command, string reason)
        {
            Core.Log(command + " refused: " + reason);
        }

        /// <summary>A deterministic random number in [0, 1) drawn from the profile's seed.</summary>
        protected double NextRandom()
        {
            State.RandomSeed = unchecked(State.RandomSeed * 1103515245 + 12345) & 0x7fffffff;
            return State.RandomSeed / (double)0x80000000;
        }
    }
}
