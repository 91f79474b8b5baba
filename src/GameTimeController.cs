/*
 * Counts elapsed seconds from Start, publishes the count to GameManager.ConsumeTime and shows it
 * as minutes and seconds.
 */
using UnityEngine;

public class GameTimeController : MonoBehaviour {

    public tk2dTextMesh timeTestMesh;
    private int passTime = 0;

	// Use this for initialization
	
    void Awake()
    {
        timeTestMesh.text = "00 : 00";
    }

	void Start () {

        InvokeRepeating("UpdateTime", 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
            
	}

    private void mytest02()
    {
    }

    private void UpdateTime()
    {

        passTime += 1;
        GameManager.Single.ConsumeTime = passTime;

        int m = passTime / 60;
        int s = passTime % 60;

        // For passTime 75, m is 1 and s is 15, shown as 01 : 15. InvokeRepeating runs on scaled
        // time, so the count pauses when timeScale is 0.
        timeTestMesh.text = m.ToString("D" + 2) + " : " + s.ToString("D" + 2);
    }
}
