/*
 * Shows the player's current weapon and character look at scene start. Awake copies the weapon
 * data vector from the object named "Deliverer". Start then uses that vector's x as an index into
 * the weapon sprites taken from Drop_Control, so Awake has to have run first. Start also reads the
 * saved character choice to set the player skeleton's skin and hand sprite.
 */
using UnityEngine;


public class WeaponDateControl : MonoBehaviour {
	public Vector3 CurrentWeaponDate;

	public SpriteRenderer CharWeapon;
	public Sprite[] WeaponImages;
	public DropControl Drop_Control;
	public Deliverer GT;

	public Sprite[] CharHandImages;
	public SpriteRenderer CharHand;


	void Awake()
	{
		GT = GameObject.Find("Deliverer").GetComponent<Deliverer> ();
		CurrentWeaponDate = GT.CurrentWeapon;
	}
	// Use this for initialization
	void Start () {
		WeaponImages = Drop_Control.WeaponImages;
			// The x value is truncated to an int, so 2.0 picks WeaponImages[2]; an index outside
			// the array throws.
			CharWeapon.sprite = WeaponImages [(int)CurrentWeaponDate.x];

				int charChoice = Base64.loadDecrypted("CHARCHOOSE", 8, 7);
				// Any choice other than 0 or 1 leaves the skin and hand sprite unchanged.
				if(charChoice == 0)
				{

					SkeletonAnimation CharSkele = GameObject.Find("View/Player").GetComponentInChildren<SkeletonAnimation> ();

					CharSkele.skeleton.SetSkin ("boy");
					CharSkele.skeleton.SetSlotsToSetupPose ();
					
					CharHand.sprite = CharHandImages [0];
				}
				else if(charChoice == 1)
				{
					
					SkeletonAnimation CharSkele = GameObject.Find("View/Player").GetComponentInChildren<SkeletonAnimation> ();
					
					CharSkele.skeleton.SetSkin ("girl");
					CharSkele.skeleton.SetSlotsToSetupPose ();

					CharHand.sprite = CharHandImages [1];
				}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
