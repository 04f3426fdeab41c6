// The example host: does the Unity player's part. It opens the main menu, plays the first day as
// a player would and prints what the screens show.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Mainmenu");
        Engine.Run(1f);
        var menu = MenuController.mc;
        Console.WriteLine($"Main menu: day {menu.dayMission1}, gold {menu.txtTotalGold.text}, gems {menu.txtTotalDiamond.text}");
        // Kept to compare with the menu's gold after the day.
        float goldBefore = menu.totalGold;

        menu.BtnStartPanel();
        menu.LoadingScene();
        Engine.Run(4f);
        var game = GameController.gameCtrl;
        Console.WriteLine($"{Engine.SceneName}: {game.txtDayGoal.text}, goal \"{game.txtGoal.text.Replace("\n", " ")}\", shop clock {game.timeOpenShop.value:0} s");

        Engine.Run(3f);
        var guest = Player.WaitingGuest();
        // Waits at most 300 more steps; if no guest is waiting by then, guest stays null and the
        // next line throws.
        for (int i = 0; i < 300 && guest == null; i++) { Engine.Step(); guest = Player.WaitingGuest(); }
        Console.WriteLine($"A guest sits at {guest.tranMove.name} and orders {Name(guest.colorProduct.color)}");
        Player.Serve(guest);
        Console.WriteLine($"Served: sold {game.sold}, earned {game.earningGold}, tips {game.earningTip}; the guest leaves");
        Player.CollectGold();
        Engine.Run(1f);
        Console.WriteLine($"Gold tapped at the seat: gold {game.txtTotalGold.text}");

        Player.PlayDay();
        Console.WriteLine($"{game.txtDayComplete.text} served {game.txtServed.text}, missed {game.txtMissed.text}, sold {game.txtSold.text}, " +
            $"wasted {game.txtWasted.text}, earned {game.txtearningGold.text}, tips {game.txtearningTip.text}, new total {game.txtcurrentGold.text}");

        Engine.Run(1f);
        Console.WriteLine("Medals: " + string.Join(", ", new[] { ("day's goal", game.medal1), ("no guest kept waiting", game.medal2), ("nothing wasted", game.medal3) }
            .Select(m => m.Item1 + (m.Item2.activeSelf ? " yes" : " no"))));
        game.BtnBackToMap();
        Engine.Run(4f);
        // Read again: the menu read earlier belongs to the scene that was left.
        menu = MenuController.mc;
        Console.WriteLine($"Main menu: day {menu.dayMission1}, gold {menu.txtTotalGold.text} (was {goldBefore}), gems {menu.txtTotalDiamond.text}");
        PlayerPrefs.Save();
        // Any recorded engine error makes the exit code 1; otherwise it stays 0.
        if (Engine.Errors.Count > 0) Environment.Exit(1);
    }

    /// <summary>
    /// Any colour matching none of the six named ones reads as brown.
    /// </summary>
    static string Name(Color c) =>
        c == Scenes.Red ? "red" : c == Scenes.Yellow ? "yellow" : c == Scenes.Blue ? "blue" : c == Scenes.Orange ? "orange" :
        c == Scenes.Purple ? "purple" : c == Scenes.Green ? "green" : "brown";
}
