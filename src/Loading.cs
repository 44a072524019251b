/*
 * Loads the scene whose index is stored under the SCENE preference. When the stored DONTSAVE value
 * is nonzero, the database access in DBIO runs first, and an error leads to a forced close instead
 * of loading. Otherwise the database step is skipped and, unless the scene index is 5, a new
 * DONTSAVE value is stored before loading.
 */
using UnityEngine;
using LitJson;
using System.Collections;

public class Loading : MonoBehaviour {

    private TextMesh myTxt;
    private int scene_no;
    private bool enableLoadScene = false;
    private bool forcetoclose = false;
    private int progress = 0;
    private AsyncOperation async = null;
    // Use this for initialization
    void Awake()
    {
        scene_no = PlayerPrefs.GetInt("SCENE");        
    }
    IEnumerator Start()
    {
        print("DONTSAVE狀態=" + Base64.loadDecrypted("DONTSAVE", 38, 18));
        if (Base64.loadDecrypted("DONTSAVE", 38, 18) != 0)
        {
            // Waits for the whole database coroutine, so errorDetected is final before it is
            // checked.
            yield return StartCoroutine(DBIO.dbAcc());
            if (!DBIO.errorDetected)
            {
                StartCoroutine(LoadScene());
            }
            else
            {
                StartCoroutine(ForceToClose());
            }
        }
        else
        {
            print("Loading畫面進入主場景：不做資料庫更新動作");          
			if (scene_no != 5) {
				Base64.saveEncrypted("DONTSAVE", 11, 38, 18);
			}
			StartCoroutine(LoadScene());
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (DBIO.errorDetected)
        {
            if (forcetoclose)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    print("Quit");
                    Application.Quit();
                }
            }
        }

        if (enableLoadScene)//等Loading動畫播完後進到Game
        {
            StartCoroutine(LoadScene());
            enableLoadScene = false;
        }        
    }    
    IEnumerator ForceToClose()
    {//資料庫有問題
        // Shows the error popout, lets a click quit after 3 seconds, and quits by itself 7 seconds
        // after that.
        GameObject.Find("Canvas/popout").GetComponent<PopoutScale>().enablePopout("Loading");
        yield return new WaitForSeconds(3.0f);        
        forcetoclose = true;
        yield return new WaitForSeconds(7.0f);
        Application.Quit();
        yield return new WaitForSeconds(0.1f);
    }
    IEnumerator LoadScene()//呼叫載入模組
    {
        async = Application.LoadLevelAsync(scene_no); //載入場景用的函數
        yield return async;
    }

    /// <summary>
    /// Parses Data as a JSON object and returns the field named table as text.
    /// </summary>
    public string JsonText(string Data, string table)
    {
        return JsonMapper.ToObject(Data)[table].ToString();
    }
}
