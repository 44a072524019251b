using UnityEngine;

public class Hide : MonoBehaviour {

    LevelManager LevelManagerScritp;

    // Use this for initialization
    void Awake () {
        // Requires a scene object named "LevelManager" when this wakes.
        LevelManagerScritp = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void HideObj()
    {
        gameObject.SetActive(false);
    }
	/// <summary>
	/// Only sets the flag; it never clears it.
	/// </summary>
	public void StartFight()
	{
		LevelManagerScritp.IsFight = true;
	}
}
