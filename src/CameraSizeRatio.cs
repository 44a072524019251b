using UnityEngine;

public class CameraSizeRatio : MonoBehaviour {
    // Use this for initialization
	void Start () {
        Camera cam=GetComponent<Camera>();
        float sRatio = (float)Screen.width / (float)Screen.height;
        
        // Uses the short side over the long side, so portrait and landscape give the same ratio.
        if (sRatio > 1) sRatio = 1 / sRatio;
        // Only ratios of 0.55 or wider are rescaled; at 9:16 (0.5625) the factor is 16*0.5625/9 =
        // 1, so size is kept.
        if(sRatio>=0.55f)
            cam.orthographicSize = 16 * sRatio*cam.orthographicSize/9;
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
