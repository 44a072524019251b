/*
 * Offers a rewarded video that skips ahead in floors. The button shows only once the saved highest
 * level reaches 20, and its label offers floor highest-10. A tap plays the ad. When the ad
 * finishes, the level manager and enemy generator are set to that floor, the door's DoorClick
 * skips the stage, this button hides, and the regular pause button replaces the stage-one button.
 * startDoor and SkipStage make the same jump without an ad; startDoor goes to half the highest
 * level.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAds : MonoBehaviour
{
    TextMesh tm;
    public UnityEngine.UI.InputField TT;
    public GameObject StopBtn, StopBtn_stage1;
    public LngControl Lng_Control;
    public bool testmode = true;
    void Awake()
    {
		tm = GameObject.Find("UnityAds/text").GetComponent<TextMesh> ();
        int HighestLevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
        // For example, a highest level of 19 hides the button, and 25 labels it floor 15.
        if (HighestLevel < 20) this.gameObject.SetActive(false);
        else
        {
            tm.text = Lng_Control.Lng_translation("觀看影片直達") + "\n" + Mathf.Floor(HighestLevel - 10).ToString("f0") + Lng_Control.Lng_translation("樓");
        }
        // testmode re-activates the object even when the level check above deactivated it.
        if (testmode)
        {
            TT.gameObject.SetActive(true);
            this.gameObject.SetActive(true);
        }
    }

    void Start () {
		// Start sets the label even when Awake skipped it; for example, a highest level of 5 with
		// testmode on shows floor -5.
		tm.text = Lng_Control.Lng_translation ("觀看影片直達") + "\n" + Mathf.Floor (Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14) - 10).ToString ("f0") + Lng_Control.Lng_translation ("樓");
	}

    void OnMouseDown()
    {
        ShowRewardedAd();
    }

    public void ShowRewardedAd()
    {
        // If no rewarded ad is loaded yet, the tap does nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult runs when the ad ends, with Finished, Skipped or Failed.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                AnalyticsConrtorl.Report_UnityAds_Analytics(1);
                int HighestLevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
                LevelManager LevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
                // Mathf.Floor on an int difference leaves it unchanged; for example, a highest
                // level of 30 sets both to 20.
                LevelManager.LevelNum = (int)Mathf.Floor(HighestLevel - 10);
                LevelManager.Enemy_Generator_Control.Stage = (int)Mathf.Floor(HighestLevel - 10);
                // A non-empty input field overrides the stage. int.Parse throws on non-numeric
                // text, before the door skip runs.
                string stageText = TT.text;
                if (stageText.Length < 1) { stageText = Mathf.Floor(HighestLevel - 10).ToString();  }
                int stageNum = int.Parse(stageText);
                LevelManager.Enemy_Generator_Control.Stage = stageNum;
                LevelManager.Enemy_Generator.randomType();
                GameObject back = GameObject.Find("Background");
                BackGroundControl Bg_Control = back.GetComponent<BackGroundControl>();
                // The door skip is reached through the Background object's door renderer, so that
                // object and its DoorClick must exist.
                DoorClick DC = Bg_Control.Door.gameObject.GetComponent<DoorClick>();
                DC.SkipStage();
                this.gameObject.SetActive(false);
                StopBtn.SetActive(true);
                StopBtn_stage1.SetActive(false);
                TT.gameObject.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void startDoor()
    {
        int HighestLevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
        LevelManager LevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        // HighestLevel / 2 is integer division before Floor; for example, 25 gives 12.
        LevelManager.LevelNum = (int)Mathf.Floor(HighestLevel / 2);
        LevelManager.Enemy_Generator_Control.Stage = LevelManager.LevelNum;
        LevelManager.Enemy_Generator.randomType();
        GameObject back = GameObject.Find("Background");
        BackGroundControl Bg_Control = back.GetComponent<BackGroundControl>();
        DoorClick DC = Bg_Control.Door.gameObject.GetComponent<DoorClick>();
        DC.SkipStage();
        this.gameObject.SetActive(false);
        StopBtn.SetActive(true);
        StopBtn_stage1.SetActive(false);
    }

    public void SkipStage()
    {
        int HighestLevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
        LevelManager LevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        LevelManager.LevelNum = (int)Mathf.Floor(HighestLevel - 10);
        LevelManager.Enemy_Generator_Control.Stage = (int)Mathf.Floor(HighestLevel - 10);
        // Here the input field is read only when testmode is on, whereas the ad path above reads
        // it in every case.
        if (testmode)
        {
            string stageText = TT.text;
            if (stageText.Length < 1) { stageText = Mathf.Floor(HighestLevel - 10).ToString(); }
            int stageNum = int.Parse(stageText);
            LevelManager.Enemy_Generator_Control.Stage = stageNum;
        }
        LevelManager.Enemy_Generator.randomType();
        GameObject back = GameObject.Find("Background");
        BackGroundControl Bg_Control = back.GetComponent<BackGroundControl>();
        DoorClick DC = Bg_Control.Door.gameObject.GetComponent<DoorClick>();
        DC.SkipStage();
        this.gameObject.SetActive(false);
        StopBtn.SetActive(true);
        StopBtn_stage1.SetActive(false);
        TT.gameObject.SetActive(false);
    }
}
