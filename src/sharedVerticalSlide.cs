/*
 * Lets an object be dragged up and down with the mouse and keeps a Slider in step with its height.
 * OnMouseDown starts a drag, Update follows the pointer while the button is held and clamps to the
 * optional borders, and dragSlider moves the object to match the slider.
 */
using UnityEngine;
using UnityEngine.UI;


public class sharedVerticalSlide : MonoBehaviour
{
    bool ensureOnMouseDown = false;
    private Vector3 originalPos;
    private Vector3 mousePos;
    private float originalYPos, mouseYPos;
    private float diff;
    private float targetYPos;
    public Slider SliderBar;
    public float CurrentYPos;
    public bool enableTopBoarder = false, enableBottomBoarder = false;
    public float topBoarder, bottomBoarder;
    bool correctPos;
    bool enableSlide = true;


    void Awake()
    {

    }

    void Start()
    {
    }

    void Update()
    {
        CurrentYPos = transform.position.y;
        if (enableSlide && ensureOnMouseDown)
        {
            if (Input.GetMouseButton(0))
            {
                // Maps height to 0..1 before this frame's move, so the slider trails by one frame:
                // with topBoarder -10 and bottomBoarder 0, y = -5 gives 0.5.
                SliderBar.value = (transform.position.y - topBoarder) / (bottomBoarder - topBoarder);
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mouseYPos = mousePos.y;
                // Moves by the pointer's world-y change since the last frame, not to the pointer
                // itself.
                diff = mouseYPos - originalYPos;
                transform.position += new Vector3(0, diff, 0);
                originalYPos = mouseYPos;
                
            }
            if (Input.GetMouseButtonUp(0))
            {
                ensureOnMouseDown = false;
            }
        }
        // topBoarder acts as the lowest allowed y and bottomBoarder as the highest; the bottom
        // clamp is skipped on frames when the top one applies.
        if (enableTopBoarder && transform.position.y <= topBoarder)
        {
            transform.position = new Vector3(transform.position.x, topBoarder, transform.position.z);
        }
        else if (enableBottomBoarder)
        {
            if (transform.position.y >= bottomBoarder)
            {
                transform.position = new Vector3(transform.position.x, bottomBoarder, transform.position.z);
            }
        }
    }
    void OnMouseDown()
    {
        ensureOnMouseDown = true;
        originalPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        originalYPos = originalPos.y;


    }
    /// <summary>
    /// Inverse of the mapping in Update: value 0.5 with the borders above puts y at -5.
    /// </summary>
    public void dragSlider()
    {
        transform.position = new Vector3(transform.position.x, topBoarder + (bottomBoarder - topBoarder) * SliderBar.value, transform.position.z);
    }
}
