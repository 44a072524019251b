/*
 * Turns mouse releases into charges for the player character, toward a tapped point or a targeted
 * enemy.
 */
using UnityEngine;

public class Player_Control : MonoBehaviour {

	
	private CharacterBehavior CharBehavior;
   public GameObject Playerwing;//conndion is over HIghestlevel 200;
	
   private Vector3 OverPos;
	
	public Collider2D TargetEnemy;
   public float DelayTime;
	// Use this for initialization

	void Awake() 
	{
		CharBehavior = GetComponent<CharacterBehavior>();
		int highestlevel = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
		
		// The wing is shown only when the stored highest level is above 200.
		Playerwing.SetActive(highestlevel>200);
        
        
		
	}
	
	void Start () {
	
	
		
		
	}
	
	// Update is called once per frame
	void Update ()
   {
   DelayTime-=Time.deltaTime; 
	if (Input.GetMouseButtonUp(0)&& CharBehavior.IsHurting==false &&CharBehavior.CurrentHP>0 &&Time.timeScale >0)
	{
       OverPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
       //Rember!Screen y is 300(O)  but in scene is 3.3(X)
       if (OverPos.y>-3.3f && DelayTime  <0)
       {
    	if (TargetEnemy !=null )
    	{
    		// Enemy_AI_Control sets TargetEnemy on mouse press. A release still over that enemy
    		// charges its transform; any other release charges the point.
    		if (TargetEnemy.OverlapPoint(OverPos))
    		{
    			CharBehavior.Sprint(TargetEnemy.transform ,"Charge");
    			
    		}else
    		{
    	         CharBehavior.Sprint(OverPos ,"Charge");
    		}
    		
    	
    	}else
    	{
    		
    	         
             CharBehavior.Sprint(OverPos ,"Charge");
             
    	}
    	

   TargetEnemy = null;
       } 

	}
	
	}
	
	public void setDelayTime(float Value)
	{
	  // Example: setDelayTime(0.5) blocks charges for about half a second, as Update counts
	  // DelayTime down each frame.
	  DelayTime  =Value;
	}
  }
