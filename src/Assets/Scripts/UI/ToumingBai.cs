/*
 * Show schedules, 0.5 seconds later, a white flash that iTween fades to transparent and back in
 * 0.2-second ping-pong loops; NotShow cancels the pending start, stops the fade and clears the
 * colour.
 */
using UnityEngine;
using System.Collections;

public class ToumingBai : MonoBehaviour
{

	void Start()
	{

	}

	void Update()
	{
	}

	public void Show()
	{
		Invoke("Flash", 0.5f);
	}

	public void NotShow()
	{
		CancelInvoke("Flash");
		iTween.Stop(gameObject);
		gameObject.GetComponent<SpriteRenderer>().color = Color.clear;
	}


	void Flash()
	{
		gameObject.GetComponent<SpriteRenderer>().color = Color.white;
		Hashtable ht = new Hashtable();
		ht.Add("time", 0.2f);
		ht.Add("alpha", 0);
		ht.Add("looptype", iTween.LoopType.pingPong);
		iTween.FadeTo(gameObject, ht);
	}
}
