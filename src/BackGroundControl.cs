/*
 * Swaps the scene's floor, backdrop and door sprites by one shared index, and switches the door,
 * its effect and the scene characters between hidden and shown. setBackGround picks the art, while
 * hideDoorAndBusinessman and showDoorAndBusinessman flip visibility. The door's collider is
 * toggled along with its renderer, so a hidden door also can't be clicked.
 */
using UnityEngine;
using System;
public class BackGroundControl : MonoBehaviour
{
    public Sprite[] FloorImage;
    public Sprite[] BackgroundImage;
    public Sprite[] DoorImage;
    public SpriteRenderer[] Floor;
    public SpriteRenderer BackGround;
    public SpriteRenderer Door;
    public GameObject DoorEffect;
    public ParticleSystem DoorParticle;
    public SpriteRenderer Businessman;
    public GameObject OldMan;
    public AudioManager audioScritp;
    public GameObject UnityAds;
    public bool enableNonUIClick = true;

    // Use this for initialization
    void Start()
    {
        // Found by object name at Start, so calling showDoorAndBusinessman before Start would use
        // a null reference.
        audioScritp = GameObject.Find("AudioSource").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    //先維持現在已有的三個場景的選用系統
    public void setBackGround(int Attribute)
    {
        // Attribute indexes all three sprite arrays, so each must hold at least Attribute+1
        // entries; both floor renderers get the same image.
        Floor[0].sprite = FloorImage[Attribute];
        Floor[1].sprite = FloorImage[Attribute];
        BackGround.sprite = BackgroundImage[Attribute];
        Door.sprite = DoorImage[Attribute];
    }
    //下次進場景時消失
    public void hideDoorAndBusinessman()
    {
        Door.gameObject.GetComponent<Collider2D>().enabled = false;
        Door.enabled = false;
        DoorEffect.SetActive(false);
        OldMan.SetActive(false);
        Businessman.gameObject.SetActive(false);
        // Hiding also turns off the ad object and OldMan, which showDoorAndBusinessman does not
        // turn back on.
        UnityAds.SetActive(false);
    }
    //對話結束即出場景
    public void showDoorAndBusinessman()
    {
        audioScritp.SEPlayOneShot(77);
        DoorParticle.Play();
        Door.gameObject.GetComponent<Collider2D>().enabled = true;
        Door.enabled = true;
        DoorEffect.SetActive(true);
        Businessman.gameObject.SetActive(true);
    }
}
