/*
 * Moves a bullet with x decreasing by speed each frame while y follows origY + sin(x), a wave one
 * unit either side of the start height; at x = π/2 it is one unit above. Damage comes from a
 * parent BulletClass when present.
 */
using UnityEngine;

public class Bullet_Reentry : MonoBehaviour {

    public BulletClass Bullet_Class;
    public float speed;
    float origY;

    void Start () {
        Bullet_Class = GetComponentInParent<BulletClass>();
        origY = this.transform.position.y;
        if (Bullet_Class != null)
        {
            GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
        }
    }

    void Update () {
        float X = this.transform.position.x - speed;
        float Y = origY + Mathf.Sin(X);
        float Z = this.transform.position.z;

        this.transform.position = new Vector3(X, Y, Z);
    }
}
