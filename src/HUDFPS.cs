using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	float accum = 0.0f; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	public TextMesh tt;
	// Use this for initialization
	void Start ()
	{
		timeleft = this.updateInterval;  
	}
	
	// Update is called once per frame
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Sums per-frame rates scaled by timeScale; the readout is the mean of those rates, not
		// frames divided by elapsed time.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			tt.text = System.String.Format("{0:F2} FPS",fps);
			
			// Below 10 shows red, 10 up to 30 shows yellow, and 30 and above shows green.
			if(fps < 10)
				tt.color  = Color.red;
			else 
				if(fps < 30)
					tt.color  = Color.yellow;
			else
				tt.color  = Color.green;
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
