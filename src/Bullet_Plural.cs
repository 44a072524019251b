/*
 * Spawns MaxNum copies of Bullet at this position, one every Interval seconds, each carrying the
 * BulletClass damage and a 3-second lifetime, then destroys itself. A BulletClass must be found on
 * this object or a parent, because damage is read from it for every copy.
 */
using UnityEngine;

public class Bullet_Plural : MonoBehaviour
{
    public BulletClass Bullet_Class;
    public GameObject Bullet;
    public int MaxNum;
    int Index = 0;
    float Timer = 0;
    public float Interval;
    // Use this for initialization
    void Start()
    {
        Bullet_Class = GetComponentInParent<BulletClass>();
        Index = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        if (Timer >= Interval) //每 Interval 秒
        {
            Index += 1;
            // Resetting to zero drops any overshoot, so copies are at least Interval apart.
            Timer = 0;

            GameObject NewBullet;
            NewBullet = Instantiate(Bullet, transform.position, Quaternion.identity) as GameObject;
            NewBullet.GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
            NewBullet.SetActive(true);
            Destroy(NewBullet, 3);
            // This is an equality test, so a MaxNum of zero or less never ends the spawning.
            if (Index == MaxNum)
            {
                Destroy(this.gameObject);
            }
        }
    }

}
