/*
 * Shows a translated message over two background images, then fades all three out and deactivates
 * the object. DisplayMsg activates the object and resets the timer and the opaque colours. Update
 * waits displayTime seconds, then blends each colour toward transparent every frame by the fade
 * coefficient.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageDisplay : MonoBehaviour {
    public LngControl Lng;

    private Text Msg;
    private Image[] bgs = new Image[2];

    private bool enableFading;
    private float fadeCoe, timer, exceededTime;
    /// <summary>
    /// DisplayMsg sets every colour to opaque white, so blending toward this white only lowers the
    /// alpha.
    /// </summary>
    private Vector4 transparent = new Vector4(1, 1, 1, 0);

    private void Awake() {
        for (int i = 0; i < 2; i++) {
            bgs[i] = GameObject.Find("UGUI/Message/BG/" + i).GetComponent<Image>();
        }
        Msg = GameObject.Find("UGUI/Message/Text").GetComponent<Text>();
    }
    // Use this for initialization
    void Start () {
        // Starting hidden means Update does not run until DisplayMsg activates the object.
        this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if (enableFading) {
            timer += Time.deltaTime;
            if (timer >= exceededTime) {
                // With coefficient 0.15 the alpha drops to 85% each frame. From 1 it falls to 0.05
                // or below after 19 frames (0.85^19 ≈ 0.046). At that point everything snaps clear
                // and the object turns off.
                Msg.color = Vector4.Lerp(Msg.color, transparent, fadeCoe);
                // Each background fades from its own colour at the text's rate, so all three share
                // one alpha.
                bgs[0].color = Vector4.Lerp(bgs[0].color, transparent, fadeCoe);
                bgs[1].color = Vector4.Lerp(bgs[1].color, transparent, fadeCoe);
                if (Msg.color.a <= 0.05f) {
                    bgs[1].color = bgs[0].color = Msg.color = transparent;
                    enableFading = false;
                    timer = 0f;
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// A call during a fade restarts it, because the timer, text and colours are all reset.
    /// </summary>
    public void DisplayMsg(string msg, float displayTime, float _fadeCoe) {
        this.gameObject.SetActive(true);
        enableFading = true;
        exceededTime = displayTime;
        timer = 0;
        Msg.text = Lng.Lng_translation(msg);
        fadeCoe = _fadeCoe;
        bgs[1].color = bgs[0].color = Msg.color = Vector4.one;//Restore transparency
    }

    /// <summary>
    /// Behaves like the other overload with the fade coefficient fixed at 0.15.
    /// </summary>
    public void DisplayMsg(string msg, float displayTime) {
        this.gameObject.SetActive(true);
        enableFading = true;
        exceededTime = displayTime;
        timer = 0;
        Msg.text = Lng.Lng_translation(msg);
        fadeCoe = 0.15f;
        bgs[1].color = bgs[0].color = Msg.color = Vector4.one;//Restore transparency
    }
}
