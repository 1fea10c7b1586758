// The host's part of the start, which the engine plays in the game: the scene's root objects that start-up looks
// up, the data folder, and the frame loop until the Initializer has completed; then what start-up reached.
// Usage: dotnet run --project example [data folder]  (default: $FENCING_DATA, else <temp>/fencing-example)
using System;
using System.IO;
using Fencing;
using PestelLib.SharedLogic;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Host
{
    public const int FrameLimit = 3000;

    public static int Main(string[] args)
    {
        EngineHost.PersistentDataPath = args.Length > 0 ? args[0]
            : Environment.GetEnvironmentVariable("FENCING_DATA") ?? Path.Combine(Path.GetTempPath(), "fencing-example");
        Console.WriteLine("Data folder: " + EngineHost.PersistentDataPath);

        var initializer = MakeScene();
        int frames = Run(initializer);
        if (!initializer.InitCompleted)
        {
            Console.WriteLine("Start-up did not complete within " + frames + " frames.");
            return 1;
        }

        Console.WriteLine("Start-up completed after " + frames + " frames.");
        var gui = ContainerHolder.Container.Resolve<Gui>();
        foreach (Transform screen in gui.Canvas.transform)
        {
            if (screen.gameObject.activeSelf)
            {
                Console.WriteLine("Screen shown: " + screen.name);
            }
        }
        var sharedLogic = ContainerHolder.Container.Resolve<SharedLogicCore>();
        Console.WriteLine("Player: name '" + sharedLogic.Context.PlayerIdentity.PlayerName + "', country '"
            + sharedLogic.Context.Queries.Country + "', commands run: " + sharedLogic.State.CommandSerialNumber
            + ", privacy policy accepted: " + sharedLogic.Context.TutorialModule.IsStepPassed(S.TutorialFlags.LisenceInfo));
        var mediator = ContainerHolder.Container.Resolve<GameBBMediator>();
        Console.WriteLine("Mediator: state " + mediator.GetComponent<GameBBMediatorFSMHolder>().Fsm.state + ", level '"
            + mediator.CurrentLevelId + "', mode " + mediator.CurrentGameMode + ", player " + Name(mediator.Player)
            + " (" + (mediator.Player != null ? mediator.Player.GetGender().ToString() : "-") + "), opponent " + Name(mediator.Opponent));
        Console.WriteLine("Saved profile: " + (File.Exists(TaskInitPlayerState.SavePath) ? TaskInitPlayerState.SavePath : "none"));
        return 0;
    }

    private static string Name(Component component)
    {
        return component != null ? "'" + component.name + "'" : "none";
    }

    /// <summary>
    /// The scene's root objects: the Initializer, made first so that its Start (which builds the container) runs
    /// before those of the others, and what the container finds by tag and start-up by name.
    /// </summary>
    public static Initializer MakeScene()
    {
        var initializer = Make<Initializer>("Initializer", Tags.Initializer);
        Make<EventSystem>("EventSystem", Tags.EventSystem);
        Make<ArenaEffectsController>("ArenaEffectsController", Tags.ArenaEffectsController);
        Make<ArenaStartPosController>("ArenaStartPosController", Tags.ArenaStartPosController);
        Make<BattleEffectsController>("BattleEffectsController", Tags.BattleEffectsController);
        Make<CutsceneController>("CutsceneController", Tags.CutsceneController);
        Make<FightingCameraSelector>("FightingCameraSelector", Tags.FightingCameraSelector);
        Make<ArenaTrackPreset>("ArenaTrackPreset", Tags.ArenaTrackPreset);
        Make<BlurOptimized>("BlurOptimized", Tags.BlurOptimized);
        Make<CustomizationFlags>("Flags", Tags.Flags);
        Make<Transform>("HudLabels", Tags.HudLabels);
        Make<IntroCamera>("IntroCamera", Tags.IntroCamera);
        Make<Camera>("Main Camera", Tags.MainCamera).gameObject.AddComponent<DynamicCamera>();
        Make<TrainingBBMediator>("TrainingBBMediator", Tags.TrainingBBMediator);
        return initializer;
    }

    private static T Make<T>(string name, string tag) where T : Component
    {
        var go = new GameObject(name);
        go.tag = tag;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Runs frames until start-up has completed or the frame limit is reached; returns the frames run. The player
    /// answers the privacy-policy dialog when it is up.
    /// </summary>
    public static int Run(Initializer initializer)
    {
        int frame = 0;
        GameObject dailyRewards = null;
        while (frame < FrameLimit && !initializer.InitCompleted)
        {
            EngineHost.Step();
            frame++;
            AcceptPrivacyPolicy();
            // The daily-reward tracker builds itself up in its Start, once, from what the container holds then: its
            // root object comes once start-up has made the players (after the profile), which the mediator and the
            // services it resolves find by tag.
            if (dailyRewards == null && GameObject.FindWithTag(Tags.Player) != null)
            {
                dailyRewards = new GameObject("DailyRewardsTracker");
                dailyRewards.AddComponent<DailyRewardsTracker>();
            }
        }
        return frame;
    }

    /// <summary>
    /// While the privacy policy is not accepted, the dialog on top is the policy's, and the player presses its
    /// "accept" button, button B as TaskPrivatePolicyDialog sets it up.
    /// </summary>
    private static void AcceptPrivacyPolicy()
    {
        var box = ContainerHolder.Container?.Resolve<Gui>().TopDialog as MessageBoxScreen;
        var sharedLogic = ContainerHolder.Container?.Resolve<SharedLogicCore>();
        if (box != null && sharedLogic != null && !sharedLogic.Context.TutorialModule.IsStepPassed(S.TutorialFlags.LisenceInfo))
        {
            box.OnPressB();
        }
    }
}
