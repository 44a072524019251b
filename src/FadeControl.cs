/*
 * Fades a full-screen Image overlay, either by fill amount with a chosen fill method (modes 0–4)
 * or by colour between clear and black (mode 5). FadeAnim starts a fade: it resets the easing,
 * sets the mode and blocks player input. Update then advances each frame until Speed passes 1. A
 * fade toward 0 hides the overlay and returns control to the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeControl : MonoBehaviour
{
    public int FadeMode = 0;
    Image FadeView;
    public float TargetValue;
    public float Speed;
    public float _speed;

    // Use this for initialization
    void Awake()
    {
        FadeView = GetComponent<Image>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The step grows each frame, so the fade speeds up: the first two frames give Speed 0.003
        // and 0.008.
        _speed += 0.002f;
        Speed += 0.001f + _speed;

        if (FadeMode != 5)
        {
            // It starts from the opposite end, so TargetValue 1 fills up from 0 and TargetValue 0
            // empties from 1.
            FadeView.fillAmount = Mathf.Lerp(Mathf.Abs(TargetValue - 1), TargetValue, Speed);
        }
        else
        {
            if (TargetValue == 1)
            {
                FadeView.color = Color.Lerp(Color.clear, Color.black, Speed);
            }
            else if (TargetValue == 0)
            {
                FadeView.color = Color.Lerp(Color.black, Color.clear, Speed);
            }
        }

        if (Speed > 1)
        {
            if (TargetValue == 0)
            {
                this.gameObject.SetActive(false);

                GameObject Player = GameObject.Find("View/Player");
                Player.GetComponent<Player_Control>().enabled = true;
            }

            this.enabled = false;
        }
    }

    public void SetupMode(int Mode)
    {
        FadeMode = Mode;
        // Each mode starts from a whole black overlay, whatever the last fade of the other kind
        // left.
        FadeView.fillAmount = 1;
        if (Mode != 5)
            FadeView.color = Color.black;

        switch (Mode)
        {
            case 0:
                FadeView.fillMethod = Image.FillMethod.Horizontal;
                break;
            case 1:
                FadeView.fillMethod = Image.FillMethod.Radial180;
                break;
            case 2:
                FadeView.fillMethod = Image.FillMethod.Radial360;
                break;
            case 3:
                FadeView.fillMethod = Image.FillMethod.Radial90;
                break;
            case 4:
                FadeView.fillMethod = Image.FillMethod.Vertical;
                break;
            case 5:
                break;
        }
    }

    public void FadeAnim(int Mode, bool TargetFad)
    {
        // Update switches the component off when a fade ends, so a new fade must switch it back
        // on.
        this.enabled = true;
        this.gameObject.SetActive(true);

        Speed = 0;
        _speed = 0;

        SetupMode(Mode);
        TargetValue = TargetFad ? 1 : 0;

        GameObject Player = GameObject.Find("View/Player");
        Player.GetComponent<Player_Control>().enabled = false;
    }
}
