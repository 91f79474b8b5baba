/*
 * Picks the background sprite by level: level 1 uses index 0, so the array needs one entry per
 * level.
 */
using UnityEngine;

public class ChangeGameBg : MonoBehaviour 
{
	public Sprite[] sprite;

	void Start () 
	{
		SpriteRenderer sr = gameObject.transform.GetComponent<SpriteRenderer> ();
		GameManager.Single.Log ("Game level" + GameManager.Single.CurLevel);
		sr.sprite = sprite [GameManager.Single.CurLevel - 1];
	}
	void Update () 
	{
	
	}
}
