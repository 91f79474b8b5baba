/*
 * Spawns the housead resource when the win screen starts. Each of its two buttons plays a click
 * sound and either calls moregamesplug.moregamesb or goes to the main menu through GameManager.
 */
using UnityEngine;

public class GameWinBtnsCallback : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Instantiate(Resources.Load("housead"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void PressMoreGameBtn()
    {
        moregamesplug.moregamesb();
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
    }

    private void PressMainmenuBtn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        GameManager.Single.GotoMainMenu();
    }
}
