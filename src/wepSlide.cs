/*
 * Lets the weapon list be dragged vertically with the mouse and keeps it in step with a UI slider.
 * A drag starts in OnMouseDown; Update then moves the object by the mouse's world-space y change
 * each frame until the button is released. Position and slider value map linearly as y = -0.25 +
 * 77·value, so value 0.5 gives y 38.25. The y position is clamped between topBoarder and
 * bottomBoarder every frame, whether or not a drag is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class wepSlide : MonoBehaviour
{
    bool ensureOnMouseDown = false;

    Vector3 originalPos;
    Vector3 mousePos;
    float originalYPos;
    float mouseYPos;
    float diff;
    float targetYPos;

    public float topBoarder;
    public float bottomBoarder;

    bool correctPos = false;

    Slider BSSlider;



    bool enableSlide = true;
    void Awake()
    {
        BSSlider = GameObject.Find("UGUI/Blacksmith/Slider").GetComponent<Slider>();
    }

    void Start()
    {
    }

    void Update()
    {
        if (enableSlide)
        {
            if (ensureOnMouseDown)
            {
                if (Input.GetMouseButton(0))
                {
                    // Inverse of dragSlider's mapping, since 79.5 - 2.5 is 77; it is computed
                    // before this frame's move, so the slider lags by one frame.
                    BSSlider.value = (this.transform.position.y + 0.25f) / (79.5f - 2.5f);
                    mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    mouseYPos = mousePos.y;
                    diff = mouseYPos - originalYPos;
                    this.transform.position += new Vector3(0, diff, 0); //鼠標位置差值,每一幀都會呼叫   
                    // Storing this frame's mouse y makes the next move relative to it rather than
                    // to the drag start.
                    originalYPos = mouseYPos;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    ensureOnMouseDown = false;
                }
            }
        }

        // topBoarder acts as the lowest allowed y and bottomBoarder as the highest.
        if (this.transform.position.y <= topBoarder)
        {
            this.transform.position = new Vector3(this.transform.position.x, topBoarder, this.transform.position.z);
        }
        else if (this.transform.position.y >= bottomBoarder)
        {
            this.transform.position = new Vector3(this.transform.position.x, bottomBoarder, this.transform.position.z);
        }
    }


    void OnMouseDown()
    {
        ensureOnMouseDown = true;
        originalPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        originalYPos = originalPos.y;
    }

    public void dragSlider()
    {
        float finalLoc = -0.25f + 77f * BSSlider.value;
        this.transform.position = new Vector3(this.transform.position.x, finalLoc, this.transform.position.z);
    }
}
