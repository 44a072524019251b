/*
 * Runs a two-option character choice screen, with options indexed 0 and 1. Click handlers call
 * chooseChar, which records the pick, brings that character forward, shows its text and button,
 * and starts Update sliding the two large pictures into place. LoadScene then stores the pick and
 * loads the next scene, once only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Choose : MonoBehaviour
{
    public Sprite[] BigChars;
    /// <summary>
    /// Index 0 and 1 line up with BigPic, BigChars and introtext; every use of 1 - index relies on
    /// these arrays having exactly two entries.
    /// </summary>
    private Transform[] MainChar = new Transform[2];
    private SpriteRenderer mask;
    private Text Introduction;
    private GameObject Btn;
    private SpriteRenderer[] BigPic = new SpriteRenderer[2];
    /// <summary>
    /// Holds -1 until chooseChar runs; Update reads it only after enableSlideIn is set, and that
    /// happens after index is assigned.
    /// </summary>
    private int index = -1;
    private string[] introtext = {
        "英雄世家的末裔，在和平期間英雄已經漸漸消失，是與正義為伍的血脈。",
        "新一代的新星英雄，在無盡塔出現後挺身而出，倍受人民愛戴。"
    };

    void Awake()
    {
        MainChar[0] = GameObject.Find("ChooseCanvas/Boy").transform;
        MainChar[1] = GameObject.Find("ChooseCanvas/Girl").transform;
        Introduction = GameObject.Find("ChooseCanvas/Text").GetComponent<Text>();
        mask = GameObject.Find("ChooseGroup/Fixed/Mask").GetComponent<SpriteRenderer>();
        BigPic[0] = GameObject.Find("ChooseGroup/BigPics/0").GetComponent<SpriteRenderer>();
        BigPic[1] = GameObject.Find("ChooseGroup/BigPics/1").GetComponent<SpriteRenderer>();
        Btn = GameObject.Find("ChooseCanvas/Button");
    }

    void Start()
    {


    }

    void Update()
    {
        if (enableSlideIn)
        {
            // Each frame covers 15% of the remaining distance, so the picture eases in: from x -7
            // toward -17.7, the first frame lands at -8.605. It never arrives exactly, so the
            // check below snaps both pictures once within 0.01.
            BigPic[index].transform.position = Vector3.Lerp(BigPic[index].transform.position, new Vector3(-17.7f, BigPic[index].transform.position.y, BigPic[index].transform.position.z), 0.15f);
            BigPic[1 - index].transform.position = Vector3.Lerp(BigPic[1 - index].transform.position, new Vector3(-7f, BigPic[1 - index].transform.position.y, BigPic[1 - index].transform.position.z), 0.15f);
            if (BigPic[index].transform.position.x <= -17.69f)
            {
                BigPic[index].transform.position = new Vector3(-17.7f, BigPic[index].transform.position.y, BigPic[index].transform.position.z);
                BigPic[1 - index].transform.position = new Vector3(-7f, BigPic[1 - index].transform.position.y, BigPic[1 - index].transform.position.z);
                enableSlideIn = false;
            }
        }
    }

    bool blockrepeatedloadingscene = false;
    public void LoadScene()
    {
        // The flag and the disabled Button keep repeated clicks from reporting, saving and
        // starting the load again.
        if(!blockrepeatedloadingscene)
        {
            Btn.GetComponent<Button>().enabled = false;
            StartCoroutine(DBIO.dbLoginTimes(1));
            Base64.saveEncrypted("CHARCHOOSE", index, 8, 7);
            Base64.saveEncrypted("DONTSAVE", 1, 38, 18);
            // Reads the stored character data, writes the chosen index into charNo and saves it
            // back.
            CharAttr tmp = Base64.loadChar(); tmp.charNo = index; Base64.saveChar(tmp);
			AnalyticsConrtorl.Report_Gender_Analytics(index == 0 ? 0 : 1);
            blockrepeatedloadingscene = true;
            PlayerPrefs.SetInt("SCENE", 3);
            Application.LoadLevelAsync(4);
        }

    }

    bool enableSlideIn = false;
    public void chooseChar(int _index)
    {
        MainChar[_index].position = new Vector3(MainChar[_index].position.x, MainChar[_index].position.y, -1.1f);
        MainChar[1 - _index].position = new Vector3(MainChar[1 - _index].position.x, MainChar[1 - _index].position.y, -0.1f);
        mask.enabled = true;
        Introduction.enabled = true;
        Introduction.text = introtext[_index];
        Btn.SetActive(true); BigPic[_index].sprite = BigChars[_index]; BigPic[1 - _index].sprite = BigChars[1 - _index];
        index = _index;
        enableSlideIn = true;
    }
}
