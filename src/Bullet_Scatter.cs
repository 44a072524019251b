/*
 * Fires bullets in fans, one wave every WaveInterval seconds, and destroys itself after the last
 * wave. Wave lists how many bullets each wave holds, and Awake totals them into MaxNum. Each
 * bullet is a copy of Bullet that lives 10 seconds and carries the parent BulletClass damage when
 * one exists.
 */
using UnityEngine;

public class Bullet_Scatter : MonoBehaviour
{
    public BulletClass Bullet_Class;
    public GameObject Bullet;
    public int MaxNum;                  //總發射數
    public int[] Wave;                  //波數，和每波多少數量
    public int WaveIndex;               //目前波數
    public float WaveInterval = 0.25f;  //波之間的發射延遲
    public float Timer;
    public float rot;                   //每發射一顆的角度差

    void Awake()
    {
        Bullet_Class = GetComponentInParent<BulletClass>();
        MaxNum = 0;
        WaveIndex = 0;
        for (int i = 0; i < Wave.Length; i++)
        {
            MaxNum += Wave[i];
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        // The first wave fires only after one WaveInterval has passed.
        if (Timer >= WaveInterval)
        {
            BulletShoot();
            WaveIndex += 1;
            Timer = 0;
            if (WaveIndex == Wave.Length)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void BulletShoot()
    {
        for (int i = 0; i < Wave[WaveIndex]; i++)
        {
            Quaternion Rot = Quaternion.identity;
            // Angles step by rot and are shifted back by half the wave's spread, so 4 bullets with
            // rot 10 get -20, -10, 0 and 10 degrees.
            Rot.eulerAngles = new Vector3(0, 0, rot * i - rot * Wave[WaveIndex] / 2);

            GameObject NewBullet;
            NewBullet = Instantiate(Bullet, transform.position, Rot) as GameObject;
            if (Bullet_Class != null)
            {
                NewBullet.GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
            }
            NewBullet.SetActive(true);
            Destroy(NewBullet, 10);
        }
    }
}
