// Test helpers: a fresh engine and PlayerPrefs file per test, the example's scenes, frames.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Fresh();
        MenuController.outGamePlay = 0;
        AdManager.videoReady = true;
        TrackingForm.instance = new TrackingForm();
        UnityEngine.Random.InitState(7);
        GameController.stateGame = GameController.StateGame.Begin;
    }

    /// <summary>A fresh engine with the example's scenes; the PlayerPrefs file stays.</summary>
    protected static void Fresh()
    {
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>Writes a save as a previous session would have left it.</summary>
    protected static void Saved(Action<Data> change)
    {
        var d = new Data();
        change(d);
        PlayerPrefs.SetString("jsonData", JsonUtility.ToJson(d));
    }

    protected static Data Save() => JsonUtility.FromJson<Data>(PlayerPrefs.GetString("jsonData"));

    /// <summary>Opens the menu as a returning player (past the menu tutorial) and closes the start panel.</summary>
    protected static MenuController Menu(Action<Data> change = null)
    {
        Saved(d => { d.tutorial = 28; change?.Invoke(d); });
        Open("Mainmenu");
        MenuController.mc.BtnStartPanel();
        return MenuController.mc;
    }

    /// <summary>Opens GamePlay on a saved day, past the play tutorial.</summary>
    protected static GameController Day(int day = 3, Action<Data> change = null)
    {
        Saved(d => { d.dayMission1 = day; d.tutorial = 71; change?.Invoke(d); });
        Open("GamePlay", 0.1f);
        return GameController.gameCtrl;
    }

    /// <summary>Steps frames until a guest sits and waits for its drink.</summary>
    protected static GuestsControl NextGuest()
    {
        for (int i = 0; i < 900 && Player.WaitingGuest() == null; i++) Engine.Step();
        return Player.WaitingGuest();
    }

    /// <summary>Steps frames until the boss sits and waits for its order.</summary>
    protected static BossControll NextBoss()
    {
        BossControll boss = null;
        for (int i = 0; i < 600 && (boss == null || !boss.stopMove); i++) { Engine.Step(); boss = UnityEngine.Object.FindObjectOfType<BossControll>(); }
        return boss;
    }

    protected static void Open(string scene, float seconds = 0.5f)
    {
        Engine.LoadScene(scene);
        Engine.Run(seconds);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        File.Delete(prefs);
    }
}
