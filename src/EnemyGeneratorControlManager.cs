/*
 * Stores each level's enemy prefab list and finds the LevelManager in Awake, so EnemyGenerator can
 * read both in its Start.
 */
using UnityEngine;

public class EnemyGeneratorControlManager : MonoBehaviour {

	public EnemyTypesClass[] EnemyTypes;
	public LevelManager LevelManagerScritp;



	void Awake()
	{
		LevelManagerScritp=GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}
	void Start () 
	{
	}


	[System.Serializable]
	public class EnemyTypesClass
	{
		public GameObject[] EnemyType;
	}
}
