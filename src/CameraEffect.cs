/*
 * Runs a short zoom-in that tracks the player, then eases back to the starting view and switches
 * itself off. SlowMotion disables player control, enables this script and the UI camera, and
 * nudges the player's body. Update then zooms toward size 3 for a quarter second of game time
 * while clamping the view, restores player control, and zooms back out. The UI camera mirrors this
 * camera while enabled and is reset and disabled with it.
 */
using UnityEngine;
public class CameraEffect : MonoBehaviour
{
    private float timer;
    public bool IsSlow;
    private Camera CameraObj;
    
    private float OriginalSize;
    private float TargetSize;

    private Transform Player;

    private CameraSizeFollow UICamera;
    void Awake()
    {
        CameraObj = this.GetComponent<Camera>();
        
        Player = GameObject.Find("View/Player").transform;
        UICamera = GameObject.Find("UI Camera").gameObject.GetComponent<CameraSizeFollow>();
    }

    // Use this for initialization
    void Start()
    {
        // Captured at Start so the zoom-out returns to whatever size the scene set.
        OriginalSize = CameraObj.orthographicSize;
        TargetSize = 3.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsSlow == true)
        {
            // captureFramerate fixes deltaTime at 1/600 s per frame, so the 0.25 s timer below
            // spans 150 frames however fast they render, which stretches the action on screen.
            Time.captureFramerate = 600;

            // Closes 5% of the remaining gap each frame; for example, going from 5 toward 3, the
            // first step gives 4.9.
            CameraObj.orthographicSize = Mathf.Lerp(CameraObj.orthographicSize, TargetSize, 0.05f);
            if (Player != null)
            {
                CameraObj.transform.position = new Vector3(Player.position.x, Player.position.y, this.transform.position.z);
            }
            // These four checks keep the view centre within -3.6..3.6 horizontally and -2..2
            // vertically.
            if (CameraObj.transform.position.y < -2.0f)
            {
                CameraObj.transform.position = new Vector3(CameraObj.transform.position.x, -2.0f, CameraObj.transform.position.z);
            }
            if (CameraObj.transform.position.y > 2.0f)
            {
                CameraObj.transform.position = new Vector3(CameraObj.transform.position.x, 2.0f, CameraObj.transform.position.z);
            }
            if (CameraObj.transform.position.x < -3.6f)
            {
                CameraObj.transform.position = new Vector3(-3.6f, CameraObj.transform.position.y, CameraObj.transform.position.z);
            }
            if (CameraObj.transform.position.x > 3.6f)
            {
                CameraObj.transform.position = new Vector3(3.6f, CameraObj.transform.position.y, CameraObj.transform.position.z);
            }
            timer += Time.deltaTime;
            if (timer >= 0.25f)
            {
                timer = 0.0f;
                IsSlow = false;
                Time.captureFramerate = 0;
                Player.gameObject.GetComponent<Player_Control>().enabled = true;
            }
        }
        else
        {
            // The zoom-out eases faster, at 15% of the gap per frame. The check below ends it once
            // the size is less than 0.01 under the original, then snaps the camera to its fixed
            // home position.
            CameraObj.orthographicSize = Mathf.Lerp(CameraObj.orthographicSize, OriginalSize, 0.15f);
            if ((OriginalSize - CameraObj.orthographicSize) < 0.01f)
            {
                CameraObj.orthographicSize = OriginalSize;
                CameraObj.transform.position = new Vector3(0, 0, -10);
                UICamera.resetPos();
                UICamera.enabled = false;
                this.enabled = false;
            }
        }
    }
    public void SlowMotion()
    {
        Player.gameObject.GetComponent<Player_Control>().enabled = false;
        UICamera.enabled = true;
        this.enabled = true;
        timer = 0.0f;
        IsSlow = true;
        // The body is made dynamic so the small diagonal force can move it during the zoom.
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
        Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.0f, 1.0f));
    }
}
