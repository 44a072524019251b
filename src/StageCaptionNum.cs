/*
 * Shows the stage number as pooled digit sprites under NumGroup. Awake creates MaxNum inactive,
 * transparent digit objects, each with a StageNumFollow aimed at NumGroup and disabled.
 * setStageCaptionNum activates one per decimal digit, and setEnd hides them all again.
 */
using UnityEngine;

public class StageCaptionNum : MonoBehaviour {
    private LevelManager LevelMangaerScript;
    public Sprite[] NumImage;
    public SpriteRenderer StagNumImage;
    public GameObject NumObj;
    public GameObject NumGroup;
    public int MaxNum;
    public GameObject[] NumGroupPool;
    bool Fade;
    // Use this for initialization
    void Awake()
    {
        // MaxNum must be set before Awake runs; it caps how many digits can be shown.
        NumGroupPool = new GameObject[MaxNum];
        LevelMangaerScript = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        for (int i = 0; i < MaxNum; i++)
        {
            GameObject temp = Instantiate(NumObj, NumGroup.transform.position, Quaternion.identity) as GameObject;
            temp.transform.SetParent(NumGroup.transform);
            NumGroupPool[i] = temp;
            NumGroupPool[i].SetActive(false);
            NumGroupPool[i].GetComponent<StageNumFollow>().Target = NumGroup;
            NumGroupPool[i].GetComponent<StageNumFollow>().enabled = false;
            NumGroupPool[i].GetComponent<SpriteRenderer>().color = Color.clear;
        }
    }
    void Start()
    {
    }
    void Update()
    {
    }
    public void setStageCaptionNum(int Level)
    {
        string temp = Level.ToString();
        int iterator = 0;
        for (int i = 0; i < MaxNum; i++)
        {
            // A slot that is already active keeps its sprite but still counts toward the digits.
            if (!NumGroupPool[i].activeSelf)
            {
                // Digit i goes to slot i, 0.85 apart: level 12 puts 1 at NumGroup's x and 2 at x +
                // 0.85.
                NumGroupPool[i].transform.position = new Vector3(NumGroup.transform.position.x + ((i) * 0.85f), NumGroup.transform.position.y, NumGroup.transform.position.z);
                NumGroupPool[i].GetComponent<SpriteRenderer>().sprite = NumImage[temp[i] - 48];
                NumGroupPool[i].SetActive(true);
                NumGroupPool[i].GetComponent<StageNumFollow>().enabled = true;
            }
            iterator += 1;
            if (iterator >= temp.Length)
            {
                break;
            }
        }
    }
    public void StageAudioPlay()
    {
        LevelMangaerScript.audioScritp.SEPlayOneShot(Audio.Stage_79);
    }
    public void setEnd()
    {
        for (int i = 0; i < MaxNum; i++)
        {
            NumGroupPool[i].GetComponent<StageNumFollow>().enabled = false;
            // Set back to clear, so the next showing starts transparent, as after Awake.
            NumGroupPool[i].GetComponent<SpriteRenderer>().color = Color.clear;
            NumGroupPool[i].SetActive(false);
        }
    }
}
