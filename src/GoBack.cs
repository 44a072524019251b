using UnityEngine;

public class GoBack : MonoBehaviour {
	//connect shaceflower item
	public ItemFieldControl ItemScritp;
	
	public DropControl WeaponScritp;
	public CoinDisplay CoinScritp;
	
	
	void Start() 
	{
		
		// Saved before the database coroutine starts, so the values exist before it runs.
		SaveFightOverValue();
		
		    StartCoroutine(DBIO.dbAcc());

	}
	
	// Update is called once per frame
	void Update () 
	{
   
   
	
	}
	
	void OnMouseDown ()
	{
		
		// Leaving is blocked until the database step reports success.
		if(DBIO.succeeded == true)
		{
		
		// The Deliverer object is removed before the scene loads.
		Destroy(GameObject.Find("Deliverer"));
		
		
		PlayerPrefs.SetInt("SCENE",1);
		
Application.LoadLevel(4);
		
		enabled = false ;	
		}else
		{
		print("dbacc not ready");
		}
		
		

		}

	
	//save item and coins
	public void SaveFightOverValue()
	{
		
     //需要存的資料
	   ItemScritp.ItemField_Save();
 
       CoinScritp.Coin_Save();
	}
}
