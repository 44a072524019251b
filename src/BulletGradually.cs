/*
 * Moves a bullet along a parabola, frame by frame rather than by elapsed time. Each frame x shifts
 * by -Dir.x and y is origY - Dir.y·(x - origX)², so with Dir (0.1, 0.5) the bullet has dropped
 * 0.02 after two frames. Damage is copied from a parent BulletClass when one exists.
 */
using UnityEngine;

public class BulletGradually : MonoBehaviour
{

    public BulletClass Bullet_Class;
    public Vector3 Dir;
    float origY;
    float origX;
    // Use this for initialization
    void Start()
    {

        Bullet_Class = GetComponentInParent<BulletClass>();
        origY = this.transform.position.y;
        origX = this.transform.position.x;
        if (Bullet_Class != null)
        {
            GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
        }
    }

    // Update is called once per frame
    void Update()
    {
        float X = this.transform.position.x - Dir.x;
        float Y = origY - Dir.y * Mathf.Pow((X - origX), 2);
        float Z = this.transform.position.z;

        this.transform.position = new Vector3(X, Y, Z);
    }
}
