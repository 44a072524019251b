using UnityEngine;

public class DamageOperator : MonoBehaviour
{

    public static float DmgCalc (float self_ATK, float opponent_DEF, float ratio)
    {
        float value = (self_ATK - opponent_DEF) * ratio;

        // Damage is at least 1. Above 1 it is rounded up then scaled by 0.9 to 1.1, so the result
        // is a non-whole float: ATK 50, DEF 20 gives 30 times about 27 to 33.
        return value > 1 ? Mathf.Ceil (value) * UnityEngine.Random.Range (0.9f, 1.1f) : 1;
    }

    public static bool CritCalc (float Crit)
    {
        // Whole numbers give the int Range, 0 to 99, so Crit 100 always gives a crit.
        float random = UnityEngine.Random.Range (0, 100);

        return random < Crit;
    }
}
