/*
 * Reads the equipped weapon's skill number from Deliverer and spawns that skill on the player
 * through Addskill, giving the new SkillClass its references and lifetime. Each skillData group
 * covers five consecutive Index values: (Index - 1) / 5 picks the group, (Index - 1) % 5 picks the
 * entry, and that entry's y is the lifetime. For example, Index 7 gives group 1, entry 1.
 */
using UnityEngine;
using System;

public class SkillControl : MonoBehaviour
{
    [System.Serializable]
    public class skillData
    {
        public Vector2[] value;
    }
    public SpriteRenderer SkillbtnImage;
    public Sprite[] SkillImgage;
    public GameObject[] skillLibrary;
    public skillData[] skillDataLibrary;

    public CharacterBehavior PlayerBehavior;

    public int Index;

    void Awake()
    {
        skillLibrary = Resources.LoadAll<GameObject>("SkillLibrary");
        Index = (int)GameObject.Find("Deliverer").GetComponent<Deliverer>().CurrentWeapon.w;//Deliverer撈資料
        // Index 0 leaves the button image unchanged; Addskill needs an Index of at least 1.
        if (Index > 0)
        {
            SkillbtnImage.sprite = SkillImgage[(Index - 1) / 5];
        }
    }

	void Start () {}
	
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    public void Addskill()
    {
        GameObject p = PlayerBehavior.gameObject;
        GameObject skillObj = Instantiate(skillLibrary[Index - 1], p.transform.position, Quaternion.identity) as GameObject;

        SkillClass SK = skillObj.GetComponent<SkillClass>();
        SK.PlayerBehavior = PlayerBehavior;
        SK.Skill_Control = this;
        print("Index%5:" + Index % 5);
        print("ndex/skillDataLibrary.Length:" + Index / 5);
        SK.lifeTime = skillDataLibrary[(Index - 1) / 5].value[(Index - 1) % 5].y;
    }
}
