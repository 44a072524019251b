/*
 * Holds the combat stats of a character, for the player and for enemies. Most stats are Vector2
 * pairs, and the code shown here and in collision handling reads the y part as the live value
 * (CurrentHP starts from MaxHP.y, and hits use ATK.y and DEF.y). The player's stats are copied
 * from the scene's "Deliverer" object in Data_Initialize. Enemy HP and ATK come from setValue,
 * which is driven by the stage number and a size index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class CharacterData : CharacterAnimator
{
    [HideInInspector]
    public string Name;
    [HideInInspector]
    public int Level;
    [HideInInspector]
    public bool Is_stiffTime, Is_Invincible;
    [HideInInspector]
    public Vector2 reffectForce;
    [HideInInspector]
    public Vector2 MaxHP, DEF, CRITC, CRITD;
    /// <summary>
    /// This starts at MaxHP.y in both setup paths. Collision code treats a value of 0 or less as
    /// dead.
    /// </summary>
    public float CurrentHP;
    public Vector2 ATK, Velocity, Height,Speed;
    public Vector2 Energy;
    public float ItemDropProb;
    public float CionDropProb;

    /// <summary>
    /// Data_Initialize clears this list, so it must already exist before that call.
    /// </summary>
    [HideInInspector]
    public List<int> Status;

    /// <summary>
    /// In a clash, a side acts only when its value is strictly greater than the other side's.
    /// </summary>
    [HideInInspector]
    public int Atk_Authority;

    [HideInInspector]
    public int Attribute;

    public void Data_Initialize()
    {
        Status.Clear();
        Is_stiffTime = false;
        Is_Invincible = false;
        // Objects that are not tagged Player keep their Inspector values here, apart from the
        // reset flags and Status.
        if (gameObject.tag == "Player")
        {
            Deliverer mDeliverer = GameObject.Find("Deliverer").GetComponent<Deliverer>();
            // attr is read by index: 0 is attack, 1 is max HP, 2 is crit chance and 3 is crit
            // damage. Both parts of each pair get the same value.
            MaxHP = new Vector2(mDeliverer.MainChar.attr[1], mDeliverer.MainChar.attr[1]);
            ATK = new Vector2(mDeliverer.MainChar.attr[0], mDeliverer.MainChar.attr[0]);
            CRITC = new Vector2(mDeliverer.MainChar.attr[2], mDeliverer.MainChar.attr[2]);
            CRITD = new Vector2(mDeliverer.MainChar.attr[3], mDeliverer.MainChar.attr[3]);
            Height = new Vector2(mDeliverer.MainChar.height, mDeliverer.MainChar.height);
            reffectForce = mDeliverer.MainChar.reflectForce;
            Velocity = new Vector2(1300f, 1300f);
            CurrentHP = MaxHP.y;
        }
    }
    
    public void setValue(int StageValue, int EnemySize)
    {
        // Vector2.one × v puts v in both parts, so MaxHP.y and ATK.y carry the computed value.
        MaxHP = Vector2.one * calcMonsHp(StageValue, EnemySize);
        ATK = Vector2.one * calcMonsAtk(StageValue, EnemySize);
        CurrentHP = MaxHP.y;
        reffectForce = new Vector2(300, 200);
    }
    
    private float calcMonsHp(int Stage, int index)
    {
        // An index that is not listed leaves mul at 0, which gives 0 HP.
        int mul = 0;
        float phi = .5f;
        switch (index)
        {
            case 2:
                mul = 100;
                break;
            case 3:
                mul = 150;
                break;
            case 4:
                mul = 200;
                phi = 0.67f;
                break;
            //boss
            case 0:
                mul = 200;
                phi = 0.945f;
                break;
        }
        // For stage 10, index 2: e^0.1 × 10^0.5 ≈ 1.105 × 3.162 ≈ 3.49, which rounds to 3, giving
        // 300 HP. Index 0 gives 1.105 × 10^0.945 ≈ 9.74, which rounds to 10, giving 2000 HP.
        return mul * Mathf.Round(Mathf.Exp(Stage / 100f) * Mathf.Pow(Stage, phi));
    }
    private float calcMonsAtk(int Stage, int index)
    {
        float channelEx = 404.67f;
        // An unlisted index keeps these defaults, the same as index 2.
        int chan = 2;

        switch (index)
        {
            case 2:
                chan = 2;
                break;
            //sharpshooter
            case 3:
                chan = 3;
                break;
            //magician
            case 4:
                chan = 3;
                channelEx = 300;
                break;
            //boss
            case 0:
                chan = 3;
                channelEx = 300;
                break;
        }
        // For stage 20, index 2: e^(20/404.67) × 2 × 20 ≈ 1.051 × 40 ≈ 42.03, which rounds to 42.
        // The exponential term grows slowly, so ATK rises close to linearly with the stage.
        return Mathf.Round(Mathf.Exp(Stage / channelEx) * chan * Stage);
    }
}
