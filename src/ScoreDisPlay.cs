/*
 * Counts a TextMesh number up to a target, one step per frame, and speeds up on large gaps.
 * setTargetNum restarts from zero, and setEndNum shows the value at once.
 */
using UnityEngine;

public class ScoreDisPlay : MonoBehaviour {

    [HideInInspector]
    public int CurrentNum;

    [HideInInspector]
    public int TargetNum;

    TextMesh MyTxt;
    int speed = 1;

    void Awake()
    {
	    MyTxt = GetComponent<TextMesh>();
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        if(CurrentNum < TargetNum)
        {
            // While more than 100 remain, the step grows by 1 each frame (1, 2, 3…), then drops
            // back to 1 for the final stretch. Any overshoot is clamped below.
            CurrentNum += speed;
            MyTxt.text = CurrentNum.ToString();
            if(TargetNum - CurrentNum > 100)
            {
                speed += 1;
            }else
            {
                speed = 1;
            }
        }else if (CurrentNum > TargetNum)
        {
            // Reached when a fast step overshoots: snaps to the target and stops updating. Landing
            // exactly on the target leaves the script enabled but idle.
            CurrentNum = TargetNum;
            MyTxt.text = CurrentNum.ToString();
            this.enabled = false;
        }
        
	}

    public void setTargetNum(int Value)
    {
        // Fetched here too, so the text can be set even if Awake has not run yet.
        MyTxt = GetComponent<TextMesh>();
        this.enabled = true;
        TargetNum = Value;
        CurrentNum = 0;
        MyTxt.text = CurrentNum.ToString();
        speed = 1;
    }

    public void setEndNum(int Value)
    {
        MyTxt = GetComponent<TextMesh>();
        this.enabled = true;
        TargetNum = Value;
        CurrentNum = Value;
        MyTxt.text = CurrentNum.ToString();
        speed = 1;
    }
    
}
