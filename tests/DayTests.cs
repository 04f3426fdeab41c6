/*
 * Plays a saved day 3 end to end: the save sets the goal texts, three cups for mixing-cup level 2
 * and a 60-second shop clock, Player.PlayDay plays until the results panel opens, and going back
 * to the map must add the day's gold and tips to the saved 100 and move the save to day 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests : Play
{
    [Fact]
    public void G1_G10_DayStartsFromTheSave_AndItsEarningsAreKept()
    {
        Saved(d => { d.dayMission1 = 3; d.totalGold = 100; d.levelMixingCup = 2; d.tutorial = 71; });
        Open("GamePlay", 0.1f);
        var game = GameController.gameCtrl;
        Assert.True(game.goalPanel.activeSelf);
        Assert.Equal("Day 3", game.txtDayGoal.text);
        Assert.Equal("Served " + Scenes.GuestsPerDay[2] + "\nCustomers", game.txtGoal.text);
        Assert.Equal(3, game.listCup.Count(c => c.activeSelf));
        Assert.Equal(60, game.timeOpenShop.maxValue);
        Engine.Run(2.5f);
        Assert.False(game.goalPanel.activeSelf);
        // Open ran 0.1 s and this 2.5 s more, so a clock started at load would read 57.4.
        Assert.InRange(game.timeOpenShop.value, 56, 58);

        Player.PlayDay();
        Assert.True(game.badgedPanel.activeSelf);
        float earned = game.earningGold + game.earningTip;
        Assert.True(game.served > 0 && earned > 0);
        Assert.Equal("" + (100 + earned), game.txtcurrentGold.text);

        game.BtnBackToMap();
        Engine.Run(4f);
        Assert.Equal("Mainmenu", Engine.SceneName);
        Assert.Equal(4, Save().dayMission1);
        Assert.Equal(100 + earned, Save().totalGold);
        Assert.Equal("" + (100 + earned), MenuController.mc.txtTotalGold.text);
    }
}
