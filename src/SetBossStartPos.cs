using UnityEngine;

public class SetBossStartPos : MonoBehaviour {

    public Vector3 TargetPos;
    void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	    // Forces the position once, on the first frame where it differs, then stops updating.
	    if(this.transform.position != TargetPos)
        {
            this.transform.position = TargetPos;
            this.enabled = false;
        }
	}
}
