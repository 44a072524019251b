/*
 * Moves play to the next stage when the door is clicked. OnMouseDown hides the door, prepares the
 * stage, saves progress and starts a fade. Update waits for the fade controller to disable itself,
 * swaps the background, waits FadeDelay seconds, then starts the reverse fade and calls NextStage.
 * IsFading and IsNext carry the sequence across frames.
 */
using UnityEngine;

public class DoorClick : MonoBehaviour
{
    bool IsFading, IsNext;

    public LevelManager Level_Manager;

    float FadeDelay, FadeDelayTimer;

    public GameObject StopBtn, StopBtn_stage1;

    void Awake()
    {
        FadeDelay = 2.2f;
    }

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
        // The fade controller disabling itself is taken as the end of the fade. The background is
        // set again on every frame of the delay.
        if (!Level_Manager.Fade_Control.enabled && IsFading)
        {
            Level_Manager.BackGround_Control.setBackGround(Level_Manager.Enemy_Generator_Control.Attribute);
            FadeDelayTimer += Time.deltaTime;
            if (FadeDelayTimer > FadeDelay)
            {
                Level_Manager.Fade_Control.FadeAnim(5, false);
                IsFading = false;
                IsNext = true;
                FadeDelayTimer = 0f;
            }
        }
        // IsNext is set in the block above during the same Update, so NextStage runs in the same
        // frame the reverse fade starts.
        if (IsNext)
        {
            Level_Manager.NextStage();
            IsNext = false;
        }
    }
    
    public void OnMouseDown()
    {
		// Clicks are ignored when non-UI clicks are switched off or the game is paused with
		// timeScale at 0.
		if (GameObject.Find("Background").GetComponent<BackGroundControl>().enableNonUIClick && Time.timeScale>0 ) 
		{
			Level_Manager.BackGround_Control.hideDoorAndBusinessman ();
			Level_Manager.Enemy_Generator_Control.StageOperation ();
			Level_Manager.Enemy_Generator.enabled = true;
			Level_Manager.Fade_Control.FadeAnim (5, true);
			// The stored highest stage is only ever raised, never lowered.
			int Highest_Level_Num = Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14);
			int mStage = Level_Manager.Enemy_Generator_Control.Stage;
			if (Highest_Level_Num < mStage) {
				Base64.saveEncrypted ("HIGHESTLEVEL", mStage, 12, 14);
			}

			Level_Manager.Go_Back.SaveFightOverValue ();
			StartCoroutine(DBIO.dbAcc());
			StopBtn.SetActive (true);
			StopBtn_stage1.SetActive (false);
			IsFading = true;
			IsNext = false;
		}
    }

    //正常過關不會使用到，提供給DEBUG滑條
    public void SkipStage()
    {
        // This follows the same fade sequence as a click, but it does not enable the enemy
        // generator, save progress or change the buttons.
        if (GameObject.Find("Background").GetComponent<BackGroundControl>().enableNonUIClick && Time.timeScale > 0)
        {
            Level_Manager.BackGround_Control.hideDoorAndBusinessman();
            Level_Manager.Enemy_Generator_Control.StageOperation();
            Level_Manager.Fade_Control.FadeAnim(5, true);
            IsFading = true;
            IsNext = false;
        }
    }
}
