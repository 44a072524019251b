/*
 * Handles the pause button and the exits to the main menu. Toggling flips Time.timeScale between 1
 * and 0 and shows the pause panel with the current stage.
 */
using UnityEngine;
using UnityEngine.UI;
public class Stop_Control : MonoBehaviour {

    public GameObject PauseUI;
    public Text StageNum;
    LevelManager Level_Manager;
    void Start()
    {
        Level_Manager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StopControl()
    {
		// |timeScale - 1| maps 1 to 0 and 0 to 1. Any other scale, such as 0.5, stays 0.5, and the
		// panel is hidden.
		Time.timeScale = Mathf.Abs(Time.timeScale-1);
		if(Time.timeScale == 0.0f)
		{
			//the condition in which the game goes to pause mode
            PauseUI.SetActive(true);
			StageNum.text = "Stage:" + Level_Manager.Enemy_Generator_Control.Stage.ToString();
		}
		else
		{
			// when the game returns to resume mode
			PauseUI.SetActive(false);
		}
     }
    //回到主選單按鈕
    public void backToMain()
    {
        // Time is resumed first, so the result screen or the next scene doesn't start frozen.
        Time.timeScale = 1;
        PauseUI.SetActive(false);
        // Past level 0, the run ends through the level manager's result; otherwise it goes
        // straight to level 4 with SCENE 1.
        if (Level_Manager.LevelNum > 0)
        {
            Level_Manager.setGameResult(true);
        }
        else
        {
            Destroy(GameObject.Find("Deliverer"));
            PlayerPrefs.SetInt("SCENE", 1);
            Application.LoadLevel(4);
        }
    }
    public void backToMain_Stage1()
    {
        Destroy(GameObject.Find("Deliverer"));
        PlayerPrefs.SetInt( "SCENE", 1);
        Application.LoadLevel(4);
    }
    //遊戲閃退時執行
    public void OnApplicationQuit()
    {
		Time.timeScale = 0.0f;
        PauseUI.SetActive(true);
		// This shows the stage number minus one, unlike the pause toggle.
		StageNum.text = "Stage:" + (Level_Manager.Enemy_Generator_Control.Stage-1).ToString();
    }
}
