/*
 * Fades a translated login message and its background image in, holds it for MessageTime seconds,
 * then fades both out and disables itself. setMessage picks the text from the success or error
 * table and restarts the fade-in. Update drives the whole cycle with an accelerating blend factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginMessageDisplay : MonoBehaviour {
    public LngControl Lng;
    public Image ImageObj;
    public Text MessageText;

    public string[] errorMessageString;
    public string[] successMessageString;
        
    float Timer = 0;
    public float MessageTime;

    float s_Speed = 0;
    float Speed = 0;

    Color StartColor;
    Color TargetColor;

    void Start () {
        
    }

    void Update () {

        // The blend accelerates. s_Speed grows by 0.005 each frame and Speed adds it, so after n
        // frames Speed is 0.005·n(n+1)/2. That reaches 1 on frame 20 (0.005·210 = 1.05).
        s_Speed += 0.005f;
        Speed += s_Speed;

        ImageObj.color = Color.Lerp(StartColor, TargetColor, Speed);
        MessageText.color = Color.Lerp(StartColor, TargetColor, Speed);
        if (Speed >= 1f) {
            // Setting Speed past 1 holds the reached colour. The hold timer runs only while the
            // target is white, and a finished fade-out turns the component off.
            Speed = 1.1f;
            if (TargetColor == Color.clear) {
                this.enabled = false;
            }
            else {
                Timer += Time.deltaTime;
            }
        }
        // When the hold time passes, the blend is reset and the colours are swapped, so the same
        // ramp runs again toward clear.
        if (Timer > MessageTime) {
            print("Timer get");
            StartColor = Color.white;
            TargetColor = Color.clear;
            s_Speed = 0;
            Speed = 0;
            Timer = 0;
        }
    }

    /// <summary>
    /// test only.
    /// </summary>
    public void test(int Index) {
        setMessage(false, Index);
    }

    /// <summary>
    /// Index： carry message. 
    /// </summary>
    public void setMessage(bool IsSuccess, int Index) {
        // Re-enabling restarts Update, which a finished fade-out had switched off.
        this.enabled = true;

        Timer = 0;

        s_Speed = 0;
        Speed = 0;
        StartColor = Color.clear;
        TargetColor = Color.white;
         
        if (IsSuccess) {
            // An index past the end of the table falls back to a fixed error text, which is also
            // translated.
            if (Index < successMessageString.Length) {
                MessageText.text = Lng.Lng_translation(successMessageString[Index]);
            }
            else {
                print("ERROR_index:" + Index);
                MessageText.text = Lng.Lng_translation("錯誤的訊息調用顯示");
            }
        }
        else {
            if (Index < errorMessageString.Length) {
                MessageText.text = Lng.Lng_translation(errorMessageString[Index]);
            }
            else {
                print("ERROR_index:" + Index);
                MessageText.text = Lng.Lng_translation("錯誤的訊息調用顯示");
            }
        }
    }
}
