/*
 * Turns a bullet's damage collider on after a delay and removes the bullet later. The collider
 * starts disabled, is enabled StartTime seconds in, and the object is destroyed one second after a
 * further EndTime seconds. With StartTime 0.5 and EndTime 0.3, it can hit from 0.5 s and is gone
 * at 1.8 s.
 */
using UnityEngine;
using System.Collections;

public class Bullet_delay : MonoBehaviour
{
    public BulletClass Bullet_Class;
    public float StartTime;
    public float EndTime;
    public Collider2D MyCollider;
    // Use this for initialization
    void Start()
    {
        Bullet_Class = GetComponentInParent<BulletClass>();

        MyCollider = GetComponent<Collider2D>();
        // Disabled before the delay coroutine starts, so nothing can be hit during StartTime.
        MyCollider.enabled = false;

       PlayDamageCollier();

        if (Bullet_Class != null)
        {
            GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void PlayDamageCollier()
    {
        StartCoroutine(showDamageCollier(StartTime));
    }
    /// <summary>
    /// 秒數後執行顯示
    /// </summary>
    /// <returns></returns>
    public IEnumerator showDamageCollier(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        MyCollider.enabled = true;
        StartCoroutine(hideDamageCollier(EndTime));    
    }
    /// <summary>
    /// 秒數後執行隱藏
    /// </summary>
    /// <returns></returns>
    public IEnumerator hideDamageCollier(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The collider stays enabled during this extra second, until destruction.
        Destroy(gameObject, 1f); 
    }

}
