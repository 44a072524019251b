/*
 * Runs the title screen. Once the player is logged in, a tap plays a sound and starts a coroutine
 * that asks the server how many times this player has logged in, then picks the starting scene.
 * The count comes from two requests: one fetches the server time, and a signed member-info request
 * follows. A count of zero gives one start; any other result, including a failed lookup that
 * leaves the count at -1, gives the other.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using LitJson;
public class StartScene : MonoBehaviour {
    public AudioManager Audio_Manager;
    public LoginControl Login_Control;

    /// <summary>
    /// -1 means unknown; only a successful server answer replaces it.
    /// </summary>
    int loginTimes = -1;
    bool starting;

    void Awake() {
        // Keeps the game updating while the app is unfocused, so the coroutine's network waits
        // continue.
        Application.runInBackground = true;
    }

	// Use this for initialization
	void Start () {
        Audio_Manager = GameObject.Find("AudioSource").GetComponent<AudioManager>();
	}
    // Update is called once per frame
    void Update()
    {
        // A tap starts the game only after login, and only once.
        if (Input.GetMouseButtonDown(0) && Login_Control.IsLogin == true && !starting)
        {
            starting = true;
            Audio_Manager.SEPlayOneShot(88);
            StartCoroutine(StartGame());
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    IEnumerator StartGame() {
        //開始遊戲
        Base64.saveEncrypted("DONTSAVE", 0, 38, 18);
        // Waits for the whole lookup, both requests included, before choosing a scene.
        yield return StartCoroutine(getLoginTimesViaDb());
        // Both branches load level 4 and differ in the SCENE value stored, 5 or 1. The second
        // branch also destroys the Deliverer object and sets NONFIRSTPLAY.
        if (loginTimes == 0) {
            PlayerPrefs.SetInt("SCENE", 5);

            Application.LoadLevel(4);
        } else {
            Destroy(GameObject.Find("Deliverer"));
            PlayerPrefs.SetInt("NONFIRSTPLAY", 1);
            PlayerPrefs.SetInt("SCENE", 1);

            Application.LoadLevel(4);
        }
        yield return null;
    }
    
    //從後台獲得是否要 GoBack 到一般模式
    IEnumerator getLoginTimesViaDb() {
        WWW getTime = new WWW("http://games.gameserver.example/timestamp/");
        yield return getTime;

        // The server time is signed into the request; without it the count stays unknown.
        long epoch;
        if (!Int64.TryParse(getTime.text, out epoch))
        {
            Debug.Log("Error occured. Can't get the server time");
            yield break;
        }
        string uid = Base64.DecryptedToString("UID", 8, 4);
        // The signature is the MD5 of the app id, uid and epoch joined as text, so all three must
        // match the values placed in the URL.
        string sign = Base64.Md5Sum(Base64.AppID + uid + epoch);
        string url = "http://games.gameserver.example/api/YOUR_APP_ID/?MemberInfo-YOUR_APP_ID-" + uid + "-" + epoch + "-" + sign + ".html";
        WWW w = new WWW(@url);
        yield return w;

        // A body not starting with "{" is treated as no answer.
        JsonData json = w.text.StartsWith("{") ? JsonMapper.ToObject(w.text) : null;
        string tmp = json != null && json.ContainsKey("LoginTimes") ? json["LoginTimes"].ToString() : null;
        // No answer or an empty LoginTimes value leaves loginTimes unchanged.
        if (tmp == null || tmp == string.Empty)
        {
            Debug.Log("Error occured. Can't get LoginTimes data");
        }
        else
        {
            // int.Parse throws if LoginTimes isn't numeric text, which ends the coroutine.
            loginTimes = int.Parse(tmp);
            print("get login times ="+loginTimes);
        }
    }

}
