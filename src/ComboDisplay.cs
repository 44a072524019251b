/*
 * Shows a combo counter that fades between hits: AddCombo raises the count, keeps the best run in
 * MaxCombo, fires the show trigger and restores full opacity; Update then fades the child sprites
 * and text, and when the fade ends it clears the count and fires hide. The shown number changes
 * only when setCombo is called.
 */
using UnityEngine;

public class ComboDisplay : MonoBehaviour {

	public Animator ComboAnim;
	public int MaxCombo;
	int ComboNum;
	TextMesh NumText;
	SpriteRenderer[] ImageGroup;
	float speed;
    // Use this for initialization
    void Awake()
    {
		ImageGroup = GetComponentsInChildren<SpriteRenderer>();
		ComboAnim = GetComponent<Animator>();
		NumText = GetComponentInChildren<TextMesh>();
		ComboNum = 0;
		MaxCombo = 0;
	}
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

		if (ComboNum > 0) {
			// At 0.008 per frame, about 125 frames without a hit end the combo.
			speed += 0.008f;
			Transparent ();
			if (speed>1) {
                RestCombo ();
            }
		}
    }
	public void RestCombo()
	{
		ComboNum = 0;
        ComboAnim.SetTrigger("hide");
    }
	public void AddCombo()
	{
		ComboNum += 1;
		if (MaxCombo < ComboNum) {
			MaxCombo = ComboNum;
		}
		ComboAnim.SetTrigger("show");
		Opaque ();
	}
	public void setCombo()
	{
		NumText.text = ComboNum.ToString();
    }
	public void Transparent()
	{
		for (int i = 0; i < ImageGroup.Length; i++) {
			Color temp = ImageGroup[i].color;
			temp.a = Mathf.Lerp (1, 0, speed);
			ImageGroup [i].color = temp;
			NumText.color = temp;
		}
	}
	public void Opaque()
	{
		for (int i = 0; i < ImageGroup.Length; i++) {
			Color temp = Color.white;
			ImageGroup [i].color = temp;
			NumText.color = temp;
			speed = 0;
		}
	}
}
