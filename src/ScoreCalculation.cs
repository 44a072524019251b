/*
 * Computes and shows the end-of-stage score. setTotalScore stores gold, level, kills and combo,
 * derives the bonuses and sends the total to the coin counter as its new target. The setScore
 * methods then start each ScoreDisPlay slot counting: slots 0 to 4 for the bonuses and total, 5
 * and 6 for the reached and best level. A click jumps every slot to its final number, shows the
 * prompt and disables this script.
 */
using UnityEngine;
using System.Collections;

public class ScoreCalculation : MonoBehaviour {

    public ScoreDisPlay[] ScoreDisPlayGroup;
    public int          GoldBonus;
    int            tempGold;
    public int          LevelBonus;
    int            tempLevel;
    public int          KillBonus;
    int            tempKill;
    public int          ComboBonus;
    int            tempCombo;
    public int          TotalScore;
    CoinDisplay Coin_Display;
    public GameObject StageCaption;
    public GameObject NewLevelCaption;
    public GameObject TapToContinue;
    void Start()
    {
        Coin_Display = GameObject.Find("UI/Money_Text").GetComponent<CoinDisplay>();
    }
    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonDown(0))
        {
            print("skip!!!");
            ScoreDisPlayGroup[0].setEndNum(GoldBonus);
            ScoreDisPlayGroup[1].setEndNum(LevelBonus);
            ScoreDisPlayGroup[2].setEndNum(KillBonus);
            ScoreDisPlayGroup[3].setEndNum(ComboBonus);
            ScoreDisPlayGroup[4].setEndNum(TotalScore);
            // Read before setHighestLevel may overwrite it, so slot 6 ends on the record from
            // before this stage.
            int HighestLevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
            setHighestLevel();
            showStageNum();
            // Set after showStageNum, which starts both slots counting again.
            ScoreDisPlayGroup[5].setEndNum(tempLevel);
            ScoreDisPlayGroup[6].setEndNum(HighestLevel);
            TapToContinue.SetActive(true);
            GetComponent<Animator>().SetTrigger("end");
            enabled = false;
        }
	}
	public void setScoreGold()
	{
		ScoreDisPlayGroup [0].setTargetNum (GoldBonus);
		print("GoldBonus:" + GoldBonus);
	}
	public void setScoreLevel()
	{
		 ScoreDisPlayGroup[1].setTargetNum(LevelBonus);
        print("LevelBonus:" + LevelBonus);
    }
	public void setScoreKill()
	{
		 ScoreDisPlayGroup[2].setTargetNum(KillBonus);
		print("KillBonus:" + KillBonus);
	}
	public void setScoreCombo()
	{
		 ScoreDisPlayGroup[3].setTargetNum(ComboBonus);
		print("ComboBonus:" + ComboBonus);
	}
	public void setScoreTotal()
	{
		 ScoreDisPlayGroup[4].setTargetNum(TotalScore);
		print("TotalScore:" + TotalScore);
	}
	public void setLevelCurrent()
	{
		ScoreDisPlayGroup[5].setTargetNum(tempLevel);
			print("TotalScore:" + TotalScore);
	}
	public void setHighestLevel()
	{
        int HighestLevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
        // Only a higher level replaces the stored record and shows the new-record caption; slot 6
        // still counts to the record read before saving.
        if (HighestLevel < tempLevel)
        {
            Base64.saveEncrypted("HIGHESTLEVEL", tempLevel, 12, 14);
            showNewLevelCaption();
        }
        ScoreDisPlayGroup[6].setTargetNum(HighestLevel);
		print("TotalScore:" + TotalScore);    
        // Each call starts its own 2.2 second timer for the prompt.
        StartCoroutine(showTapToContinue(2.2f));
    }
    public void showStageNum()
    {
        StageCaption.SetActive(true);
        setLevelCurrent();
        setHighestLevel();
    }
    public void showNewLevelCaption()
    {
        NewLevelCaption.SetActive(true);
    }

    IEnumerator showTapToContinue(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        TapToContinue.SetActive(true);
    }
    public void setTotalScore(int Gold, int Level, int Kill , int _ComboBonus )
	{
		tempGold = Gold;
		// Calculation overwrites the Bonus fields; the temp fields keep the raw inputs.
		GoldBonus = Gold;
		tempLevel = Level;
		LevelBonus = Level;
		tempKill = Kill;
		KillBonus = Kill;
		tempCombo = _ComboBonus;
		ComboBonus = _ComboBonus;
		Calculation ();
	}
	/// <summary>
	/// Bonuses are shares of gold rounded up: Gold 150, Level 3, Kill 7 and Combo 5 give 5, 2 and 8
	/// (from 4.5, 1.05 and 7.5), for a total of 165.
	/// </summary>
	void Calculation()
	{
		GoldBonus = tempGold;
		LevelBonus = (int)Mathf.Ceil(tempLevel * 0.01f * GoldBonus);
		KillBonus = (int)Mathf.Ceil(tempKill * 0.001f * GoldBonus);
		ComboBonus = (int)Mathf.Ceil(tempCombo * 0.01f * GoldBonus);
		TotalScore = GoldBonus + LevelBonus + KillBonus + ComboBonus ;
		Coin_Display.setCoin (TotalScore);
	}
}
