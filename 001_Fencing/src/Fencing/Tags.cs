/*
 * Tag name constants, each with a value spelled the same as its identifier.
 */
using System;

namespace Fencing
{
    /// <summary>
    /// The strings are const, so their values are copied into calling code at compile time, and a
    /// changed value reaches other assemblies only after they are rebuilt.
    /// </summary>
    public static class Tags
    {
        public const string P1 = "P1";
        public const string P2 = "P2";
        public const string HudLabels = "HudLabels";
        /// <summary>
        /// The four camera names are grouped here; MainCamera and UICamera appear further down.
        /// </summary>
        public const string PreviewCamera = "PreviewCamera";
        public const string ReplayCamera = "ReplayCamera";
        public const string IntroCamera = "IntroCamera";
        public const string OutroCamera = "OutroCamera";
        public const string Opponent = "Opponent";
        public const string Player = "Player";
        public const string Arena = "Arena";
        public const string MainCamera = "MainCamera";
        public const string Flags = "Flags";
        public const string CityGrid = "CityGrid";
        public const string UICamera = "UICamera";
        public const string TrainingBBMediator = "TrainingBBMediator";
        public const string EventSystem = "EventSystem";
        public const string ArenaEffectsController = "ArenaEffectsController";
        public const string ArenaStartPosController = "ArenaStartPosController";
        public const string BattleEffectsController = "BattleEffectsController";
        public const string CutsceneController = "CutsceneController";
        public const string FightingCameraSelector = "FightingCameraSelector";
        public const string ArenaTrackPreset = "ArenaTrackPreset";
        public const string Initializer = "Initializer";
        /// <summary>
        /// Last of the 24 constants in the class.
        /// </summary>
        public const string BlurOptimized = "BlurOptimized";


    }
}
