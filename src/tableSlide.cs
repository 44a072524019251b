/*
 * Slides the shop's five-page merchandise strip horizontally by mouse drag and snaps it to a page
 * on release. A press on this object records the start x and arms dragging, and while the button
 * is held the strip follows the pointer's x change each frame. On release the position picks a
 * page through turn2page, which sets targetXPos and highlights the matching tab, and the strip
 * then eases toward that target. Other code can suspend dragging through setEnableSlide or
 * outsidecaller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tableSlide : MonoBehaviour {
    private Vector3 originalPos;
    private Vector3 mousePos;
    private float originalXPos;
    private float mouseXPos;
    private float diff;
    public float targetXPos;
    public float curXPos;
    public float leftBoarder;
    public float rightBoarder;
    private float interval;
    private bool correctPos = false;

    public bool enableSlide = true;

    public Sprite[] tabUse;
    Image[] tableTabs;
    int tab_no = 4;
    public bool ensureOnMouseDown = false;
    void Awake ()
    {
        tableTabs = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            tableTabs[i] = GameObject.Find("UGUI/ShopPage/Window/Tabs/Tab" + i).GetComponent<Image>();
        }
    }
    void Start () {
        // Five page stops sit one interval apart, with page 4 at leftBoarder and page 0 at
        // rightBoarder. For example, borders 0 and 8 give an interval of 2 and stops at 8, 6, 4, 2
        // and 0 for pages 0–4.
        interval = (rightBoarder - leftBoarder) / 4;
	}

    void Update()
    {
        curXPos = transform.position.x;
        #region mouse
        // ensureOnMouseDown is set only by a press on this object, so drags that start elsewhere
        // never move the strip.
        if (enableSlide == true && ensureOnMouseDown == true)
        {
            if (Input.GetMouseButton(0))
            {
                correctPos = false;
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mouseXPos = mousePos.x;
                diff = mouseXPos - originalXPos;
                // Moves by the pointer's change since the last frame and pins y to -0.93.
                transform.position = new Vector3(transform.position.x, -0.93f, 0) + new Vector3(diff, 0, 0);
                originalXPos = mouseXPos;
            }
            if (Input.GetMouseButtonUp(0))
            {
                ensureOnMouseDown = false;
                // Release zones are measured in intervals from leftBoarder. Within a tenth of an
                // end stop the strip snaps to that end page. Inside the 0.1–0.9 band of a gap, the
                // current tab picks the neighbour: on tab 4, a release at leftBoarder + 0.6 *
                // interval goes to page 3, and on any other tab it goes to page 4. Releases near
                // an inner stop match no branch, so targetXPos keeps its old value and the strip
                // eases back there.
                if (transform.position.x < leftBoarder + 0.1f * interval)
                    turn2page(4);
                else if (transform.position.x > leftBoarder + 0.1f * interval && transform.position.x < leftBoarder + 0.9f * interval)
                {
                    if (tab_no == 4)
                        turn2page(3);
                    else
                        turn2page(4);
                }
                else if (transform.position.x > leftBoarder + 1.1f * interval && transform.position.x < leftBoarder + 1.9f * interval)
                {
                    if (tab_no == 3)
                        turn2page(2);
                    else
                        turn2page(3);
                }
                else if (transform.position.x > leftBoarder + 2.1f * interval && transform.position.x < leftBoarder + 2.9f * interval)
                {
                    if (tab_no == 2)
                        turn2page(1);
                    else
                        turn2page(2);
                }
                else if (transform.position.x > leftBoarder + 3.1f * interval && transform.position.x < leftBoarder + 3.9f * interval)
                {
                    print("5");
                    if (tab_no == 1)
                        turn2page(0);
                    else
                        turn2page(1);
                }
                else if (transform.position.x > rightBoarder - 0.1f * interval)
                    turn2page(0);
                else
                {
                    print("7:" + "transform.position.x = " + transform.position.x);
                }
                correctPos = true;
            }
        }
        #endregion 

        // Each frame closes 15 percent of the remaining gap, then snaps exactly once within 0.01.
        if (correctPos == true)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(targetXPos, transform.position.y, transform.position.z), 0.15f);
            if (Mathf.Abs(targetXPos - transform.position.x) < 0.01f)
            {
                transform.position = new Vector3(targetXPos, -0.93f, transform.position.z);
                correctPos = false;
            }
        }
        // The clamp keeps the strip within the borders, even during a drag.
        if (transform.position.x < leftBoarder)
            transform.position = new Vector3(leftBoarder, -0.93f, transform.position.z);
        else if (transform.position.x > rightBoarder)
            transform.position = new Vector3(rightBoarder, -0.93f, transform.position.z);
    }
    public void outsidecaller()
    {
        // Eases to targetXPos while dragging is blocked for one second; only a new press on the
        // pages drags them again.
        ensureOnMouseDown = false;
        correctPos = true;
        enableSlide = false;
        StartCoroutine(WaitAndDisableSlide());
    }
    /// <summary>
    /// Restores enableSlide after one second.
    /// </summary>
    IEnumerator WaitAndDisableSlide()
    {
        yield return new WaitForSeconds(1);
        enableSlide = true;
    }

    /// <summary>
    /// Page 2 sits at leftBoarder + 2 * interval. Index 5 goes to the same place as 4, but
    /// changeTab then highlights no tab, since tableTabs holds only indexes 0–4.
    /// </summary>
    public void turn2page(int index)
    {
        switch (index)
        {
            case 0:
                targetXPos = rightBoarder;
                break;
            case 1:
                targetXPos = rightBoarder - interval * 1;
                break;
            case 2:
                targetXPos = leftBoarder + interval * 2;
                break;
            case 3:
                targetXPos = leftBoarder + interval * 1;
                break;
            case 4:
                targetXPos = leftBoarder;
                break;
            case 5: // 4 and 5 are the same
                targetXPos = leftBoarder;
                print("case 5:targetXPos=" + targetXPos);
                break;
            default:
                break;
        }
        changeTab(index);
    }

    void OnMouseDown()
    {
        ensureOnMouseDown = true;
        originalPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        originalXPos = originalPos.x;
    }

    void changeTab(int chosen)
    {
        tab_no = chosen;
        for (int i = 0; i < 5; i++)
        {
            if (chosen == i)
                tableTabs[i].overrideSprite = tabUse[1];
            else
                tableTabs[i].overrideSprite = tabUse[0];
        }
    }

    /// <summary>
    /// The caller string only goes into the log message.
    /// </summary>
    public void setEnableSlide(bool b,string caller) {
        print(caller + " sets enableSlide to " + b);
        enableSlide = b;
    }

    public void setEnableSlide(bool b)
    {
        enableSlide = b;
        print("enableSlide sets to " + b);
    }
}
