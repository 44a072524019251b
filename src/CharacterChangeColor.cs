/*
 * Runs timed color effects on the materials of the Renderer found under a SkeletonAnimation child.
 * The public starters (setBlink, ReadyColor, AttackColor, TransparentColor, MoribundColor,
 * ResetColor) set Color_Mode and some starting values, then enable the component. Update advances
 * the chosen effect each frame and, for the effects that end, disables the component again. Value,
 * targetTime, Timer and IsFlash are shared between the starters and Update, and a starter leaves
 * untouched any field it does not set. The starters use rend directly, so Start must have run
 * before any of them is called.
 */
using UnityEngine;

public class CharacterChangeColor : MonoBehaviour
{
    [HideInInspector]
    public Renderer rend;
    [HideInInspector]
    public float Value, targetTime, Timer;
    //fade:0 attack:1 flashing:2
    [HideInInspector]
    public int Color_Mode;
    /// <summary>
    /// In the flashing modes this picks which color the current phase shows, and it flips at the
    /// end of each phase.
    /// </summary>
    [HideInInspector]
    public bool IsFlash;

    void Start()
    {
        // Takes the first Renderer below the first SkeletonAnimation in the children; this throws
        // if either is absent.
        rend = GetComponentInChildren<SkeletonAnimation>().gameObject.GetComponentInChildren<Renderer>();
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].shader = Shader.Find("Spine/SkeletonGhost");
        }
    }

    void Update()
    {
        // Unity's bool conversion of the renderer is false once it is missing or destroyed, so no
        // mode runs then.
        if (rend)
        {
            // Modes 3 (flicker toward clear) and 4 (red pulse) are handled below as well. Any
            // other value, such as ResetColor's -1, falls to default.
            switch (Color_Mode)
            {
                //blink
                case 0:
                    // The fade falls by 0.05 per frame, not per second, so from setBlink's 1 it
                    // reaches 0 after 20 frames, whatever the frame rate.
                    Value = Value - 0.05f;
                    for (int i = 0; i < rend.materials.Length; i++)
                    {
                        rend.materials [i].SetFloat("_TextureFade", Value);
                    }
                    // ResetColor re-enables the component with mode -1 right after it is disabled
                    // here, so on the next frame the default branch paints white and then stops.
                    if (Value <= 0)
                    {
                        Value = 0;
                        this.enabled = false;
                        ResetColor();
                    }
                    break;
                //combat
                case 1:
                    // Attack mode keeps writing red every frame and has no end of its own; another
                    // starter must switch it out.
                    for (int i = 0; i < rend.materials.Length; i++)
                    {
                        rend.materials [i].color = Color.red;
                    }
                    break;
                //prepared
                case 2:
                    // Phases alternate red and white, and each switch shrinks targetTime by 15%
                    // toward 0. From ReadyColor's 0.2 the phases run 0.2, 0.17, 0.1445 s and so
                    // on, so the flashing speeds up. Once a phase is shorter than a frame, every
                    // frame is its own phase.
                    Value = Value + Time.deltaTime;
                    if (Value < targetTime)
                    {
                        if (IsFlash)
                        {
                            for (int i = 0; i < rend.materials.Length; i++)
                            {
                                rend.materials [i].color = Color.red;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < rend.materials.Length; i++)
                            {
                                rend.materials [i].color = Color.white;
                            }
                        }
                    }
                    else
                    {
                        Value = 0.0f;
                        // Lerp toward 0 by 0.15 is the same as targetTime × 0.85.
                        targetTime = Mathf.Lerp(targetTime, 0f, 0.15f);
                        IsFlash = !IsFlash;
                        // 0.2 × 0.85^n drops below 1e-6 after about 76 switches, and the effect
                        // then ends through ResetColor.
                        if (targetTime < 0.000001f)
                        {
                            targetTime = 0f;
                            this.enabled = false;
                            ResetColor();
                        }
                    }
                    break;
                case 3:
                    // TransparentColor sets neither Value nor targetTime. The first phase
                    // therefore lasts for whatever targetTime was left, which is 0 after
                    // ResetColor, and so that phase ends on the first frame. Every later phase
                    // lasts 0.15 s.
                    Value = Value + Time.deltaTime;
                    Timer = Timer + Time.deltaTime;
                    if (Value < targetTime)
                    {
                        if (IsFlash)
                        {
                            for (int i = 0; i < rend.materials.Length; i++)
                            {
                                // Each frame moves the color 15% of the way to clear, so alpha is
                                // 0.85^n after n frames. After 9 frames, roughly 0.15 s at 60 fps,
                                // it is about 0.23.
                                rend.materials [i].color = Color.Lerp(rend.materials [i].color, Color.clear, 0.15f);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < rend.materials.Length; i++)
                            {
                                rend.materials [i].color = Color.Lerp(rend.materials [i].color, Color.white, 0.15f);
                            }
                        }
                    }
                    else
                    {
                        Value = 0.0f;
                        targetTime = 0.15f;
                        IsFlash = !IsFlash;
                    }
                    // TransparentColor sets Timer back to 0, so each call flickers for three
                    // seconds.
                    if (Timer > 3.0f)
                    {
                        targetTime = 0f;
                        this.enabled = false;
                        ResetColor();
                    }
                    break;
                case 4:
                    // This works like mode 3 but pulses toward red with 0.25 s phases. It has no
                    // time limit and runs until another starter changes the mode. Its first phase
                    // again uses the leftover targetTime and IsFlash.
                    Value = Value + Time.deltaTime;
                    if (Value < targetTime)
                    {
                        if (IsFlash)
                        {
                            for (int i = 0; i < rend.materials.Length; i++)
                            {
                                rend.materials [i].color = Color.Lerp(rend.materials [i].color, Color.red, 0.15f);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < rend.materials.Length; i++)
                            {
                                rend.materials [i].color = Color.Lerp(rend.materials [i].color, Color.white, 0.15f);
                            }
                        }
                    }
                    else
                    {
                        Value = 0.0f;
                        targetTime = 0.25f;
                        IsFlash = !IsFlash;
                    }
                    break;
                //default
                default:
                    // This is reached after ResetColor (mode -1) or with any unlisted mode: it
                    // paints white once and stops updating.
                    for (int i = 0; i < rend.materials.Length; i++)
                    {
                        rend.materials [i].color = Color.white;
                    }
                    this.enabled = false;
                    break;
            }
        }
    }

    public void setBlink()
    {
        Color_Mode = 0;
        this.enabled = true;
        // The fade value is written at once so the character does not show unfaded for the frame
        // before Update runs.
        Value = 1f;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].SetFloat("_TextureFade", Value);
        }
    }
    
    public void ReadyColor()
    {
        this.enabled = true;
        // Mode 2 never touches _TextureFade, so a blink still in progress is cleared first, or it
        // would freeze partly faded.
        if (Color_Mode == 0)
        {
            for (int i = 0; i < rend.materials.Length; i++)
            {
                rend.materials [i].SetFloat("_TextureFade", 0);
                rend.materials [i].color = Color.white;
            }
        }
        Value = 0.0f;
        // The first phase is red and lasts 0.2 s.
        IsFlash = true;
        targetTime = 0.2f;
        Color_Mode = 2;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].color = Color.white;
        }
    }
    
    public void ResetColor()
    {
        // Mode -1 routes the next Update into the default branch. Enabling the component is what
        // lets that final white pass happen when this is called while the component is disabled.
        Color_Mode = -1;
        this.enabled = true;
        // Clearing targetTime makes the first phase of a later mode 3 or 4 end on its first frame.
        targetTime = 0;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].SetFloat("_TextureFade", 0);
            rend.materials [i].color = Color.white;
        }
    }

    public void AttackColor()
    {
        // The red is applied at once here, and Update keeps reapplying it for as long as the mode
        // stays 1.
        Color_Mode = 1;
        this.enabled = true;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].color = Color.red;
        }
    }

    public void TransparentColor()
    {
        Color_Mode = 3;
        this.enabled = true;
        // Only Timer is reset, so each call restarts the three-second window while keeping the
        // current phase state.
        Timer = 0;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].color = Color.white;
        }
    }

    public void MoribundColor()
    {
        // Value, targetTime and IsFlash carry over from whatever ran before, which decides how
        // long the first pulse phase lasts and its color.
        Color_Mode = 4;
        this.enabled = true;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            rend.materials [i].color = Color.white;
        }
    }

    public void setStiffTime()
    {
    }

}
