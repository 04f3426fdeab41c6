// The example host: does the Unity player's part. It loads the main menu, plays a short session
// as a player would and prints what the screens show.
using System;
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
        PlayerPrefs.Save();
    }
}
