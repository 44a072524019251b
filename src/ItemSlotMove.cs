/*
 * Slides the inventory strip between two fixed positions when the arrows are used, shows only the
 * arrow that leads back, and plays a sound on each slide. The arrow methods only set direction
 * flags. Update then eases the object toward the chosen position every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ItemSlotMove : MonoBehaviour
{
    Image[] slots = new Image[10];
    Image[] itemsImage = new Image[10];
    Image leftArrow, rightArrow;

    bool moveToLeft, moveToRight;

    /// <summary>
    /// These are the two resting positions: slideRight sends the strip to leftPos and slideLeft
    /// sends it to rightPos.
    /// </summary>
    Vector3 leftPos = new Vector3(-3.5f,1,0);
    Vector3 rightPos = new Vector3(1.4f, 1, 0);

    AudioManager AM;

    void Awake()
    {
        for (int i = 0; i < 10; i++)
        {
            slots[i] = GameObject.Find("UGUI/ShopPage/Window/Inventory/DisplayMask/Slots/Slot" + i).GetComponent<Image>();
            itemsImage[i] = slots[i].GetComponentInChildren<Image>();
        }

        leftArrow = GameObject.Find("UGUI/ShopPage/Window/Inventory/LeftArrow").GetComponent<Image>();
        rightArrow = GameObject.Find("UGUI/ShopPage/Window/Inventory/RightArrow").GetComponent<Image>();

        AM = GameObject.Find("AudioSource").GetComponent<AudioManager>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (moveToLeft)
        {
            // Each frame covers 15% of the remaining gap, so the strip would never land exactly;
            // once x is within 0.01 it is snapped onto the target. The flag stays set afterwards,
            // so the strip is held there until the other slide is chosen.
            transform.position = Vector3.Lerp(transform.position, rightPos, 0.15f);
            if (Mathf.Abs(transform.position.x - rightPos.x) < 0.01f)
            {
                transform.position = rightPos;
            }
        }
        else if (moveToRight)
        {
            transform.position = Vector3.Lerp(transform.position, leftPos, 0.15f);
            if (Mathf.Abs(transform.position.x - leftPos.x) < 0.01f)
            {
                transform.position = leftPos;
            }
        }
    }

    public void slideLeft()
    {
        // Only one arrow shows at a time: after sliding left, only the right arrow remains to
        // slide back.
        leftArrow.enabled = false;
        rightArrow.enabled = true;
        moveToLeft = true;
        moveToRight = false;
        // Both directions play the same sound-effect index.
        AM.SEPlayOneShot(88);
    }

    public void slideRight()
    {
        leftArrow.enabled = true;
        rightArrow.enabled = false;
        moveToLeft = false;
        moveToRight = true;
        AM.SEPlayOneShot(88);
    }
}
