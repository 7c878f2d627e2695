/*
 * Drives the main menu's store buttons from start to finish. Each test passes the first scene and
 * the profile screen, then taps a buy or restore button. It then checks the billing calls in
 * GoogleIAB.Calls, the texts posted through NotificationCentre, the Store events in FuseAPI.Events
 * and the PlayerPreferance flags. OpenMainMenu must run first in every test: it creates the
 * StoreMessages recorder and clears the call log, so assertions see only what a tap caused. A
 * purchase is marked as paid or owned before its tap with TestRecordPurchase or TestRecordOwned; a
 * tap with nothing recorded fails or finds nothing.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The store's buttons in the main menu answered by GoogleInApps, kept from the first scene, with the billing stand-in.</summary>
    public class PurchaseTests : GameTest
    {
        /// <summary>
        /// Product ids as the store code sends them in billing calls and uses them as keys of the
        /// Store event data.
        /// </summary>
        const string NoAds = "com.cmtescape.noadsnew", Anna = "com.cmtescape.annakornanew", Bruke = "com.cmtescape.brukecavenew",
            Lily = "com.cmtescape.lilyhooknew", Combo = "com.cmtescape.combopacknew", Coins10000 = "com.cmtescape.coinpack2";
        /// <summary>
        /// The exact inventory query a buy or restore tap sends first. Tests compare whole call
        /// strings, so these ids and their order must match the game's list, including two coin
        /// packs that have no constant here.
        /// </summary>
        const string Query = "queryInventory " + NoAds + "," + Anna + "," + Bruke + "," + Lily + "," + Combo
            + ",com.cmtescape.coinpack1," + Coins10000 + ",com.cmtescape.coinpack3";

        /// <summary>Records the store's messages, as the main menu's message box would show them.</summary>
        public class StoreMessages : MonoBehaviour
        {
            /// <summary>
            /// Success holds InAppPurchaseSuccess texts; Other holds every InAppOtherMessage text,
            /// failures and restore results alike. Tests compare whole lists, so the order of
            /// arrival matters.
            /// </summary>
            public List<string> Success = new List<string>(), Other = new List<string>();

            void Awake()
            {
                // Registration happens in Awake, which AddComponent in OpenMainMenu runs at once,
                // so texts from the first tap onwards are recorded.
                NotificationCentre.AddObserver(this, "InAppPurchaseSuccess");
                NotificationCentre.AddObserver(this, "InAppOtherMessage");
            }

            /// <summary>
            /// The payload is cast to string, so a non-string message would throw here.
            /// </summary>
            void InAppPurchaseSuccess(object message) { Success.Add((string)message); }

            void InAppOtherMessage(object message) { Other.Add((string)message); }
        }

        /// <summary>
        /// Replaced by each OpenMainMenu call, so no test sees another's messages.
        /// </summary>
        StoreMessages messages;

        // The program's way in: the first scene, the profile screen's "Register Later", the main menu.
        void OpenMainMenu()
        {
            Application.LoadLevel(Scenes.First);
            // Waits until the profile screen's button exists before tapping it.
            Assert.True(RunUntil(() => GameObject.Find("11_RegisterLetter") != null));
            Tap("11_RegisterLetter");
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"));
            // Two frames let the menu finish starting before the recorder is made.
            Host.Step(2);
            messages = new GameObject("Messages").AddComponent<StoreMessages>();
            // Drops any calls made while the menu loaded, so GoogleIAB.Calls starts empty for the
            // test's taps.
            GoogleIAB.Calls.Clear();
        }

        static List<FuseAPI.Event> StoreEvents()
        {
            // Kept in posting order, so index n is the Store event of the n-th store action in a
            // test.
            return FuseAPI.Events.FindAll(e => e.Name == "Store");
        }

        [Fact]
        public void BuyTapQueriesTheConfigsProductsThenBuysAndAnUnpaidPurchaseFails()
        {
            OpenMainMenu();
            System.IO.TextWriter console = System.Console.Out;
            System.IO.StringWriter printed = new System.IO.StringWriter();
            System.Console.SetOut(printed);
            // The console is redirected for the tap only; finally puts it back even if Tap throws.
            try { Tap("BuyNoAds"); } finally { System.Console.SetOut(console); }

            // With no purchase recorded, the buy still queries and calls purchase, and then fails.
            Assert.Equal(new[] { Query, "purchaseProduct " + NoAds }, GoogleIAB.Calls);
            Assert.Contains("[store] Sorry! Purchase has been failed! Try Again...", printed.ToString()); // the start's message box
            Assert.Equal(new[] { "Sorry!\n\nPurchase has been failed!\nTry Again..." }, messages.Other);
            // The first Store event marks this product as failed under its id.
            Assert.Equal("Failed", StoreEvents()[0].Data[NoAds]);
            Assert.True(PGS.PlayerProgress.IsShowAds);
        }

        [Fact]
        public void OnlyATouchBegunAndEndedOnAButtonActs()
        {
            OpenMainMenu();
            // The touch begins on RestorePurchase and ends on BuyNoAds; neither button acts, so no
            // billing call is made.
            Host.Swipe(Host.ScreenPointOf(GameObject.Find("RestorePurchase")), Host.ScreenPointOf(GameObject.Find("BuyNoAds")));
            Host.Step(7);
            Assert.Empty(GoogleIAB.Calls);
            Tap("BuyNoAds");
            Assert.Equal(new[] { Query, "purchaseProduct " + NoAds }, GoogleIAB.Calls);
        }

        [Fact]
        public void PaidPacksUnlockAndSaveAndOwningEveryPackSetsTheCombo()
        {
            OpenMainMenu();
            foreach (string id in new[] { Anna, Bruke, Lily, NoAds })
            {
                // All four are recorded as paid before any tap, so each of the four taps below
                // succeeds.
                GoogleIAB.TestRecordPurchase(id);
            }
            Tap("BuyAnnaPack");
            Tap("BuyBrukePack");
            Tap("BuyLilyPack");
            Assert.True(PGS.PlayerProgress.AnnaPurchased && PGS.PlayerProgress.AnnaUnlocked && PGS.PlayerProgress.BrukeUnlocked && PGS.PlayerProgress.LilyUnlocked);
            // Three character packs alone don't set the combo; the no-ads pack is the fourth.
            Assert.False(PGS.PlayerProgress.PurchasedCombo);
            Tap("BuyNoAds");

            Assert.False(PGS.PlayerProgress.IsShowAds);
            Assert.True(PGS.PlayerProgress.PurchasedCombo);
            // One success text per paid tap, so index 3 and Store event 3 belong to the BuyNoAds
            // tap.
            Assert.Equal(4, messages.Success.Count);
            Assert.Equal("Congratulation!\n\nAds has been removed successfully", messages.Success[3]);
            Assert.Equal("Successfull", StoreEvents()[3].Data[NoAds]);
            // Packs are kept as owned, not consumed.
            Assert.DoesNotContain(GoogleIAB.Calls, c => c.StartsWith("consumeProduct"));
            PGS.PlayerProgress = new PlayerPreferance();
            // A fresh object reloaded from preferences proves the flags were saved, not just set
            // in memory.
            PGS.LoadPlayerPreferences();
            Assert.True(PGS.PlayerProgress.PurchasedCombo && PGS.PlayerProgress.LilyPurchased);
        }

        [Fact]
        public void ComboPackGivesEveryPackAndNoAds()
        {
            OpenMainMenu();
            GoogleIAB.TestRecordPurchase(Combo);
            Tap("BuyComboPack");

            PlayerPreferance p = PGS.PlayerProgress;
            Assert.True(p.PurchasedCombo && !p.IsShowAds && p.AnnaPurchased && p.BrukePurchased && p.LilyPurchased && p.LilyUnlocked);
            Assert.Equal(new[] { "Congratulation!\n\nAll enviornments unlocked successfully" }, messages.Success);
        }

        [Fact]
        public void CoinPackAddsCoinsAndIsConsumedWhileAnOwnedPackCountsAsBought()
        {
            OpenMainMenu();
            float coins = PGS.PlayerProgress.Coins;
            GoogleIAB.TestRecordPurchase(Coins10000);
            Tap("BuyCoins10000");
            Assert.Equal(coins + 10000, PGS.PlayerProgress.Coins);
            Assert.Contains("consumeProduct " + Coins10000, GoogleIAB.Calls);
            // Consuming the coin pack leaves nothing in the owned list.
            Assert.Empty(GoogleIAB.Owned);

            GoogleIAB.TestRecordOwned(Lily);
            GoogleIAB.Calls.Clear();
            Tap("BuyLilyPack");
            // An owned pack found by the query is applied without a purchase call. Its text is
            // Success[1], after the coin pack's.
            Assert.Equal(new[] { Query }, GoogleIAB.Calls);
            Assert.True(PGS.PlayerProgress.LilyPurchased);
            Assert.Equal("Congratulation!\n\nCity Escape unlocked successfully", messages.Success[1]);
        }

        [Fact]
        public void AConsumableLeftInTheInventoryIsConsumedBeforeTheBuy()
        {
            OpenMainMenu();
            GoogleIAB.TestRecordOwned(Coins10000);
            Tap("BuyAnnaPack");

            // The order is query, consume the leftover consumable, then buy. AnnaPurchased stays
            // false because the buy itself was not recorded as paid.
            Assert.Equal(new[] { Query, "consumeProduct " + Coins10000, "purchaseProduct " + Anna }, GoogleIAB.Calls);
            Assert.False(PGS.PlayerProgress.AnnaPurchased);
        }

        [Fact]
        public void RestoreAppliesOwnedPacksSilentlyAndConsumesTheRest()
        {
            OpenMainMenu();
            float coins = PGS.PlayerProgress.Coins;
            GoogleIAB.TestRecordOwned(NoAds);
            GoogleIAB.TestRecordOwned(Bruke);
            GoogleIAB.TestRecordOwned(Coins10000);
            Tap("RestorePurchase");

            Assert.False(PGS.PlayerProgress.IsShowAds);
            Assert.True(PGS.PlayerProgress.BrukePurchased && PGS.PlayerProgress.BrukeUnlocked);
            Assert.Equal(coins, PGS.PlayerProgress.Coins);
            // Restore keeps the packs owned and consumes the coin pack without adding its coins,
            // and it posts no success text.
            Assert.Equal(new[] { NoAds, Bruke }, GoogleIAB.Owned);
            Assert.Empty(messages.Success);
            Assert.Equal(new[] { "Congratulation!\n\nAll your purchased items\nare available now" }, messages.Other);
        }

        [Fact]
        public void RestoreWithNothingOwnedOrAFailedQuery()
        {
            OpenMainMenu();
            Tap("RestorePurchase");
            // Set after the first restore, so that one finds an empty inventory and the second
            // sees a query error; both still send the query.
            GoogleIAB.TestQueryError = "Service unavailable";
            Tap("RestorePurchase");

            Assert.Equal(new[] { "Sorry!\n\nThere are nothing to Restore", "Sorry!\n\nRestore Failed, Try after some time..." }, messages.Other);
            Assert.Equal(new[] { Query, Query }, GoogleIAB.Calls);
        }

        [Fact]
        public void OfflineBuyAndRestoreOnlyHideTheProgressDialog()
        {
            OpenMainMenu();
            Host.InternetReachable = false;
            int hides = EtceteraAndroid.ProgressDialogHides;
            GoogleIAB.TestRecordPurchase(NoAds);
            Tap("BuyNoAds");
            Tap("RestorePurchase");

            Assert.Equal(hides + 2, EtceteraAndroid.ProgressDialogHides);
            // Offline, neither tap sends any billing call or message; each only hides the progress
            // dialog, hence two hides.
            Assert.Empty(GoogleIAB.Calls);
            Assert.Empty(messages.Other);
            Assert.True(PGS.PlayerProgress.IsShowAds);
        }
    }
}
