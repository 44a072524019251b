/*
 * Fades a group of digit sprites out and hands them back. getChild shows the group at full
 * opacity, and Update lowers alpha by 0.02 per frame. After about 50 frames, hideAll moves each
 * sprite to this object's parent, deactivates it, and then deactivates this object.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
    public SpriteRenderer[] SpriteGroup;
    float Fade = 1;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Fade -= 0.02f;
        for (int i = 0; i < SpriteGroup.Length; i++)
        {
            if (SpriteGroup[i] != null)
            {
                SpriteGroup[i].color = new Color(1, 1, 1, Fade);
            }
        }
        if (Fade<0.01f)
        {
            hideAll();
        }
	}
    public void getChild()
    {
        showAll();
    }
    void showAll()
    {
        for (int i = 0; i < SpriteGroup.Length; i++)
        {
            if (SpriteGroup[i] != null)
            {
                SpriteGroup[i].color = new Color(1,1,1,1);
                SpriteGroup[i].gameObject.SetActive(true);
            }
        }
        Fade = 1;
        gameObject.SetActive(true);
        this.enabled = true;
    }
    void hideAll()
    {
		for (int i=0;i<SpriteGroup.Length;i++)
        {
            if (SpriteGroup[i] != null)
            {
                // Each sprite leaves this group so it can be handed to another group later.
                SpriteGroup[i].transform.SetParent(transform.parent);
                SpriteGroup[i].gameObject.SetActive(false);
            }
        }
        Fade = 0;
        gameObject.SetActive(false);
        enabled = false;
    }
}
