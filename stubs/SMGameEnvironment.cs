// Stand-in for the scene-manager plug-in (SMGameEnvironment): loading a screen loads the scene of that name.
using UnityEngine;

public class SMGameEnvironment
{
    public static readonly SMGameEnvironment Instance = new SMGameEnvironment();
    public readonly SMSceneManager SceneManager = new SMSceneManager();
}

public class SMSceneManager
{
    public void LoadScreen(string screenName) { Application.LoadLevel(screenName); }
}
