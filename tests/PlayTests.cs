/*
 * Play the GamePlay scene frame by frame through Engine.Step and Engine.Run, acting on it through
 * the Player and Kit helpers: guests and seats, dispensers and colour mixing, drop points and the
 * bin, corn dogs, straws, the boss, pausing, the day's results, the tutorial, and two utilities,
 * DateTimeUtils and ObjectPooler. Every class inherits Play, so each test starts with an empty
 * prefs file, Random seed 7 and video ads ready, and Dispose fails it if Engine.Errors is not
 * empty. Tests that loop over cases call Fresh to rebuild the engine and scenes but keep the prefs
 * file, and each pass writes its own save through Day or Saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GuestTests : Play
{
    /// <summary>
    /// Nobody serves on this day 3: the guest's patience starts near 30 and falls one per second,
    /// so 19 s later it reads 10 to 11.1; when it runs out the guest drops its order, heads for
    /// pointInssLeft and counts as missed.
    /// </summary>
    [Fact]
    public void G2_AGuestWalksToASeat_Orders_AndLeavesMissedWhenPatienceRunsOut()
    {
        var game = Day();
        var g = NextGuest();
        Assert.Equal(g.tranMove.position, g.transform.position);
        Assert.StartsWith("Slot", g.tranMove.name);
        Assert.True(g.bubleProduct.activeSelf && g.cupLeft.activeSelf);
        Assert.Contains(g.colorProduct.color, new[] { Scenes.Red, Scenes.Yellow, Scenes.Blue, Scenes.Orange, Scenes.Purple, Scenes.Green, Scenes.Brown });
        Assert.InRange(g.timeCooldown.value, 29, 30);
        Engine.Run(19f);
        Assert.InRange(g.timeCooldown.value, 10, 11.1f);
        Assert.True(game.checkMedal2);
        Engine.Run(11f);
        Assert.False(g.bubleProduct.activeSelf);
        Assert.Equal(AllGuest.guest.pointInssLeft.position.x, g.tranMove.position.x, 1);
        Assert.True(game.missed >= 1);
        // Walking off takes frames, so up to 150 are stepped before the guest must be inactive.
        for (int i = 0; i < 150 && g.gameObject.activeSelf; i++) Engine.Step();
        Assert.False(g.gameObject.activeSelf);
    }

    [Fact]
    public void G2_SeatCaps_TwoBeforeDay11_FourFromDay11_NoneOnABossDay()
    {
        // Counts the most GuestsControl objects seen at once over 1200 frames: day 3 allows 2, day
        // 12 allows 4, and day 10 is a boss day with no ordinary guest.
        foreach (var (day, cap) in new[] { (3, 2), (12, 4), (10, 0) })
        {
            Fresh();
            Day(day);
            int most = 0;
            for (int i = 0; i < 1200; i++)
            {
                Engine.Step();
                most = Math.Max(most, UnityEngine.Object.FindObjectsOfType<GuestsControl>().Length);
            }
            Assert.Equal(cap, most);
        }
    }

    [Fact]
    public void G2_OnAPinnedTutorialStepTheTutorialGuestComesAlone()
    {
        // For seeds 1 to 6, tutorial step 48 on day 11 lets exactly one guest in within 5 s;
        // Engine.Errors is checked inside the loop, so a seed that logs an error fails on its own
        // pass.
        for (int seed = 1; seed <= 6; seed++)
        {
            Fresh();
            UnityEngine.Random.InitState(seed);
            Day(11, d => d.tutorial = 48);
            Engine.Run(5f);
            Assert.Empty(Engine.Errors);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<GuestsControl>());
        }
    }

    [Fact]
    public void G4_AMatchingDrinkPays11AndATip_CoinsAppear_TapCollectsAndFreesTheSeat()
    {
        var game = Day();
        var g = NextGuest();
        // Turning off the straw and corn-dog orders leaves only the drink to match.
        g.strawProduct.SetActive(false);
        g.barbicue.SetActive(false);
        Assert.True(Player.Serve(g));
        Engine.Run(1f);
        // A matching drink pays 11; served at nearly full patience, the tip is 6, the amount the
        // next test shows at patience 25.
        Assert.Equal((11f, 6, 1, 1), (game.earningGold, game.earningTip, game.sold, game.served));
        Assert.True(UnityEngine.Object.FindObjectsOfType<CurrencyGuest>().Length >= 3);
        // The seat keeps the 11 gold to collect, and numberSlots marks it taken until the coins
        // are tapped.
        var seat = AllGuest.guest.goldPay[g.pointRemove].GetComponent<PointGuestSlot>();
        Assert.Equal(11, seat.goldPoint);
        Assert.Equal(1, AllGuest.guest.numberSlots[g.pointRemove]);

        Kit.Tap(seat);
        Engine.Run(1f);
        // Tapping adds the seat's 11 to totalGold, frees the seat into slotActive and clears the
        // coins; the tip of 6 is not part of this 11.
        Assert.Equal(11, game.totalGold);
        Assert.Equal(0, AllGuest.guest.numberSlots[g.pointRemove]);
        Assert.Contains(seat.transform, AllGuest.guest.slotActive);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<CurrencyGuest>());
        Engine.Run(4f);
        Assert.False(g.gameObject.activeSelf);
    }

    [Fact]
    public void G4_OrderMatch_ColourAndStraw_AndTipBands()
    {
        var game = Day();
        var g = NextGuest();
        g.barbicue.SetActive(false);
        // Sets the cup colour, whether a straw is ordered and whether one is on the cup, then
        // steps one frame so the guest judges the cup.
        void Judge(Color cup, bool strawWanted, bool strawGiven)
        {
            g.colorCupLeft.color = cup;
            g.strawProduct.SetActive(strawWanted);
            g.dragCupLeft.straw.SetActive(strawGiven);
            Engine.Step();
        }
        var wrong = g.colorProduct.color == Scenes.Red ? Scenes.Blue : Scenes.Red;
        // A wrong colour, an ordered straw that is missing, and a straw nobody ordered each leave
        // totalPay at 0.
        Judge(wrong, false, false);
        Judge(g.colorProduct.color, true, false);
        Judge(g.colorProduct.color, false, true);
        Assert.Equal(0, g.totalPay);
        // A match pays 11 and adds 6 to patience, 10 to 16 (a frame's tick gives 15.9); the tip of
        // 3 follows that 16, the same tip the loop below gets at 15.
        g.timeCooldown.value = 10;
        Judge(g.colorProduct.color, true, true);
        Assert.Equal((11f, 1), (g.totalPay, game.sold));
        Assert.InRange(g.timeCooldown.value, 15.9f, 16f);
        Assert.Equal(3, game.earningTip);

        // CurrencyPay alone pays the tip for the patience it finds: 25 gives 6, 20 gives 5, 15
        // gives 3 and 10 gives none.
        foreach (var (patience, tip) in new[] { (25f, 6), (20f, 5), (15f, 3), (10f, 0) })
        {
            int before = game.earningTip;
            g.timeCooldown.value = patience;
            g.CurrencyPay();
            Assert.Equal(tip, game.earningTip - before);
        }
    }

    [Fact]
    public void G3_ACupFillsAtTheRedDispenserForItsPourTime_StockAndImagesFollow_RefillFor20Gold()
    {
        // Red stock 2 and mixing-cup level 2; the cup dragged onto the red dispenser turns type 1
        // and red as soon as it lands in slot 0.
        var game = Day(change: d => { d.crrCapaRed = 2; d.levelMixingCup = 2; });
        var bottle = game.listDrink[0].GetComponent<BottleController>();
        var cup = Player.FreeCup();
        Kit.Drag(cup, bottle.transform.position, game.slotsBottle[0].transform);
        Assert.Equal((1, Scenes.Red), (cup.typeDrink, cup.wavy.tint));
        // The pour ends between 4.2 and 4.7 s; the cup then returns to its own parent, and the
        // stock drops from 2 to 1 with the low-stock warning shown.
        Engine.Run(4.2f);
        Assert.Equal(game.slotsBottle[0].transform, cup.transform.parent);
        Engine.Run(0.5f);
        Assert.Equal(cup.currentParent, cup.transform.parent);
        Assert.Equal(1, bottle.crrCapa);
        Assert.True(bottle.imgWarning.activeSelf && !bottle.imgFull.activeSelf);

        // The last unit empties the dispenser: its collider turns off, the refill button shows,
        // and a further pour is refused.
        Assert.True(Player.Pour(Player.FreeCup(), 0));
        Assert.Equal(0, bottle.crrCapa);
        Assert.False(bottle.box.enabled || bottle.imgWarning.activeSelf);
        Assert.True(bottle.btnRefill.gameObject.activeSelf);
        Assert.False(Player.Pour(Player.FreeCup(), 0));

        // Refilling costs 20 gold even from 0, leaving -20, and saves the full capacity of 10 at
        // once; the dispenser is usable again within 6.6 s, and one pour leaves 9.
        bottle.BtnRefelling();
        Assert.Equal(-20, game.totalGold);
        Assert.Equal(10, Save().crrCapaRed);
        Engine.Run(6.6f);
        Assert.True(bottle.box.enabled && bottle.imgFull.activeSelf && !bottle.arrowCircle.activeSelf);
        Assert.True(Player.Pour(Player.FreeCup(), 0));
        Assert.Equal(9, bottle.crrCapa);
    }

    [Fact]
    public void G3_ColourTable_EveryStartColourAtEveryDispenser()
    {
        var game = Day();
        var cup = Player.FreeCup();
        var dispensers = game.listDrink.Select(b => b.GetComponent<Collider2D>()).ToArray();
        // result[start, d] is the type after a cup of type start visits dispenser d: the
        // dispensers give 1, 2 and 3 to an empty cup, two different ones of these make 4, 5 or 6,
        // a mix plus the one it lacks makes 7, and 7 stays 7.
        int[,] result = { { 1, 2, 3 }, { 1, 4, 5 }, { 4, 2, 6 }, { 5, 6, 3 }, { 4, 4, 7 }, { 5, 7, 5 }, { 7, 6, 6 }, { 7, 7, 7 } };
        for (int start = 0; start < 8; start++)
            for (int d = 0; d < 3; d++)
            {
                cup.typeDrink = start;
                cup.MixingColor(dispensers[d]);
                Assert.Equal(result[start, d], cup.typeDrink);
                // checkConvert is set only when a visit makes a new mix, as 1 at dispenser 1
                // giving 4; a mix that stays the same, as 4 at dispenser 0, leaves it false.
                Assert.Equal(result[start, d] > 3 && result[start, d] != start, cup.checkConvert);
                cup.checkConvert = false;
            }
    }

    [Fact]
    public void G3_DropPoints_AcceptByDrink_Occupied_Bin_AndOrderPoints()
    {
        var game = Day();
        var cup = Player.FreeCup();
        var points = game.slotsBottle.Select(p => p.GetComponent<DropProduct>()).ToArray();
        var trash = UnityEngine.Object.FindObjectsOfType<DropProduct>().Single(d => d.name == "PointTrash");
        // Drops the cup on a point with its type set and reports whether the point took it:
        // checkRaycast set and the cup told to return to that point.
        bool Drop(DropProduct point, int drink)
        {
            cup.typeDrink = drink;
            cup.checkTypeDrink = true;
            cup.checkRaycast = false;
            point.OnDrop(new PointerEventData { pointerDrag = cup.gameObject });
            return cup.checkRaycast && cup.parentToReturnTo == point.transform;
        }
        // Slot p refuses just the listed types and takes the rest, including the empty cup 0 and
        // type 7; checkActive is cleared before each drop because an accepted cup marks the slot
        // taken.
        int[][] refused = { new[] { 1, 4, 5 }, new[] { 2, 4, 6 }, new[] { 3, 5, 6 } };
        for (int p = 0; p < 3; p++)
            for (int drink = 0; drink < 8; drink++)
            {
                points[p].checkActive = false;
                Assert.Equal(!refused[p].Contains(drink), Drop(points[p], drink));
            }
        Assert.False(Drop(points[0], 0));          // still holds the last cup taken
        // The bin takes a cup of any type, one after another, and is never marked taken.
        Assert.True(Drop(trash, 7) && Drop(trash, 2));
        Assert.False(trash.checkActive);

        var g = NextGuest();
        var order = g.pointOrder1.GetComponent<DropProduct>();
        // The guest's order point takes a cup while the first child of cupLeft is shown; with it
        // hidden the same drop is refused, and a cup whose checkTypeDrink is false is refused as
        // well.
        Assert.True(Drop(order, 1));
        order.checkActive = false;
        g.cupLeft.transform.GetChild(0).gameObject.SetActive(false);
        Assert.False(Drop(order, 1));
        cup.checkTypeDrink = false;
        order.OnDrop(new PointerEventData { pointerDrag = cup.gameObject });
        Assert.False(cup.checkRaycast);
    }

    [Fact]
    public void G5_TheBinEmptiesAFilledCupAndAGuestsCup()
    {
        var game = Day();
        var trash = UnityEngine.Object.FindObjectsOfType<DropProduct>().Single(d => d.name == "PointTrash").gameObject;
        var cup = Player.FreeCup();
        // Dispenser 2 fills the cup; the bin empties it to type 0, counts one waste and sends the
        // cup back to its parent.
        Player.Pour(cup, 2);
        Player.Give(cup, trash);
        Engine.Run(1.2f);
        Assert.Equal((0, 1), (cup.typeDrink, game.wasted));
        Assert.Equal(cup.currentParent, cup.transform.parent);
        Player.Give(cup, trash);                   // an empty cup is not taken
        Assert.Equal(1, game.wasted);

        var g = NextGuest();
        g.strawProduct.SetActive(false);
        // Dispenser 2 gives the guest's blue, so the guest gets red when it wants blue and blue
        // otherwise; the wrong drink stays in its cup and keeps the order point taken.
        int wrong = g.colorProduct.color == Scenes.Blue ? 0 : 2;
        Player.Pour(cup, wrong);
        Player.Give(cup, g.pointOrder1);
        Engine.Run(1.5f);
        Assert.NotEqual(Color.white, g.dragCupLeft.fillColorCup.color);
        Assert.True(g.pointOrder1.GetComponent<DropProduct>().checkActive);
        // Binning the guest's cup counts a second waste, whitens the cup and frees the order
        // point, so a correct serve then sells.
        Player.Give(g.dragCupLeft, trash);
        Engine.Run(1.2f);
        Assert.Equal(2, game.wasted);
        Assert.Equal(Color.white, g.dragCupLeft.fillColorCup.color);
        Assert.False(g.pointOrder1.GetComponent<DropProduct>().checkActive);
        Assert.True(Player.Serve(g));
        Assert.Equal(1, game.sold);
    }

    [Fact]
    public void G6_ACornDogCooks_ThenPays17ToAGuestWhoOrderedIt_OrGoesBack()
    {
        // One corn-dog slot that cooks in 3 s; starting it costs 7 gold, and the dog cannot be
        // dragged until cooking ends, between 2.8 and 3.1 s.
        var game = Day(change: d => { d.quantityCornDog = 1; d.durationCornDog = 3; });
        var g = NextGuest();
        g.barbicue.SetActive(true);
        KitchenController.kc.BtnClickBarbicure();
        var dog = KitchenController.kc.slotBarbicues[0].GetComponentInChildren<DragBarbicue>();
        Assert.Equal(-7, game.totalGold);
        Assert.False(dog.GetComponent<CanvasGroup>().blocksRaycasts);
        Engine.Run(2.8f);
        Assert.False(dog.GetComponent<CanvasGroup>().blocksRaycasts);
        Engine.Run(0.3f);
        Assert.Equal(dog.nice, dog.imgBarbicue.sprite);
        // Given to a guest who ordered one, the dog pays 17 and adds 5 to patience, 20 to 25-26,
        // and its slot empties.
        g.timeCooldown.value = 20;

        Player.Give(dog, g.pointOrder1);
        Assert.Equal(17, g.totalPay);
        Assert.InRange(g.timeCooldown.value, 25, 26);
        Assert.False(g.barbicue.activeSelf);
        Assert.False(KitchenController.kc.slotBarbicues[0].activeSelf);
        Assert.Equal(1, KitchenController.kc.quantityCorndog);

        // A second dog for the same guest, whose order is now met, pays nothing and goes back to
        // its slot.
        dog = Player.CookCornDog();
        Player.Give(dog, g.pointOrder1);
        Assert.Equal(17, g.totalPay);
        Assert.True(KitchenController.kc.slotBarbicues[0].activeSelf);
        Assert.Equal(dog.currentParent, dog.transform.parent);
    }

    [Fact]
    public void G7_AStrawGoesOnAnOrder_StockDropsAndIsSaved_EmptyRefillsFor10Gold()
    {
        // Three straws in stock out of a full five, refilling in 2 s.
        var game = Day(change: d => { d.crrQuantityStraw = 3; d.quantityStraw = 5; d.durationStraw = 2; });
        var table = TableMidContrl.tableMid;
        var g = NextGuest();
        g.strawProduct.SetActive(false);
        Assert.True(Player.Give(table.activeStraw.transform, g.pointOrder1));
        Assert.True(g.dragCupLeft.straw.activeSelf);
        Assert.Equal(0, g.totalPay);               // a straw nobody ordered pays nothing
        g.strawProduct.SetActive(true);
        Player.Give(table.activeStraw.transform, g.pointOrder1);
        Player.Give(table.activeStraw.transform, g.pointOrder1);
        Assert.Equal(11, g.totalPay);              // an ordered one pays once
        // Three straws were given, so the stock of 3 falls to 0 and the empty count is saved at
        // once; an empty holder cannot be dragged.
        Assert.Equal(0, table.crrQuantity);
        Assert.Equal(0, Save().crrQuantityStraw);
        Assert.True(table.imgEnd.activeSelf && table.btnRefelling.gameObject.activeSelf);
        Assert.False(Kit.Drag(table.activeStraw.transform, g.pointOrder1.transform.position, g.pointOrder1.transform));

        // A refill costs 10 gold, and after 2 s the stock is back at quantityStraw, 5, saved
        // again.
        table.BtnRefelling();
        Assert.Equal(-10, game.totalGold);
        Engine.Run(2.2f);
        Assert.Equal(5, table.crrQuantity);
        Assert.Equal(5, Save().crrQuantityStraw);
        Assert.True(table.imgFull.activeSelf && table.activeStraw.GetComponent<CanvasGroup>().blocksRaycasts);

        System.IO.File.Delete(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"));
        PlayerPrefs.Reload();
        table.crrQuantity = 0;                     // as a new scene holds it
        table.LoadValueProduct();                  // a first run with no save starts full
        Assert.Equal((5, 5), (table.crrQuantity, Save().crrQuantityStraw));
    }

    [Fact]
    public void G8_TheBossWantsATwoLayerDrinkAndThreeSkewers_AndPaysFiveTimes()
    {
        // Day 20 is a boss day; three corn-dog slots that cook in 1 s let Player.CookCornDog make
        // the three skewers.
        var game = Day(20, d => { d.quantityCornDog = 3; d.durationCornDog = 1; });
        Assert.Equal("Serve the boss \ncustomer", game.txtGoal.text);
        var boss = NextBoss();
        Assert.True(boss.bubble1.activeSelf && boss.bubble2.activeSelf);
        // Each layer's colour is made by pouring the dispensers Player.Recipe gives for it, one
        // cup per layer, at 11 a layer.
        foreach (var layer in new[] { boss.imgFill1.color, boss.imgFill2.color })
        {
            var cup = Player.FreeCup();
            foreach (var d in Player.Recipe(layer)) Player.Pour(cup, d);
            Player.Give(cup, boss.pointOrder1);
            Engine.Run(1.5f);
        }
        Assert.Equal(22, boss.totalPay);
        for (int i = 0; i < 3; i++) Player.Give(Player.CookCornDog(), boss.pointOrder1);
        Engine.Run(1.5f);
        // The total is 22 + 51 + 17 = 90, and the day earns five times it, 450, which the seat
        // holds; tapping it ends the boss state and adds the 450 as plusGoldIngame.
        Assert.Equal(22 + 3 * 17 + 17, boss.totalPay);
        Assert.Equal(boss.totalPay * 5, game.earningGold);
        var seat = AllGuest.guest.goldPay[boss.pointRemove].GetComponent<PointGuestSlot>();
        Assert.Equal(boss.totalPay * 5, seat.goldPoint);
        Kit.Tap(seat);
        Assert.False(game.isCheckBoss);
        Assert.Equal(boss.totalPay * 5, game.plusGoldIngame);
        game.timeOpenShop.value = 0;
        Engine.Run(2.5f);
        Assert.True(game.medal1.activeSelf);       // a boss day's goal is the boss
    }

    [Fact]
    public void G8_AfterAServeGivesTheBossTimeBackItsTwitchPlaysOnce()
    {
        Day(10);
        var boss = NextBoss();
        // Steps frames until the boss's patience is at or below until, recording each change of
        // animation name; the first name is always recorded, since last starts null.
        string Moods(float until)
        {
            string seen = "", last = null;
            while (boss.timeCooldown.value > until)
            {
                Engine.Step();
                if (boss.allAnimBoss.AnimationName != last) seen += " " + (last = boss.allAnimBoss.AnimationName);
            }
            return seen;
        }
        Moods(8);                                  // down to the last twitch's idle
        // Patience goes from 8 back up to 14; on the way down to 10, each listed animation shows
        // once, in this order.
        boss.timeCooldown.value += 6;
        Assert.Equal(" Twitch2 Idle3 Twitch3 Idle4", Moods(10));
    }

    [Fact]
    public void G9_PauseFreezesTime_Resume_RecipesInPlay_Restart_Exit()
    {
        // StateMusic 1 is saved before the day opens; the music stays at volume 0 after the
        // recipes panel, so 1 is the off state.
        PlayerPrefs.SetInt("StateMusic", 1);
        var game = Day();
        Engine.Run(3f);
        game.BtnOnPause();
        // Pausing takes effect within 0.6 s: timeScale is 0, and the shop clock does not move over
        // 2 s of frames.
        Engine.Run(0.6f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.pausePanel.activeSelf);
        float clock = game.timeOpenShop.value;
        Engine.Run(2f);
        Assert.Equal(clock, game.timeOpenShop.value);
        game.BtnOnRecipesPanel();
        Assert.True(game.recipesPanel.activeSelf && !game.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Closing recipes opened from pause restores timeScale 1 without BtnResume.
        game.BtnOffRecipesPanel();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, MusicController.music.backGoundMusic.volume);   // music the player turned off stays off
        game.BtnOnPause();
        Engine.Run(0.6f);
        game.BtnResume();
        Engine.Run(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.pausePanel.activeSelf);
        // After resuming, 0.6 s of play has moved the clock more than 0.5 s below its paused
        // value.
        Assert.True(game.timeOpenShop.value < clock - 0.5f);

        // Restart reloads GamePlay with a new GameController within 3.6 s, and Exit from that one
        // returns to Mainmenu.
        game.BtnRestart();
        Engine.Run(3.6f);
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.NotSame(game, GameController.gameCtrl);
        GameController.gameCtrl.BtnExit();
        Engine.Run(3.6f);
        Assert.Equal("Mainmenu", Engine.SceneName);
    }
}

public class DayEndTests : Play
{
    /// <summary>
    /// Each row is the day, then the served, missed, sold and wasted counts forced onto the
    /// results, then medals 1, 2 and 3 written as 1 for shown.
    /// </summary>
    [Fact]
    public void G10_ResultsWaitForTheLastGuest_AndMedalsFollowTheirRules()
    {
        foreach (var (day, served, missed, sold, wasted, medals) in new[] { (3, 3, 0, 1, 0, "111"), (3, 1, 1, 0, 0, "000"), (3, 2, 0, 2, 1, "010"), (25, 10, 0, 1, 0, "011") })
        {
            Fresh();
            var game = Day(day);
            NextGuest();
            // Ending the clock with a guest still seated holds the results back; zeroing every
            // guest's patience sends them off, and the panel opens within 900 frames.
            game.timeOpenShop.value = 0;
            Engine.Run(3f);
            Assert.False(game.badgedPanel.activeSelf);
            foreach (var guest in UnityEngine.Object.FindObjectsOfType<GuestsControl>()) guest.timeCooldown.value = 0;
            for (int i = 0; i < 900 && !game.badgedPanel.activeSelf; i++) Engine.Step();
            (game.served, game.missed, game.sold, game.wasted, game.checkMedal2) = (served, missed, sold, wasted, false);
            // The counters and checkMedal2 are overwritten after the panel opens and before this
            // second, so the medals follow the row's values. In the rows, medal 2 is on exactly
            // when missed is 0, and medal 3 exactly when sold is above 0 with nothing wasted.
            // Medal 1 is on for 3 served on day 3 but off for 2, and off for 10 on day 25.
            Engine.Run(1f);
            Assert.Equal("Day " + day + " Completed!", game.txtDayComplete.text);
            Assert.Equal(medals, string.Concat(new[] { game.medal1, game.medal2, game.medal3 }.Select(m => m.activeSelf ? "1" : "0")));
        }
    }

    [Fact]
    public void G10_BackToMap_Day50IsTheLast_TutorialJumpsOnDays9And11()
    {
        // Day saved tutorial 71 on each pass, yet BackToMap from day 8 saves day 9 with tutorial
        // 38, and from day 10 it saves day 11 with tutorial 48, the starting steps of stretches
        // the later test plays; day 50 stays 50.
        foreach (var (day, next, tutorial) in new[] { (50, 50, 71), (8, 9, 38), (10, 11, 48) })
        {
            Fresh();
            Day(day).BtnBackToMap();
            Assert.Equal((next, tutorial), (Save().dayMission1, Save().tutorial));
        }
    }

    [Fact]
    public void G11_PlayTutorial_FirstGuest_ArrowsSlotsAndFrozenClock()
    {
        // Tutorial 0 opens with every bottle slot hidden; once the first guest sits, step 1 shows
        // the arrow and slot 0 only, and the shop clock and the guest's patience stay still for 3
        // s.
        Saved(d => d.tutorial = 0);
        Open("GamePlay", 0.1f);
        var game = GameController.gameCtrl;
        var tuto = TutorialCtrl._tuto;
        Assert.False(game.slotsBottle.Any(s => s.activeSelf));
        var g = NextGuest();
        Engine.Step();
        Assert.Equal(1, tuto.tuto);
        Assert.True(tuto.tutoArrow1.activeSelf && game.slotsBottle[0].activeSelf && !game.slotsBottle[1].activeSelf);
        float clock = game.timeOpenShop.value, patience = g.timeCooldown.value;
        Engine.Run(3f);
        Assert.Equal((clock, patience), (game.timeOpenShop.value, g.timeCooldown.value));

        var cup = Player.FreeCup();
        // Pouring moves to step 4 and hides the slots a frame later; serving reaches step 7 with
        // the cup locked from dragging, and collecting the gold reaches step 8.
        Assert.True(Player.Pour(cup, 0));
        Assert.Equal(4, tuto.tuto);
        Engine.Step();
        Assert.False(game.slotsBottle.Any(s => s.activeSelf));
        Player.Give(cup, g.pointOrder1);
        Engine.Run(1.5f);
        Assert.Equal(7, tuto.tuto);
        Assert.False(cup.GetComponent<CanvasGroup>().blocksRaycasts);
        Player.CollectGold();
        Assert.Equal(8, tuto.tuto);
    }

    [Fact]
    public void G11_Step15CallsOneGuest_EvenAtALowFrameRate()
    {
        // At 20 frames a second, in slices of 0.1 s, counts the slices begun at step 15 during
        // which checkGuestScreen rose; seeds 4 and 6 must each see exactly one before step 16.
        foreach (int seed in new[] { 4, 6 })
        {
            Fresh();
            UnityEngine.Random.InitState(seed);
            Saved(d => d.tutorial = 0);
            Open("GamePlay", 0.1f);
            int called = 0;
            for (int i = 0; i < 1200 && TutorialCtrl._tuto.tuto < 16; i++)
            {
                if (Player.WaitingGuest() is GuestsControl g) Player.Serve(g);
                Player.CollectGold();
                int before = AllGuest.guest.checkGuestScreen;
                bool calling = TutorialCtrl._tuto.tuto == 15;
                Engine.Run(0.1f, 1 / 20f);
                if (calling && AllGuest.guest.checkGuestScreen > before) called++;
            }
            Assert.Equal((16, 1), (TutorialCtrl._tuto.tuto, called));
        }
    }

    [Fact]
    public void G11_EachTutorialStretchPlaysThroughToItsLastStep()
    {
        // Each row is the save's tutorial step and day and the step it must reach; the save holds
        // a corn dog and straws so such orders can be met, and the loop serves, collects and runs
        // 0.1 s, for up to 120 s.
        foreach (var (start, day, end) in new[] { (0, 1, 25), (28, 2, 37), (38, 9, 47), (48, 11, 71) })
        {
            Fresh();
            Saved(d => { d.tutorial = start; d.dayMission1 = day; d.quantityCornDog = 1; d.durationCornDog = 7; d.quantityStraw = 5; d.durationStraw = 7; });
            Open("GamePlay", 0.1f);
            for (int i = 0; i < 1200 && TutorialCtrl._tuto.tuto != end; i++)
            {
                if (Player.WaitingGuest() is GuestsControl g) Player.Serve(g);
                Player.CollectGold();
                Engine.Run(0.1f);
            }
            Assert.Equal(end, TutorialCtrl._tuto.tuto);
        }
    }

    [Fact]
    public void G12_LogoAndMedalPlayActiveThenIdle()
    {
        // The logo opens on its Active animation and is Idle after 1.1 s; a medal shown on the
        // results panel does the same from the frame it appears.
        Open("Mainmenu", 0.1f);
        var logo = UnityEngine.Object.FindObjectOfType<LogoContrl>();
        Assert.Equal("Active", logo.allAnim.AnimationName);
        Engine.Run(1.1f);
        Assert.Equal("Idle", logo.allAnim.AnimationName);

        var game = Day();
        game.badgedPanel.SetActive(true);
        game.medal2.SetActive(true);
        Engine.Step();
        var medal = game.medal2.GetComponent<MedalControl>();
        Assert.Equal("Active", medal.allAnim.AnimationName);
        Engine.Run(1.1f);
        Assert.Equal("Idle", medal.allAnim.AnimationName);
    }
}

public class PartsTests : Play
{
    [Fact]
    public void U1_DateTimeUtils_StoredFormat_SecondsLeft_AndClockText()
    {
        var dt = DateTimeUtils.GetInstance();
        // The stored form is year#month#day#hour#minute#second with no zero padding.
        dt.PutDateTime(new DateTime(2024, 3, 7, 9, 5, 0), "boost");
        Assert.Equal("2024#3#7#9#5#0", PlayerPrefs.GetString("boost"));
        // GetDurationMinute gives seconds left: 90 s ahead reads 88 to 90, a past time is negative
        // and a missing key gives 0.
        dt.PutDateTime(DateTime.Now.AddSeconds(90), "later");
        Assert.InRange(dt.GetDurationMinute("later"), 88, 90);
        Assert.True(dt.GetDurationMinute("boost") < 0);
        Assert.Equal(0, dt.GetDurationMinute("missing"), 1);
        // Under an hour the text is mm:ss; with hours it is h:mm:ss, and with days d:h:mm:ss, the
        // leading field and the hours unpadded.
        Assert.Equal("01:05", dt.GetStringDateTime(65));
        Assert.Equal("00:09", dt.GetStringDateTime(9));
        Assert.Equal("3:05:09", dt.GetStringDateTime(3 * 3600 + 5 * 60 + 9));
        Assert.Equal("1:2:05:09", dt.GetStringDateTime(86400 + 2 * 3600 + 5 * 60 + 9));
    }

    [Fact]
    public void U2_U3_PoolReusesGrowsOrGivesNull_AndAnEffectHidesAfterItsTime()
    {
        Day();
        var pool = ObjectPooler.sharedInstance;
        // An inactive pooled object is handed out again until it is activated; then the pool,
        // allowed to grow, makes a new one under its own transform.
        var a = pool.GetPooledObject("ParticleCoin");
        Assert.Same(a, pool.GetPooledObject("ParticleCoin"));
        a.SetActive(true);
        var b = pool.GetPooledObject("ParticleCoin");
        Assert.NotSame(a, b);
        Assert.Equal(pool.transform, b.transform.parent);
        // An unknown tag gives null, and so does a pool whose objects are all active once
        // shouldExpand is off.
        Assert.Null(pool.GetPooledObject("Nothing"));
        pool.itemsToPool.Single(i => i.objectToPool.tag == "ParticleCoin").shouldExpand = false;
        b.SetActive(true);
        Assert.Null(pool.GetPooledObject("ParticleCoin"));

        // An active ParticleCoin hides itself after more than 0.9 s and at most 1.1 s, and again
        // after each new activation.
        Engine.Run(0.9f);
        Assert.True(a.activeSelf);
        Engine.Run(0.2f);
        Assert.False(a.activeSelf || b.activeSelf);
        a.SetActive(true);
        Engine.Run(1.1f);
        Assert.False(a.activeSelf);
    }
}
