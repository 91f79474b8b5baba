/*
 * Starts the in-game background music through the shared sound manager on start.
 */
using UnityEngine;

public class GameSound : MonoBehaviour
{

	void Start()
	{
		SoundManager.Single.PlayGameBGM();
	}

	void Update()
	{

	}
}
