/*
 * Fires pooled bullets in a fan, each turned Emitter_angle degrees further round z than the last,
 * and hands each bullet its damage. With a zero interval it fires a burst of up to TargetNum
 * bullets in one frame and deactivates. Otherwise it releases one bullet per interval and
 * deactivates after TargetNum. The pool is built in Start and destroyed with this object.
 */
using UnityEngine;

public class Scatter : MonoBehaviour {

    public float DamageValue;
    
    public int TargetNum = 8; 
    public float Emitter_angle = 45;

    public GameObject Bullet_Prefab;
    public int MaxNum;
    public GameObject[] Bullet_Obj;

    int CurrentNum = 0;
    float Timer;
    public float TimeIntnterval;

    // Use this for initialization
    void Start() {
        // A bullet counts as free whenever it is inactive, so it rejoins the pool once
        // deactivated.
        Bullet_Obj = new GameObject[MaxNum];
        for (int a = 0; a < MaxNum; a++) {
            Bullet_Obj[a] = Instantiate(Bullet_Prefab, transform.position, Quaternion.identity) as GameObject;
            Bullet_Obj[a].SetActive(false);
        }

        // A BulletClass on this object or on a parent replaces the inspector damage value.
        if (GetComponentInParent<BulletClass>() != null) {
            DamageValue = GetComponentInParent<BulletClass>().DamageValue;
        }
    }

    // Update is called once per frame
    void Update() {
        // With the defaults of TargetNum 8 and angle 45, a zero interval gives a full ring of
        // eight bullets at 0, 45, …, 315 degrees.
        if (TimeIntnterval == 0) {
            setSummon();
            // Deactivating stops Update, so the burst happens once per activation.
            this.gameObject.SetActive(false);
        }
        else {
            Timer += Time.deltaTime;
            if (Timer >= TimeIntnterval) {
                setSummon(Timer);
                Timer = 0;
            }
        }
    }
    public void setSummon() {
        for (int a = 0; a < MaxNum; a++) {
            if (!Bullet_Obj[a].activeSelf) {
                Bullet_Obj[a].SetActive(true);
                Quaternion BulletRot = Quaternion.identity;
                // The angle comes from CurrentNum, which counts bullets fired, not pool slots, so
                // a busy slot leaves no gap in the fan.
                BulletRot.eulerAngles = new Vector3(0, 0, Emitter_angle * CurrentNum);
                Bullet_Obj[a].transform.rotation = BulletRot;
                Bullet_Obj[a].transform.position = transform.position;

                if (Bullet_Obj[a].GetComponent<DamageObject>() != null) {
                    Bullet_Obj[a].GetComponent<DamageObject>().setDamage((int)DamageValue);
                }

                CurrentNum++;
                // If the pool runs out before TargetNum bullets are fired, CurrentNum keeps its
                // count and the next burst continues the fan from there.
                if (CurrentNum >= TargetNum) {
                    CurrentNum = 0;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Releases one bullet per call, because the break follows the first free slot; the fan angle
    /// advances one step each time.
    /// </summary>
    public void setSummon(float Timer) {
        for (int a = 0; a < MaxNum; a++) {
            if (!Bullet_Obj[a].activeSelf) {
                Bullet_Obj[a].SetActive(true);
                Quaternion BulletRot = Quaternion.identity;
                BulletRot.eulerAngles = new Vector3(0, 0, Emitter_angle * CurrentNum);
                Bullet_Obj[a].transform.rotation = BulletRot;
                Bullet_Obj[a].transform.position = transform.position;

                if (Bullet_Obj[a].GetComponent<DamageObject>() != null) {
                    Bullet_Obj[a].GetComponent<DamageObject>().setDamage((int)DamageValue);
                }

                CurrentNum++;
                if (CurrentNum >= TargetNum) {
                    // After the TargetNum-th bullet, the emitter switches itself off and resets
                    // the count for its next activation.
                    this.gameObject.SetActive(false);
                    CurrentNum = 0;
                }
                break;
            }
        }
    }

    /// <summary>
    /// The bullets were instantiated without a parent, so they are destroyed here explicitly.
    /// </summary>
    void OnDestroy() {
        for (int a = 0; a < Bullet_Obj.Length; a++) {
            Destroy(Bullet_Obj[a]);
        }
    }
}
