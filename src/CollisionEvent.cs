/*
 * Passes this object's 2D trigger contacts to the handlers of CollisionManagement. Entering a
 * trigger calls CollisionEventHandle once. Staying in one calls CollisionEventHandle2 at most once
 * per short interval while the character is alive. Floor contact switches the Rigidbody2D between
 * kinematic (landed) and dynamic (airborne).
 */
using UnityEngine;

public class CollisionEvent : CollisionManagement
{
    /// <summary>
    /// This keeps the landing switch from firing again on every stay callback while the character
    /// stands on the floor.
    /// </summary>
    bool IsLanding=false;
    float interval = 0.01f;
    float timer = 0;
    
    CharacterBehavior CharBehavior;

    void Start()
    {
        IsLanding = false;
        CharBehavior = GetComponent<CharacterBehavior> ();
    }

    void Update()
    {
    }

    //when character with something.
    void OnTriggerEnter2D (Collider2D collision)
    {
        CollisionEventHandle(collision.gameObject,gameObject);
    }

    void OnTriggerStay2D (Collider2D collision)
    {
        // One timer is shared by all overlapping colliders, so only the first callback after each
        // 0.01 s gap is handled, whichever collider it comes from.
        if (timer >= interval && CharBehavior.CurrentHP>0)
        {
            timer = 0f;
            CollisionEventHandle2(collision.gameObject,gameObject);
        }

        if (collision.tag == "Floor" && !IsLanding && GetComponent<CharacterData>().CurrentHP>0)
        {
            // A kinematic body ignores gravity, which keeps a landed character resting on the
            // floor trigger. The exit handler below makes it dynamic again.
            GetComponent<Rigidbody2D> ().isKinematic = true;
            IsLanding = true;
        }

        timer += Time.deltaTime;
    }
    void OnTriggerExit2D (Collider2D collision)
    {
        if (collision.tag == "Floor" && GetComponent<CharacterData>().CurrentHP>0)
        {
            GetComponent<Rigidbody2D> ().isKinematic = false;
            IsLanding = false;
        }
    }
}
