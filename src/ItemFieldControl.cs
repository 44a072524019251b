/*
 * Shows and uses the player's item slots during battle. Item IDs sit in an int array shared with
 * Deliverer, where -1 marks an empty slot. Each ID indexes both the sprites loaded from Resources
 * and the effect list. setItemField redraws icons and frames, and UseItem applies a non-revive
 * item. UseRevive uses the first revive item after a delay. Each use saves the slots back through
 * Deliverer and Base64. Determine applies an item's function and then clamps HP.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemFieldControl : MonoBehaviour 
{
	[HideInInspector]
	public CharacterBehavior PlayerBehavior;
	[HideInInspector]
	public AudioManager Audio_Manager;

	public Image[] ItemField;
	public Sprite nullImage;
	public Sprite[] ItemImage;
	public int[] tempItem;

	[HideInInspector]
	public Deliverer Del;
	public Image[] SlotFrames=new Image[10];
	public ParticleSystem ButtonEffect;
	public ParticleSystem[] ItemEffect;
	public Sprite[] slotImages;
	private float HP_Percentage;

	void Awake()
	{
		PlayerBehavior=GameObject.Find("View/Player").GetComponent<CharacterBehavior>();
		Audio_Manager=GameObject.Find("AudioSource").GetComponent<AudioManager>();
		Del=GameObject.Find("Deliverer").GetComponent<Deliverer>();
		ItemImage=Resources.LoadAll<Sprite>("merchandize");

		// Each effect prefab is replaced by a scene copy, so Play acts on a live object; the index
		// matches the item ID used in UseItem.
		for(int i=0;i<ItemEffect.Length;i++)
		{
			GameObject temp=Instantiate(ItemEffect[i].gameObject,
			                            transform.position,Quaternion.identity)as GameObject;
			ItemEffect[i]=temp.GetComponent<ParticleSystem>();
		}

		// The ten frames are found by name, Item_0 to Item_9.
		for(int i=0;i<10;i++)
		{
			SlotFrames[i]=GameObject.Find("UI/ItemField/Item_"+i).GetComponent<Image>();
		}

		GameObject temp_buttonEffect=Instantiate(ButtonEffect.gameObject,
		                            transform.position,Quaternion.identity)as GameObject;
		ButtonEffect=temp_buttonEffect.GetComponent<ParticleSystem>();

		// Arrays are reference types, so changes to tempItem also change the array held by
		// Deliverer.
		tempItem=Del.itemSlots;
	}

	void Start () 
	{
		setItemField();
	}
	
	void Update () 
	{

	}

	public void refreshInventory()
	{
		tempItem=Del.itemSlots;
		setItemField();
	}

	void setItemField()
	{
		// The unlocked slot count is read, raised to at least 2 and written back, e.g. a stored 0
		// becomes 2.
		int tempSlotNum=Base64.loadDecrypted("MAXSLOTS",5,7);
		tempSlotNum=(tempSlotNum<2)?2:tempSlotNum;
		Base64.saveEncrypted("MAXSLOTS",tempSlotNum,
		                     5,7);

		// ItemField needs at least as many entries as tempItem.
		for(int  i=0;i<tempItem.Length;i++)
		{
			if(tempItem[i]>-1)
				ItemField[i].sprite=ItemImage[tempItem[i]];
			else
				ItemField[i].sprite=nullImage;
		}

		for(int i=0;i<10;i++)
		{
			// Frames below the unlocked count get slotImages[1] and the rest slotImages[0], e.g.
			// with 4 unlocked, frames 0 to 3 look unlocked.
			if(i<tempSlotNum)
			{
				SlotFrames[i].sprite=slotImages[1];
			}else
			{
				SlotFrames[i].sprite=slotImages[0];
			}
		}
	}

	public void UseItem(int index)
	{	
		// The -1 test comes first, so ItemDataLists is never indexed with -1; revive items
		// (function 3) and a dead player are refused here.
		if((tempItem[index] != -1) && Del.ItemDataLists[tempItem[index]].itemFunc != 3
		   && PlayerBehavior.CurrentHP>0)
		{
			int	tempItemFunc = Del.ItemDataLists[tempItem[index]].itemFunc;
			float tempFuncValue = Del.ItemDataLists[tempItem[index]].funcValue;
			print("tempItem:"+tempItem[index]);
			ItemEffect[tempItem[index]].transform.position=
				PlayerBehavior.transform.position+new Vector3(0,PlayerBehavior.Height.y/2,-0.1f);
			ItemEffect[tempItem[index]].Play();
			Determine(tempItemFunc,tempFuncValue);

			// The slot is emptied before redrawing and saving, so the used item disappears from
			// both the display and the save.
			tempItem[index]=-1;		
			ButtonEffect.transform.position=ItemField[index].transform.position+new Vector3(0,0,-0.1f);
			ButtonEffect.Play();
			setItemField();
			ItemField_Save();
		}
	}

	public bool UseRevive()
	{
		bool revived=false;
		// Slots are scanned from 0, and only the first revive item found is used; false means none
		// was found.
		for(int index=0;index<tempItem.Length;index++)
		{
			if(tempItem[index] != -1 &&
			   Del.ItemDataLists[tempItem[index]].itemFunc == 3)
			{
				int	tempItemFunc = Del.ItemDataLists[tempItem[index]].itemFunc;
				float tempFuncValue = Del.ItemDataLists[tempItem[index]].funcValue;
				print("tempItem [index]:"+tempItem[index]);
				// The slot is emptied at once, while the effect and the HP change follow two
				// seconds later; the item ID doubles as the effect index.
				StartCoroutine(Revive_Determine(2f,tempItemFunc,tempFuncValue,tempItem[index]));

				tempItem[index]=-1;			
				ButtonEffect.transform.position=ItemField[index].transform.position+new Vector3(0,0,-0.1f);
				ButtonEffect.Play();
				setItemField();
				revived=true;
				ItemField_Save();
				break;
			}
		}
		
		return revived;
	}

	public void Determine(int itemFunc, float funcValue)
	{
		switch(itemFunc)
		{
		case 1:
			PlayerBehavior.setHurt(funcValue);
			Audio_Manager.SEPlayOneShot(72);
			print("補血:固定量:"+funcValue);
			break;
		case 2:
			// A percentage amount comes from the maximum HP, e.g. MaxHP.y of 500 and funcValue of
			// 20 give 100, passed to DeductionHP with "re".
			PlayerBehavior.DeductionHP((int)(PlayerBehavior.MaxHP.y*(funcValue/100)),"re");
			Audio_Manager.SEPlayOneShot(72);
			print("補血:百分比:"+PlayerBehavior.MaxHP.y*(funcValue/100));
			break;
		case 3:
			PlayerBehavior.DeductionHP((int)(PlayerBehavior.MaxHP.y*(funcValue/100)),"re");
			Audio_Manager.SEPlayOneShot(78);
			print("復活");
			break;
		default:
		//default行為
			print("戰鬥功能外物件");
			break;	
		}
		
		PlayerBehavior.HpDisplayScritp.enabled=true;
		// Whatever function ran, HP ends up within 0 and MaxHP.y.
		PlayerBehavior.CurrentHP=Mathf.Clamp(PlayerBehavior.CurrentHP,0,PlayerBehavior.MaxHP.y);
	}

	IEnumerator Revive_Determine(float waitTime,int ItemFunc,float FuncValue,int effectIndex)
	{
		yield return new WaitForSeconds(waitTime);
		ItemEffect[effectIndex].transform.position=
			PlayerBehavior.transform.position+new Vector3(0,PlayerBehavior.Height.y/2,-0.1f);
		ItemEffect[effectIndex].Play();
		Determine(ItemFunc,FuncValue);
	}

	public void ItemField_Save()
	{
		Del.itemSlots=tempItem;
		Base64.saveAllItems(tempItem);
	}
}
