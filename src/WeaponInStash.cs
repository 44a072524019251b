/*
 * Holds one weapon's number, name, price, level, attack and skill; Base64 and DBIO build these
 * from saved or server text and write them back.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInStash
{
    public int relativeNo;
    public string name;
    public int price;
    public int level;
    public int atk;
    public int skill;

    /// <summary>
    /// Level is not a parameter and stays 0, so callers such as getOWepViaDb set it afterward.
    /// </summary>
    public WeaponInStash(int _rel, string _name, int _price, int _atk, int _skill)
    {
        this.relativeNo = _rel;
        this.name = _name;
        this.price = _price;
        this.atk = _atk;
        this.skill = _skill;
    }

    /// <summary>
    /// These defaults are what Base64.GetCurWep returns when no weapon is saved.
    /// </summary>
    public WeaponInStash()
    {
        this.relativeNo = 0;
        this.name = string.Empty;
        this.price = 1;
        this.atk = 1;
        this.skill = 0;
    }

    public void Display()
    {
        Debug.Log("relativeNo:" + relativeNo + " name:" + name + " price:" + price + " level:" + level + " atk:" + atk + " skill:" + skill);
    }
}
