/*
 * Drives one spawned skill effect for the player. Start binds one of four effect methods by Index,
 * and Update runs it every frame at the 1-based Level, optionally keeping the object one unit
 * above the player. Effects read a percentage from Skill_Control.skillDataLibrary[k].value[Level -
 * 1].x and act on PlayerBehavior. When lifeTime is positive the object destroys itself after that
 * many seconds, and OnDestroy clears IsEnergy and resets ATK.y to ATK.x.
 */
using UnityEngine;
using System;

public class SkillClass : MonoBehaviour
{
    public float timer;
    public float skillTimer;
    public float lifeTime;
    public CharacterBehavior PlayerBehavior;
    public SkillControl Skill_Control;

    public int Index;
    public int Level;
    public bool FollowPlayer;
    bool IsOne;
    delegate void Skilldelegate(int Level);
    Skilldelegate skilldelegate;

    GameObject player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("View/Player");
        skillTimer = 0;
        // Index must be 0–3; any other value leaves skilldelegate null, and the call in Update
        // then throws.
        switch (Index)
        {
            case 0:
                skilldelegate = Skill_1;
                break;
            case 1:
                skilldelegate = Skill_2;
                break;
            case 2:
                skilldelegate = Skill_3;
                break;
            case 3:
                skilldelegate = Skill_4;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (FollowPlayer)
        {
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z);
        }

        skilldelegate(Level);

        if (lifeTime > 0)
        {
            timer += Time.deltaTime;
            if (timer >= lifeTime)
            {
                PlayerBehavior.IsEnergy = false;
                Destroy(this.gameObject);
            }
        }
    }

    void Skill_1(int Level)
    {
        // Damage is recomputed every frame; e.g. ATK.y 200 with x 150 gives 300.
        float n = PlayerBehavior.ATK.y * (Skill_Control.skillDataLibrary[0].value[Level - 1].x / 100f);
        this.gameObject.GetComponentInChildren<DamageObject>().setDamage((int)n);
    }

    void Skill_2(int Level)
    {
        // Every 1.75 seconds setHurt receives MaxHP.y times x percent, rounded up; e.g. MaxHP.y
        // 500 with x 3 gives 15.
        skillTimer += Time.deltaTime;
        float n = PlayerBehavior.MaxHP.y * (Skill_Control.skillDataLibrary[1].value[Level - 1].x / 100f);
        n = Mathf.Ceil(n);
        PlayerBehavior.IsEnergy = false;
        if (skillTimer >= 1.75f)
        {
            skillTimer = 0;
            PlayerBehavior.setHurt(n);
        }
    }

    void Skill_3(int Level)
    {
        PlayerBehavior.IsEnergy = false;
        // Sets current attack to a percentage of base attack; OnDestroy puts ATK.y back to ATK.x.
        PlayerBehavior.ATK.y = PlayerBehavior.ATK.x * Skill_Control.skillDataLibrary[2].value[Level - 1].x / 100f;
    }

    void Skill_4(int Level)
    {
        // IsOne makes this branch run only once, and the object is removed two seconds later.
        if (!IsOne)
        {
            IsOne = true;
            float n = PlayerBehavior.MaxHP.y * Skill_Control.skillDataLibrary[3].value[Level - 1].x / 100f;
            PlayerBehavior.setHurt(n);
            Destroy(this.gameObject, 2);
        }
    }

    void Skill_0(int Level)
    {
        print("Skill_0");
    }

    void OnDestroy()
    {
        PlayerBehavior.IsEnergy = false;
        PlayerBehavior.ATK.y = PlayerBehavior.ATK.x;
    }
}
