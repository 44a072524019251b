/*
 * Orbits the bullet around TargetPos about the z axis by speed degrees each frame, copying damage
 * from a parent BulletClass when there is one.
 */
using UnityEngine;

public class Bullet_Rotation : MonoBehaviour
{

    public BulletClass Bullet_Class;
    public float speed;
    public Transform TargetPos;


    void Start()
    {
        Bullet_Class = GetComponentInParent<BulletClass>();
        if (Bullet_Class != null)
        {
            GetComponent<DamageObject>().DamageValue =(int) Bullet_Class.DamageValue;
        }
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.RotateAround(TargetPos.position, new Vector3(0, 0, 1), speed);
    }
}
