/*
 * Lets a building sprite act as a tap target. Pressing it darkens the sprite, and releasing it
 * with almost no horizontal movement stops the camera and tells BuildingDad to enter house_no.
 */
using UnityEngine;

public class HouseClicked : MonoBehaviour
{
    public int house_no;

    private GameObject mainCamera;
    private SpriteRenderer selfSprite;
    private Vector3 downPos = new Vector3();
    private Vector3 upPos = new Vector3();

    private BuildingDad buildingDad_S;
    private GlobalTransmitter GT;

    // Use this for initialization
    void Start()
    {

        selfSprite = GetComponent<SpriteRenderer>();
        mainCamera = GameObject.Find("Main Camera");
        buildingDad_S = GameObject.Find("City/Buildings").GetComponent<BuildingDad>();
        GT = GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (GT.getEnableBuildingEntering())
        {
            downPos = Input.mousePosition;
            // Darkens the sprite as press feedback. The press position is recorded only while
            // building entry is enabled.
            selfSprite.color = new Vector4(0.5f, 0.5f, 0.5f, 1);
        }
    }

    void OnMouseUp()
    {
        upPos = Input.mousePosition;
        selfSprite.color = new Vector4(1, 1, 1, 1);
        // Only horizontal movement counts. Pressing at x 100 and releasing at x 100.5 (a
        // difference of 0.5) enters the house, while releasing at x 103 counts as a drag.
        if (Mathf.Abs(downPos.x - upPos.x) <= 0.9f)
        {
            // Sleep stops the camera body's motion before the house is entered.
            mainCamera.GetComponent<Rigidbody2D>().Sleep();
            buildingDad_S.enterHouse(house_no);
        }
    }
}
