/*
 * Starts the game afresh over a temporary data folder and resolves services from the container
 * that start-up fills, stepping the engine with EngineHost.Step between actions so queued work
 * runs. The billing facts hook OnPurchaseFail and OnPurchaseComplete on the resolved billing and
 * compare the real-money balance before and after. The analytics facts capture what
 * StartupTests.Written records while commands run and look for the tracker lines. Start must come
 * before any resolve, since it rebuilds the container, and Dispose resets the engine and deletes
 * the folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Billing;
using Fencing;
using PestelLib.ClientConfig;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The bank purchase and the analytics after a start as the example host drives it: the container the game's
    /// TaskInitDependencyInjection builds, the billing MRGS gives (IOSBilling over the store stand-in), the trackers.
    /// </summary>
    [Collection("Engine")]
    public class BillingAnalyticsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so saved state from one fact does not leak into
        /// another.
        /// </summary>
        private readonly string _data = Path.Combine(Path.GetTempPath(), "billing-test-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Resets the engine's shared state first, so the next fact in the Engine collection
            // starts from nothing.
            EngineHost.Reset();
            if (Directory.Exists(_data))
            {
                Directory.Delete(_data, true);
            }
        }

        [Fact]
        public void ABuyIsRefusedByTheStoreAndOnlyACompletedPurchaseGivesThePackAndRegistersThePayment()
        {
            Start();
            // IBilling, as registered, is the MRGS singleton's billing (the interface is internal to the client).
            IOSBilling billing = ContainerHolder.Container.Resolve<MRGS>().Billing;
            // One engine step lets work queued by the start run before the balance is read.
            EngineHost.Step();
            var money = ContainerHolder.Container.Resolve<SharedLogicCore>().Context.MoneyModule;
            // This is the balance before any purchase, and every later assert compares against it.
            int real = money.Real;
            var failed = new List<string>();
            var completed = new List<string>();
            // These are assignments rather than additions, so they replace any handler already
            // there and the lists see each callback from here on.
            billing.OnPurchaseFail = failed.Add;
            billing.OnPurchaseComplete = completed.Add;
            const string pack = "ru.mail.ios.fencing.test_real_3";

            billing.Buy(pack);
            // The buy is answered on the step. The store refuses it, so only the fail callback
            // fires with the pack id and the balance stays unchanged.
            EngineHost.Step();

            Assert.Equal(new[] { pack }, failed);
            Assert.Empty(completed);
            Assert.Equal(real, money.Real);

            // Completing the same pack from the store side is what grants it. The processing
            // result must be Complete, the complete callback gets the id, and the balance rises by
            // 30; for example, 100 before gives 130 after.
            Assert.Equal(PurchaseProcessingResult.Complete, StandInStore.CompletePurchaseForTest(pack));

            Assert.Equal(new[] { pack }, completed);
            Assert.Equal(real + 30, money.Real);
        }

        [Fact]
        public void TheBankListsTheStoresPacksAndABuyFromItIsRefusedUnpaid()
        {
            Start();
            IOSBilling billing = ContainerHolder.Container.Resolve<MRGS>().Billing;
            EngineHost.Step();
            var money = ContainerHolder.Container.Resolve<SharedLogicCore>().Context.MoneyModule;
            int real = money.Real;
            var failed = new List<string>();
            billing.OnPurchaseFail = failed.Add;
            // The bank as its prefab holds it, with its context root (start-up preloaded a blank one).
            var gui = ContainerHolder.Container.Resolve<Gui>();
            // Closing the preloaded bank makes Show below open a new one from the prefab.
            gui.Close<BankScreen>();
            // The component is added to the loaded prefab asset itself, so a bank shown afterwards
            // carries the context root.
            Resources.Load<GameObject>("BankScreen").AddComponent<UIRootContext>();
            BankScreen.Show();
            var bank = gui.Get<BankScreen>();
            // The product list comes from the bank's context, and the next assert checks that its
            // ids follow the definitions' BankCards in order.
            var packs = ((BankContext)bank.GetComponent<UIRootContext>().Context).Products;

            Assert.Equal(ContainerHolder.Container.Resolve<Definitions>().BankCards.Select(x => x.Id), packs.Items.Select(x => x.Id));
            // Selecting index 0 and calling Buy goes through the screen's own buy path. After a
            // step, the fail list holds that item's id and the money is unchanged.
            packs.SelectItem(0);
            bank.Buy();
            EngineHost.Step();

            Assert.Equal(new[] { packs.GetItem(0).Id }, failed);
            Assert.Equal(real, money.Real);
        }

        [Fact]
        public void ATutorialFlagSetByACommandReachesMyTrackerAndFlurry()
        {
            Start();
            // Written captures the text logged while the action runs, so both tracker lines must
            // come from this one command.
            var written = StartupTests.Written(() =>
                ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(new CommandTutorInfoPassed { Flag = TutorialFlags.MainMenuTutor }));

            Assert.Contains("[MyTracker] TutorialFlagSet flag=MainMenuTutor", written);
            Assert.Contains("[Flurry] TutorialFlagSet flag=MainMenuTutor", written);
        }

        [Fact]
        public void AThirdWinUpgradesTheStyleAndItsQuestReachesFlurryAsTheUnlockedStyleGroup()
        {
            Start();
            // Start, register a Man character, then start again, so the container holds the
            // registered player when the wins are processed.
            StartupTests.Register(PlayerChar.Man);
            Start();
            var commands = ContainerHolder.Container.Resolve<CommandProcessor>();
            var written = StartupTests.Written(() =>
            {
                // Three wins lift the style to classic_2. The quest this completes is logged as
                // the style group, classic, without the level suffix.
                for (var i = 0; i < 3; i++)
                {
                    commands.ExecuteCommand(new CommandPvpProcessResults { Result = EloRatingGameResult.GameResultWin, CurrentLevel = "test1" });
                }
            });

            Assert.Equal("classic_2", ContainerHolder.Container.Resolve<SharedLogicCore>().Context.StyleModule.CurrentStyle);
            Assert.Contains("[Flurry] UnlockStyle_classic", written);
        }

        /// <summary>A start as in a new process, with the billing's statics emptied too.</summary>
        private void Start()
        {
            // The data folder belongs to this instance, so saved state carries over between Start
            // calls only within one fact.
            StartupTests.StartFresh(_data, typeof(IOSBilling));
        }
    }
}
