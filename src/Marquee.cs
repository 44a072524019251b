/*
 * Scrolls three message objects leftward and gives each the next queued string whenever it wraps
 * around. The queue, pipelineString, starts with GlobalTransmitter's sorted broadcast messages and
 * can be extended with addPipelineString. It is refilled from GlobalTransmitter whenever it runs
 * dry. Scrolling happens only while GlobalTransmitter enables the marquee.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Marquee : MonoBehaviour {
	public GameObject[] Msgs;
	private GlobalTransmitter GT;
	public List<string> pipelineString=new List<string>();

	private Text[] msgTexts=new Text[3];
	private int i;

	private void Awake () {
		GT=GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();

		init();
		// Needs at least three strings after init, one per message; with fewer, indexing or
		// RemoveAt throws.
		for(i=0;i<3;i++){
			msgTexts[i]=Msgs[i].GetComponentInChildren<Text>();
			msgTexts[i].text=pipelineString[0];
			pipelineString.RemoveAt(0);
		}
	}

	private void Start () {

	}

	private void Update () {
		if(GT.getEnableMarquee()){
			for(i=0;i<3;i++){
				// Moves 0.02 units per frame, so scroll speed follows the frame rate.
				Msgs[i].transform.position=new Vector3(Msgs[i].transform.position.x-0.02f,
			                                       Msgs[i].transform.position.y,
			                                       Msgs[i].transform.position.z);
				if(Msgs[i].transform.position.x<=-5.5f){
					// Wrapping at -5.5 moves a message by 20.7, to about x = 15.2.
					Msgs[i].transform.position=new Vector3(Msgs[i].transform.position.x+20.7f,
				                                       Msgs[i].transform.position.y,
				                                       Msgs[i].transform.position.z);
					if(pipelineString.Count>0){
						msgTexts[i].text=pipelineString[0];
						pipelineString.RemoveAt(0);
					}else{
						// When the queue is empty it is refilled, but this message keeps its old
						// text until its next wrap.
						init();
					}
				}
			}
		}
	}

	public void addPipelineString(string pushingMsg,string caller){
		print(caller+" add pipelineString:"+pushingMsg);
		pipelineString.Add(pushingMsg);
	}

	private void init(){
		GT.sortBroadcastingMsgs();
		string[] allMsgs=GT.getBroadcastingMsgs();

		// Its own counter, as Update's loop over the three messages may be running.
		for(int i=0;i<allMsgs.Length;i++){
			pipelineString.Add(allMsgs[i]);
		}
	}
}
