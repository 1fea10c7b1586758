/*
 * Runs the game's rules over one profile by dispatching commands to handlers that modules register
 * with the core by command type. A Command carries one class-typed property per command kind.
 * Process sets the command's Timestamp and serial number, then hands each non-null property to the
 * handler registered for that property's type. SharedLogicContext builds every module over the
 * same core, State and Defs, and serves as the hub through which modules call each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PestelLib.FencingSerialization;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using PestelLib.SharedLogicBase;
using S;

namespace PestelLib.SharedLogic
{
    /// <summary>
    /// The game's rules over one profile: Process applies a command to State through the modules
    /// of Context. Time comes only from the command's Timestamp (DateTime ticks), so the same
    /// commands on the same state give the same result on the client and on the server.
    /// </summary>
    public class SharedLogicCore : ISharedLogic
    {
        /// <summary>
        /// Collected once for the process. It holds every class-typed Command property except
        /// strings, and each entry is treated as a possible command payload.
        /// </summary>
        private static readonly PropertyInfo[] CommandMembers = typeof(Command).GetProperties()
            .Where(p => p.PropertyType.IsClass && p.PropertyType != typeof(string)).ToArray();

        /// <summary>
        /// Keyed by the payload's declared property type. Register uses Add, so a second handler
        /// for the same type throws ArgumentException.
        /// </summary>
        private readonly Dictionary<Type, Action<object>> _handlers = new Dictionary<Type, Action<object>>();

        public SharedLogicCore(SportsmanState state, Definitions defs)
        {
            State = state;
            Defs = defs;
            // A null LevelDefsById is taken to mean the lookup collections are not built yet. They
            // are built on the passed Definitions object itself, so later cores given the same
            // object skip this step.
            if (Defs.LevelDefsById == null)
            {
                Defs.PopulateOptimizedCollections();
            }
            // Built last, so State and Defs are already set when each module receives the core.
            Context = new SharedLogicContext(this);
        }

        public SportsmanState State { get; private set; }

        public Definitions Defs { get; private set; }

        public SharedLogicContext Context { get; private set; }

        /// <summary>Refusals and unhandled commands are reported here.</summary>
        public event Action<string> OnLogMessage = m => { };

        public byte[] SerializedState
        {
            // Each read serializes the current State anew.
            get { return FencingSerializer.Serialize(State); }
        }

        /// <summary>Timestamp of the command being processed, in DateTime ticks.</summary>
        public long Timestamp { get; private set; }

        public void Process(Command command)
        {
            // Both are set before any handler runs, so handlers read this command's time and
            // serial number.
            Timestamp = command.Timestamp;
            State.CommandSerialNumber = command.SerialNumber;
            foreach (var member in CommandMembers)
            {
                var value = member.GetValue(command);
                // A null property means this command doesn't carry that kind, so it is skipped.
                if (value == null)
                {
                    continue;
                }
                Action<object> handler;
                // Looked up by the property's declared type, not the value's runtime type. A
                // payload with no handler is only logged, and the remaining properties are still
                // processed.
                if (_handlers.TryGetValue(member.PropertyType, out handler))
                {
                    handler(value);
                }
                else
                {
                    Log("Unhandled command " + member.Name);
                }
            }
        }

        internal void Register<T>(Action<T> handler)
        {
            // Wraps the typed handler in an untyped one that casts the payload back to T.
            _handlers.Add(typeof(T), x => handler((T)x));
        }

        internal void Log(string message)
        {
            // The event starts with an empty handler, so this needs no null check.
            OnLogMessage(message);
        }
    }

    /// <summary>The modules of the shared logic, each over the core's state.</summary>
    public class SharedLogicContext
    {
        /// <summary>
        /// The core's Context is assigned only after this constructor returns, so no module has a
        /// Context while it is being built. Calls between modules, such as TutorialModule's call to
        /// QuestModule, happen later inside command handlers.
        /// </summary>
        public SharedLogicContext(SharedLogicCore core)
        {
            Queries = new SharedLogicQueries(core);
            RevenueModule = new RevenueModule(core);
            MoneyModule = new MoneyModule(core);
            LockerModule = new LockerModule(core);
            PropertyModule = new PropertyModule(core);
            PerkModule = new PerkModule(core);
            PlayerIdentity = new PlayerIdentity(core);
            TutorialModule = new TutorialModule(core);
            StyleModule = new StyleModule(core);
            CustomizationModule = new CustomizationModule(core);
            WeaponModule = new WeaponModule(core);
            BannerModule = new BannerModule(core);
            // The four energies are the same class and differ only in the EnergyType each one
            // tracks.
            Energy = new Energy(core, EnergyType.EnergyTypeStandard);
            PVPEnergy = new Energy(core, EnergyType.EnergyTypePVP);
            MkEnergy = new Energy(core, EnergyType.EnergyTypeMK);
            AdvertisementEnergy = new Energy(core, EnergyType.EnergyTypeAdvertisement);
            WinStatisticsModule = new WinStatisticsModule(core);
            PlayerStatisticsModule = new PlayerStatisticsModule(core);
            PlayerSkillModule = new PlayerSkillModule(core);
            QuestModule = new QuestModule(core);
            CampaignModule = new CampaignModule(core);
            PvpModule = new PvpModule(core);
            PvpTournament = new PvpTournament(core);
            DailyRewardsModule = new DailyRewardsModule(core);
            ClubModule = new ClubModule(core);
            MkTowerModule = new MkTowerModule(core);
            NotificationModule = new NotificationModule(core);
            EnergyModule = new EnergyModule(core);
            StateVersionModule = new StateVersionModule(core);
        }

        public SharedLogicQueries Queries { get; private set; }
        public RevenueModule RevenueModule { get; private set; }
        public MoneyModule MoneyModule { get; private set; }
        public LockerModule LockerModule { get; private set; }
        public PropertyModule PropertyModule { get; private set; }
        public PerkModule PerkModule { get; private set; }
        public PlayerIdentity PlayerIdentity { get; private set; }
        public TutorialModule TutorialModule { get; private set; }
        public StyleModule StyleModule { get; private set; }
        public CustomizationModule CustomizationModule { get; private set; }
        public WeaponModule WeaponModule { get; private set; }
        public BannerModule BannerModule { get; private set; }
        public Energy Energy { get; private set; }
        public Energy PVPEnergy { get; private set; }
        public Energy MkEnergy { get; private set; }
        public Energy AdvertisementEnergy { get; private set; }
        public WinStatisticsModule WinStatisticsModule { get; private set; }
        public PlayerStatisticsModule PlayerStatisticsModule { get; private set; }
        public PlayerSkillModule PlayerSkillModule { get; private set; }
        public QuestModule QuestModule { get; private set; }
        public CampaignModule CampaignModule { get; private set; }
        public PvpModule PvpModule { get; private set; }
        public PvpTournament PvpTournament { get; private set; }
        public DailyRewardsModule DailyRewardsModule { get; private set; }
        public ClubModule ClubModule { get; private set; }
        public MkTowerModule MkTowerModule { get; private set; }
        public NotificationModule NotificationModule { get; private set; }
        public EnergyModule EnergyModule { get; private set; }
        public StateVersionModule StateVersionModule { get; private set; }
    }
}
