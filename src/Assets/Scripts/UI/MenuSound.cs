/*
 * Starts the menu background music through the shared sound manager on start.
 */
using UnityEngine;

public class MenuSound : MonoBehaviour {
	void Start () {
		SoundManager.Single.PlayMenuBGM();
	}
	
	void Update () {
	
	}
}
