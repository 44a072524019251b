/*
 * Fades every Image and Text under this object between clear and white while sliding the object
 * along x, using an accelerating blend. The three setters prime the start and end colours and
 * positions, then enable the component. Update advances the blend each frame and disables itself
 * once the blend passes 1. After a fade-out it also deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageMovie : MonoBehaviour {
    public float sSpeed;
    public float Speed;

    public Text[] TextObj;
    public Image[] ImageObj;

    Vector3 StartPosV3;
    Vector3 TargetPosV3;

    Color StartColor;
    Color TargetColor;

    void Awake() {
        // The lists are taken once here and include this object's own components; children added
        // later are not faded.
        ImageObj = GetComponentsInChildren<Image>();
        TextObj = GetComponentsInChildren<Text>();

        Speed = 0;
        // The component starts off, so nothing animates until a setter enables it.
        this.enabled = false;
    }

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        // Speed passes 1 on the 20th frame after a setter (0.005·20·21/2 = 1.05), so each
        // transition takes 20 frames whatever the frame time.
        sSpeed += 0.005f;
        Speed += sSpeed;

        for (int a = 0; a < TextObj.Length; a++) {
            TextObj[a].color = Color.Lerp(StartColor, TargetColor, Speed);
        }

        for (int a = 0; a < ImageObj.Length; a++) {
            ImageObj[a].color = Color.Lerp(StartColor, TargetColor, Speed);
        }

        // Only x changes; y and z were copied when the setter ran.
        transform.position = Vector3.Lerp(StartPosV3, TargetPosV3, Speed);
        // Speed slightly overshoots 1, but Color.Lerp and Vector3.Lerp clamp t, so the last frame
        // lands exactly on the targets.
        if (Speed > 1f) {
            this.enabled = false;
            if(TargetColor == Color.clear) {
                this.gameObject.SetActive(false);
            }
        }
    }

    public void setFadeInPos(float StartPos, float TargetPos) {
        Speed = 0;
        sSpeed = 0;
        // Fade-in reactivates an object that a fade-out hid. The fade-out setters do not do this,
        // so they only animate an object that is already active.
        this.gameObject.SetActive(true);
        for (int a = 0; a < TextObj.Length; a++) {
            TextObj[a].color = Color.clear;
        }

        for (int a = 0; a < ImageObj.Length; a++) {
            ImageObj[a].color = Color.clear;
        }

        StartColor = Color.clear;
        TargetColor = Color.white;

        StartPosV3 = new Vector3(StartPos, transform.position.y, transform.position.z);
        TargetPosV3 = new Vector3(TargetPos, transform.position.y, transform.position.z);

        this.enabled = true;
    }

    public void setFadeOutPos(float StartPos, float TargetPos) {
        Speed = 0;
        sSpeed = 0;
        for (int a = 0; a < TextObj.Length; a++) {
            TextObj[a].color = Color.white;
        }

        for (int a = 0; a < ImageObj.Length; a++) {
            ImageObj[a].color = Color.white;
        }

        StartColor = Color.white;
        TargetColor = Color.clear;

        StartPosV3 = new Vector3(StartPos, transform.position.y, transform.position.z);
        TargetPosV3 = new Vector3(TargetPos, transform.position.y, transform.position.z);

        this.enabled = true;
    }

    /// <summary>
    /// Positions are left untouched, so Update still lerps between the positions an earlier setter
    /// stored.
    /// </summary>
    public void setFadeOut() {
        Speed = 0;
        sSpeed = 0;
        for (int a = 0; a < TextObj.Length; a++) {
            TextObj[a].color = Color.white;
        }

        for (int a = 0; a < ImageObj.Length; a++) {
            ImageObj[a].color = Color.white;
        }

        StartColor = Color.white;
        TargetColor = Color.clear;
        
        this.enabled = true;
    }
}
