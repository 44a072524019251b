/*
 * Moves a bullet through the waypoints in Pos, in order, at a pulsing speed. Each frame speed
 * closes 55% of the gap to targetSpeed; once within 0.001, the target flips between 0 and 0.15, so
 * the bullet surges and stalls repeatedly. Coming within 0.1 of a waypoint advances to the next
 * one.
 */
using UnityEngine;

public class Bullet_BrownianMove : MonoBehaviour
{
    public BulletClass Bullet_Class;
    float Rx;
    float Ry;
    float Timer;
    int Index = 0;
    public Transform[] Pos;
    public float Spaece;

    public float speed;
    public float targetSpeed;

    private void Start()
    {

        Bullet_Class = GetComponentInParent<BulletClass>();

        if (Bullet_Class != null)
        {
            GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
        }
    }

    void Update()
    {
        speed = Mathf.Lerp(speed, targetSpeed, 0.55f);
        if (Mathf.Abs(speed - targetSpeed) < 0.001f)
        {
            if (targetSpeed > 0)
            {
                targetSpeed = 0;
            }
            else
            {
                targetSpeed = 0.15f;
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, Pos[Index].position, speed);
        Spaece = Vector3.Distance(transform.position, Pos[Index].position);
        if (Spaece < 0.1f)
        {
            Index += 1;
            if (Index == Pos.Length)
            {
                // Destroys the parent, not just this object, once the last waypoint is reached.
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
