/*
 * Moves a bullet in a straight line each frame until it leaves a fixed screen rectangle, then
 * shows an explosion and deactivates itself. On the first Update after activation it reads which
 * way Dir faces to mirror its sprite and pick a horizontal direction; when IsLookPlayer is set it
 * instead turns toward the player and flies along its local up. hide clears both flags, so the
 * next activation repeats this setup.
 */
using UnityEngine;

public class bulletForward_2 : MonoBehaviour {

    public BulletClass Bullet_Class;

    public Transform Dir;
    public float speed;
    public bool IsWorld;


    float s_speed;
    public bool IsLookPlayer;
    bool IsLook;
    bool StartShoot;

    public Vector3 Direction;

    Vector3 tempDirection;
    Vector2 LockBorderX, LockBorderY;
    Transform target;
    public GameObject ExplodeObj;

    void Awake()
    {
        // Damage comes from the enclosing BulletClass when there is one; otherwise DamageObject
        // keeps its own value.
        Bullet_Class = GetComponentInParent <BulletClass>();
        target = GameObject.Find("View/Player").transform;
        if (Bullet_Class != null) {
            GetComponent<DamageObject>().DamageValue = (int)Bullet_Class.DamageValue;
        }
    }

    void Start () {
        LockBorderY = new Vector2(-6.5f, 6.5f);
        LockBorderX = new Vector2(-8.4f, 8.4f);
        IsLook = false;
        StartShoot = false;
    }
	
	void Update () {
        
        if (!StartShoot)
        {
            Vector3 Dir_localScale = new Vector3(Dir.localScale.x, Dir.localScale.y, Dir.localScale.z);
            print("Dir:"+Dir_localScale);
            // Dir facing left (negative x scale) gives a negative own x scale and a positive x
            // direction; facing right gives the opposite. An x scale of exactly 0 leaves
            // tempDirection as it was.
            if (Dir_localScale.x < 0)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                 tempDirection = new Vector3(Mathf.Abs(Direction.x) * 1, Direction.y * Dir_localScale.y, Direction.z * Dir_localScale.z);
                print("LEFT_Obj" + tempDirection);
            }
            else
                if (Dir_localScale.x > 0)
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                 tempDirection = new Vector3(Mathf.Abs(Direction.x) * -1, Direction.y * Dir_localScale.y, Direction.z * Dir_localScale.z);
                print("LEFT_Obj" + tempDirection);
            }
            StartShoot = true;
        }

        if (!IsLook && IsLookPlayer)
        {
            IsLook = true;
            tempDirection = Vector3.up;
            LookAt();
        }
        
        // speed is applied per frame, not per second. Without IsWorld the move is along the
        // bullet's own axes, as it always is when aiming at the player.
        if (!IsLookPlayer)
        {
            if (IsWorld)
            {
                transform.Translate(tempDirection * speed, Space.World);
            }
            else
            {
                transform.Translate(tempDirection * speed, transform);
            }
        }
        else
        {
            transform.Translate(tempDirection * speed, transform);
        }
        LockBorder();
    }
    void LockBorder()
    {
        if (transform.position.y < LockBorderY.x || transform.position.y > LockBorderY.y || transform.position.x < LockBorderX.x || transform.position.x > LockBorderX.y)
        {
            hide();
        }
    }
    void hide()
    {
        // Dividing by 1.05 pulls the explosion back toward the origin: leaving at x = 8.82 puts it
        // at 8.4, on the border.
        ExplodeObj.transform.position=transform.position/1.05f;
        ExplodeObj.SetActive(true);
        IsLook = false;
        StartShoot = false;
        GetComponent<DamageObject>().addExplode();
        this.gameObject.SetActive(false);
        print("Hide");
    }

    /// <summary>
    /// Also enables and activates the bullet. Atan2 gives the angle from +x, and subtracting 90
    /// degrees makes local up point at the target: a target straight above gives rotation 0.
    /// </summary>
    public void LookAt()
    {
        this.enabled = true;
        gameObject.SetActive(true);
        Vector3 vectorToTarget = (target.position - transform.position).normalized;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = new Quaternion();
        q.eulerAngles = new Vector3(0, 0, angle - 90f);
        transform.rotation = q;
    }

}
