using UnityEngine;

public class GameTimeController : MonoBehaviour {

    public tk2dTextMesh timeTestMesh;
    private int passTime_test = 0;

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

        passTime_test += 1;
        GameManager.Single.ConsumeTime = passTime_test;

        int m = passTime_test / 60;
        int s = passTime_test % 60;
        string gt = m.ToString("D" + 2) + " : " + s.ToString("D" + 2);

        timeTestMesh.text = gt;
    }
}
