// The "GamePlay" scene, built in code as the scene file would hold it.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
    static void GamePlay()
    {
        var blanks = Common("GamePlay");
    }
}
