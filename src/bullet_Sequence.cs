/*
 * Wakes a list of particle objects one at a time, one per Interval seconds, after Awake hides them
 * all and gives each the damage of the enclosing BulletClass. The whole object is destroyed five
 * seconds after the last one wakes.
 */
using UnityEngine;

public class bullet_Sequence : MonoBehaviour {
    public BulletClass Bullet_Class;

    public ParticleSystem[] Particle_System;
    int Index;
    float timer;
    public float Interval;

    void Awake()
    {
        Bullet_Class = GetComponentInParent<BulletClass>();
        
        for (int i = 0; i < Particle_System.Length; i++)
        {
            // An empty entry is skipped for both activation and damage.
            if (Particle_System[i] != null)
            {
                Particle_System[i].gameObject.SetActive(false);
            }
            if (Bullet_Class != null && Particle_System[i] != null) {
            Particle_System[i].gameObject.GetComponent<DamageObject>().DamageValue=(int)Bullet_Class.DamageValue;
            }
        }
    }


    void Update ()
    {
        // Once all entries are active the timer stops and nothing more is woken.
        if (Index < Particle_System.Length)
        {
            timer += Time.deltaTime;
        }
        if (timer >= Interval && Index < Particle_System.Length)
        {
            if (Particle_System[Index] != null)
            {
                Particle_System[Index].gameObject.SetActive(true);
            }
            // Resetting to 0 drops any overshoot. With Interval 0.5 and three entries they wake at
            // about 0.5, 1.0 and 1.5 s and the object goes at about 6.5 s; an empty list wakes and
            // destroys nothing.
            timer = 0;
            Index++;

            if (Index == Particle_System.Length)
            {
                Destroy(gameObject, 5);
            }
        }
    }
}
