using UnityEngine;
using System.Collections;

public class TestGoBack : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        //Unity_UID
        print("punishing player 1000000");
        // Waits for dbPunish to finish before the second message prints.
        yield return StartCoroutine(DBIO.dbPunish("1000000"));
        print("player 1000000 punished");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
