/*
 * Holds a bullet's damage; setDamage copies it, truncated to int, into every DamageObject on this
 * object and its children, so 12.9 becomes 12.
 */
using UnityEngine;

public class BulletClass : MonoBehaviour
{
    public float DamageValue;

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void setDamage()
    {
        DamageObject[] arr = GetComponentsInChildren<DamageObject>();
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].DamageValue = (int)DamageValue;
        }

    }
}
