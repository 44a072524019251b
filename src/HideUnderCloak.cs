/*
 * Each frame, turns every object in hideObjs on or off by whether its world position lies inside a
 * set x or y range, and copies CurObj's position into CurPos.
 */
using UnityEngine;

public class HideUnderCloak : MonoBehaviour {

	public Vector3 CurPos;
	public GameObject CurObj;
	public GameObject[] hideObjs;
	public bool horizontalMove;
	/// <summary>
	/// x is the lower and y the upper bound, both inclusive: with (-5, 5), an object at x = 5 stays
	/// active and one at 5.1 is hidden.
	/// </summary>
	public Vector2 xBoarder;
	public bool verticalMove;
	public Vector2 yBoarder;
	int i = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CurPos = CurObj.transform.position;

		if (horizontalMove) {
			for( i = 0 ; i < hideObjs.Length ; i++ ){
				if( hideObjs[i].transform.position.x < xBoarder.x || hideObjs[i].transform.position.x> xBoarder.y ){
					hideObjs[i].SetActive(false);
				}else{
					hideObjs[i].SetActive(true);
				}
			}
		}

		if (verticalMove) {
			for( i = 0 ; i < hideObjs.Length ; i++ ){
				if( hideObjs[i].transform.position.y < yBoarder.x || hideObjs[i].transform.position.y >yBoarder.y ){
					hideObjs[i].SetActive(false);
				}else{
					hideObjs[i].SetActive(true);
				}
			}
		}
	}
}
