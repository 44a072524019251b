/*
 * Counts consecutive hits and shows or hides the combo display through the Animator triggers
 * "show" and "hide". The count is reset after 3.5 s without another AddCombo.
 */
using UnityEngine;

public class Combo : MonoBehaviour
{
    public Animator ComboAnim;
    int ComboNum;
    float ComboTimer;

    void Awake()
    {
        ComboAnim = GetComponent<Animator>();
        ComboNum = 0;
    }

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
        // No time is counted while the combo is empty, so the timer cannot expire with nothing to
        // show.
        if (ComboNum > 0)
        {
            ComboTimer += Time.deltaTime;
            
            if (ComboTimer >= 3.5f)
            {
                RestCombo();
            }
        }
    }

    public void RestCombo()
    {
        ComboNum = 0;
        ComboTimer = 0f;
        ComboAnim.SetTrigger("hide");
    }
    public void AddCombo()
    {
        ComboNum++;
        // Resetting the timer on each hit keeps the combo alive as long as hits come less than 3.5
        // s apart.
        ComboTimer = 0f;
        ComboAnim.SetTrigger("show");
    }
}
