/*
 * Drives a health bar toward a target fraction. Awake spawns a bar under the View object,
 * invisible for the player. setValue sets the target, flashes the bar white and turns updating
 * back on. Update eases the shown fraction toward the target and, for enemies, scales the world
 * bar or fills the boss slider and its text while the color eases back. setBossHP switches to the
 * boss slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpDisplay : MonoBehaviour {

    public bool IsBoss;
    public Slider BossHP;
    public Text BossHP_text;
	public CharacterBehavior BossBehavior;
    float nowPercentage; 
	float targetPercentage; 
    SpriteRenderer hpBar;
    Color targetColor;
    public GameObject hpBar_Obj;
    [HideInInspector]
    public GameObject Temp_Obj;
	// Use this for initialization
	void Awake () {
        
            Temp_Obj = Instantiate(hpBar_Obj, transform.position, Quaternion.identity) as GameObject;
            Temp_Obj.transform.SetParent(GameObject.Find("View").transform);
            hpBar = Temp_Obj.GetComponentInChildren<SpriteRenderer>();
        // The prefab's own color is the resting color that every white flash fades back to.
        targetColor = hpBar.color;
        nowPercentage = 1;
        targetPercentage = 1;

        if (gameObject.tag == "Player")
        {
            hpBar.color = new Color(1,1,1,0);
        }
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves 5% of the remaining gap per frame: going from 1 toward 0.5, the first frame shows
        // 0.975.
        nowPercentage = Mathf.Lerp(nowPercentage, targetPercentage, 0.05f);
		if (gameObject.tag == "Enemy") {
			if (IsBoss) {
                BossHP_text.text = ((int)BossBehavior.CurrentHP).ToString() + " / " + ((int)BossBehavior.MaxHP.y).ToString();
                BossHP.value = nowPercentage;
                BossHP.image.color = Vector4.Lerp(BossHP.image.color, targetColor, 0.05f);
            } else {
				hpBar.transform.localScale = new Vector3(nowPercentage, hpBar.transform.localScale.y, hpBar.transform.localScale.z);
				hpBar.color = Vector4.Lerp (hpBar.color, targetColor, 0.05f);
			}
			// Within 0.005 of the target, updating stops and the color snaps to its resting value.
			if (Mathf.Abs(nowPercentage - targetPercentage) <= 0.005f) {
                enabled = false;
                if (IsBoss)
                {
                    BossHP.image.color = targetColor;
                }
                else
                {
                    hpBar.color = targetColor;
                }
            }
		}

    }
	public void setValue(float Value)
	{        
        if (gameObject != null) {
            enabled = true;
            targetPercentage = Value;
            if (gameObject.tag == "Enemy")
            {
                if (!IsBoss)
                {
                    // White is where the flash starts; Update blends it back toward targetColor.
                    hpBar.color = new Color(1, 1, 1, 1);
                }
                else {
                    BossHP.image.color = new Color(1,1,1,1);
                }
			}
		}
    }
	public void setBossHP(Slider _BossHP,Text _BossHP_text,CharacterBehavior _BossBehavior)
	{
		IsBoss = true;
		BossHP = _BossHP;
		BossHP_text = _BossHP_text;
		BossBehavior = _BossBehavior;
        // The world bar is hidden for a boss; its color is still the boss bar's target color.
        Temp_Obj.SetActive(false);
    }
}
