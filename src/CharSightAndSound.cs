/*
 * When the character wakes, each assigned effect prefab field inherited from CharEffect is
 * replaced with a live copy spawned at this character's position. RemoveEffect destroys those
 * copies. The audio references are found through the object named "AudioSource". After Awake, the
 * effect fields point at scene instances rather than prefabs.
 */
using UnityEngine;

public class CharSightAndSound : CharEffect {


	// Use this for initialization
	void Awake () {
        init();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void init() {
        AudioPlayer = GameObject.Find("AudioSource").GetComponent<AudioSource>();
        Audio_Manager = AudioPlayer.GetComponent<AudioManager>();
        if (DieEffect != null)
        {
            // The field is overwritten with the instance, so later code plays the copy; running
            // init twice would clone the clone.
            DieEffect = Instantiate(DieEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
        }
        if (AtkEffect != null)
        {
            AtkEffect = Instantiate(AtkEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
        }
        if (LandEffect != null)
        {
            LandEffect = Instantiate(LandEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
        }
        if (SkillEffect != null)
        {
            SkillEffect = Instantiate(SkillEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
            // The skill effect's collider starts off, so the effect can't touch anything until
            // other code enables it.
            if (SkillEffect.GetComponent<Collider2D>() != null)
            {
                SkillEffect.GetComponent<Collider2D>().enabled = false;
            }
        }
        if (ReviveEffect != null)
        {
            ReviveEffect = Instantiate(ReviveEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
        }
        if (UpEffect != null)
        {
            UpEffect = Instantiate(UpEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
        }
		if (InvalidEffect != null)
		{
			InvalidEffect = Instantiate(InvalidEffect, this.transform.position, Quaternion.identity) as ParticleSystem;
		}
    }
    public void RemoveEffect() {
        if (DieEffect != null)
        {
            // The death effect is destroyed after one second, giving it time to play; the others
            // are removed at once.
            Destroy(DieEffect.gameObject,1.0f);
        }
        if (AtkEffect != null)
        {
            Destroy(AtkEffect.gameObject);
        }
        if (LandEffect != null)
        {
            Destroy(LandEffect.gameObject);
        }
        if (SkillEffect != null)
        {
            Destroy(SkillEffect.gameObject);
        }
        if (ReviveEffect != null)
        {
            Destroy(ReviveEffect.gameObject);
        }
        if (UpEffect != null)
        {
            Destroy(UpEffect.gameObject);
        }
		if (InvalidEffect != null)
		{
			Destroy(InvalidEffect.gameObject);
		}
    }
}
