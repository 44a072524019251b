/*
 * Makes its object follow the mouse while following is switched on, projecting the cursor through
 * UICamera every frame. SetEnableFollow turns this on or off and logs which caller asked.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class DragItem : MonoBehaviour
{
    bool enableFollow;

    public Camera UICamera;
    public int item_no;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (enableFollow)
        {
            transform.position = ScreenToWorldPoint();
        }
    }

    public void SetEnableFollow(bool b, string caller) {
        print(gameObject.name + ":" + caller + " sets enableFollow to " + b);
        enableFollow = b;
    }
    Vector3 ScreenToWorldPoint()
    {
        Vector3 WorldPos = UICamera.ScreenToWorldPoint(Input.mousePosition);
        // The z is always replaced by -1, so the dragged item keeps one fixed depth wherever the
        // camera sits.
        return new Vector3(WorldPos.x, WorldPos.y, -1);
    }
}
