/*
 * Eases the player's energy slider to a new fraction of MaxEnergy and shows the energy value out
 * of 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerEnergyDisplay : MonoBehaviour {

    CharacterBehavior CharBehavior;
    public Text Value_Text;
    public float targetEnergy;
    public float currentEnergy;
    public Slider Energy_bar;
    public int MaxEnergy;
    float Speed;
    float m_Speed;
    void Awake()
    {
        CharBehavior = GameObject.Find("Player").GetComponent<CharacterBehavior>();
        Energy_bar = GetComponentInChildren<Slider>();
    }
    void Start()
    {
        Energy_bar.value = 0;
    }
    void Update()
    {
        Value_Text.text = CharBehavior.Energy.y.ToString() + " / 100";
        m_Speed += 0.01f;
        // The step grows by 0.01 each frame, so progress is 0.01, 0.03, 0.06 and so on. It reaches
        // 1.05 on the 14th frame, when the bar snaps to the target and updating stops.
        Speed += m_Speed;
        Energy_bar.value = Mathf.Lerp(currentEnergy, targetEnergy, Speed);
        if (Speed >= 1)
        {
            enabled = false;
            Energy_bar.value = targetEnergy;
        }
    }
    public void setEnergy(float Value)
    {
        enabled = true;
         targetEnergy = Value / MaxEnergy;
                    currentEnergy = Energy_bar.value;
        m_Speed = 0;
        Speed = 0;

    }

}
