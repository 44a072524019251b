using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the displayed coin total up toward targetValue, then disables itself once it gets there.
/// </summary>
public class CoinDisplay : MonoBehaviour {

	private Text Coins_text;
	public int targetValue;
	public int totalValue;
	// The part of targetValue that Coin_Save has already added to the balance.
	private int savedValue;
    public int currentValue;
    float speed;
    // Use this for initialization

    void Awake(){
		Coins_text = GetComponent<Text>();
	}
	void Start () {
		targetValue = 0;
        currentValue = 0;
    }
	
	// Update is called once per frame
	void Update () {

        if (currentValue < targetValue)
        {
            speed += 0.02f;
            // speed grows by 0.02 per frame, so the lerp fraction reaches 1 within 50 frames; the
            // else branch then snaps to the exact target.
            currentValue = (int)Mathf.Lerp(currentValue, targetValue, speed);
            Coins_text.text = currentValue.ToString();
        }
        else if (currentValue >= targetValue)
        {
            speed = 0;
            currentValue = targetValue;
            Coins_text.text = currentValue.ToString();
            enabled = false;
        }        
    }
    public void setCoin(int Value)
    {
        targetValue = Value;        
        enabled = true;
    }
	public void Coin_Save(){
		// Adds what the tally target gained since the last save to the balance, so the merchant's
		// trades stay; the target, not the value on screen, so saving mid-count stores the full amount.
		Base64.depositGold (targetValue - savedValue);
		savedValue = targetValue;
	}
}
