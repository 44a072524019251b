/*
 * Eases the player's health slider to a new value with the same accelerating step as the energy
 * bar, about 14 frames per change, and shows the player's current HP as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHpDisplay : MonoBehaviour {

	CharacterBehavior CharBehavior;
	public Text Value_Text;
	public float targetHp;
	public float currentHp;
	public Slider Hp_bar;
    public float Speed;
    public float m_Speed;
    // Use this for initialization
    void Awake()
    {
        CharBehavior = GameObject.Find("Player").GetComponent<CharacterBehavior>();
        Hp_bar = GetComponentInChildren<Slider>();
        // Starting a change to 1 here makes the bar ease from its initial value up to full.
        setHp(1);
    }
    void Start () {        
        Hp_bar.value = 1;
    }
	
	// Update is called once per frame
	void Update () {
		Value_Text.text = CharBehavior.CurrentHP.ToString();
        m_Speed += 0.01f;
        Speed += m_Speed;
		Hp_bar.value = Mathf.Lerp (currentHp, targetHp, Speed);
        if (Speed >= 1)
        {
            enabled = false;
            Hp_bar.value = targetHp;
        }
    }
	public void setHp(float Value)
	{
        enabled = true;
		targetHp = Value;
		currentHp = Hp_bar.value;
        m_Speed = 0;
        Speed = 0;
	}
}
