/*
 * Turns contacts between tagged objects into knockback, damage, animation and effects.
 * CollisionEventHandle handles a first contact and CollisionEventHandle2 an ongoing one. Each
 * branches first on this object's tag (Player or Enemy) and then on the other object's tag, and
 * pairs that are not listed do nothing. kbDir is +1 when self is to the right of the opponent, so
 * self is pushed right, and -1 otherwise; the opponent, when pushed, gets the opposite sign. Melee
 * clashes resolve only in favor of a strictly higher Atk_Authority, and damage comes from
 * DamageOperator.DmgCalc with a ratio of 1.
 */
using UnityEngine;

public abstract class CollisionManagement : MonoBehaviour
{
    //when character with something.
    public void CollisionEventHandle(GameObject opponent, GameObject self)
    {
        string tag = self.tag;
        string otherTag = opponent.tag;

        // kb comes from the object running this script, not from self. CollisionEvent passes its
        // own gameObject as self, so the two are the same there.
        Rigidbody2D kb = GetComponent<Rigidbody2D> ();

        int kbDir = 0;

        switch (tag)
        {
            case "Player":
            {
                CharacterBehavior selfCharBehavior = self.GetComponent<CharacterBehavior> ();

                switch (otherTag)
                {
                    case "Enemy":
                    {
                        // The enemy side is looked up in its parents, so a hit on a child collider
                        // of the enemy still finds its stats and body.
                        CharacterBehavior oppoCharBehavior = opponent.GetComponentInParent<CharacterBehavior> ();
                        // The damage is worked out before the authority check and is used only if
                        // the player's hit lands.
                        float damage_player = DamageOperator.DmgCalc (selfCharBehavior.ATK.y, oppoCharBehavior.DEF.y, 1);

                        Rigidbody2D oppokb = opponent.GetComponentInParent<Rigidbody2D> ();
                        Enemy_AI_Control oppoAIControl=opponent.GetComponentInParent<Enemy_AI_Control> ();
                        //Forward Count
                        if (self.transform.position.x > opponent.transform.position.x)
                        {
                            kbDir = 1;
                        }
                        else
                        {
                            kbDir = -1;
                        }

                        // With equal authority neither side acts, so nothing happens on this
                        // contact.
                        if (selfCharBehavior.Atk_Authority > oppoCharBehavior.Atk_Authority)
                        {
                            
                            kb.Sleep ();
                            // The player recoils by the enemy's reffectForce. With the (300, 200)
                            // that setValue assigns, and the player to the right of the enemy, the
                            // force is (300, 200). The enemy gets the player's reffectForce with x
                            // negated.
                            kb.AddForce (new Vector2 (oppoCharBehavior.reffectForce.x * kbDir, oppoCharBehavior.reffectForce.y));

                            Vector3 oppoPos = new Vector3(opponent.transform.position.x,
                                opponent.transform.position.y + oppoCharBehavior.Height.y / 2,
                                opponent.transform.position.z);
                            Vector3 selfPos = new Vector3(self.transform.position.x,
                                self.transform.position.y + selfCharBehavior.Height.y / 2,
                                self.transform.position.z);
                            
                            // The hit effect sits halfway between the two bodies, with each
                            // position raised by half its Height.
                            Vector3 ForceEffectPos = (oppoPos + selfPos) / 2;

                            // A blow that lands on an enemy in mid-attack does not knock it back
                            // or hurt it. Instead sound 50 and the "Invalid" effect play at the
                            // contact point.
                            if (!oppoAIControl.IsAtking)
                            {
                                oppokb.Sleep();
                                // The enemy may have been made kinematic by landing, and only a
                                // dynamic body reacts to AddForce.
                                oppokb.isKinematic = false;
                                oppokb.AddForce(new Vector2(selfCharBehavior.reffectForce.x * -kbDir, selfCharBehavior.reffectForce.y));
                                
                                Vector2 oppoPos_2 = new Vector2(opponent.transform.position.x, opponent.transform.position.y);
                                selfCharBehavior.LookPos(oppoPos_2);

                                selfCharBehavior.Attack();

                                self.GetComponent<CharSightAndSound>().AtkEffect.transform.position = ForceEffectPos;

                                self.GetComponent<CharSightAndSound>().CharEffectPlay("atk");

                                bool IsCrit = DamageOperator.CritCalc(selfCharBehavior.CRITC.y);

                                // Stiff time is set before setHurt, and the crit roll uses the
                                // player's CRITC.y against a 0–99 draw.
                                oppoCharBehavior.set_stiffTime();
                                oppoCharBehavior.setHurt(damage_player, IsCrit, true, selfCharBehavior.CRITD.y);
                                // Each landed hit adds to the combo. Combo clears itself after 3.5
                                // s without another hit.
                                selfCharBehavior.ComboControl.AddCombo();
                            }
                            //swing an empty attack
                            else
                            {
                                selfCharBehavior.LevelManagerScritp.audioScritp.SEPlayOneShot(50);

                                selfCharBehavior.Attack();
                                self.GetComponent<CharSightAndSound>().CharEffectPlay("Invalid",(Vector2)ForceEffectPos);
                            }
                        }
                        break;
                    }
                    case "Floor":
                    {
                        // The landing animation plays only while the player is alive and not
                        // already in a ground or attack animation, so touching the floor does not
                        // cut those short. Idle is queued to loop afterward.
                        if (selfCharBehavior.CharacterAnim.AnimationName != "Land" && selfCharBehavior.CharacterAnim.AnimationName != "Idle" && selfCharBehavior.CharacterAnim.AnimationName != "Ready" && selfCharBehavior.CurrentHP > 0 && selfCharBehavior.CharacterAnim.AnimationName != "Atk1" && selfCharBehavior.CharacterAnim.AnimationName != "Atk2" && selfCharBehavior.CharacterAnim.AnimationName != "Atk3")
                        {
                            selfCharBehavior.setAnim("Land", false);
                            selfCharBehavior.addAnim("Idle", true, 0);
                        }
                        break;
                    }
                    case "Trap":
                    {
                        break;
                    }
                    case "Item":
                    {
                        break;
                    }
                    case "EnemyDamager":
                    {
                        // Is_stiffTime blocks a second hit while it is set. set_stiffTime is
                        // called below before the damage is applied.
                        if (selfCharBehavior.CurrentHP > 0 && !selfCharBehavior.Is_stiffTime)
                        {
                            if (self.transform.position.x > opponent.transform.position.x)
                            {
                                kbDir = 1;
                            }
                            else
                            {
                                kbDir = -1;
                            }
                            kb.Sleep ();
                            selfCharBehavior.set_stiffTime();
                            kb.isKinematic = false;
                            // Projectile knockback is a fixed (±200, 100) rather than the
                            // attacker's reffectForce.
                            kb.AddForce (new Vector2 (200 * kbDir, 100));
                        
                            DamageObject mDamageObject=opponent.GetComponent<DamageObject>();
                            
                            float damage_player = DamageOperator.DmgCalc (mDamageObject.DamageValue, selfCharBehavior.DEF.y, 1);
                            // Projectile hits on the player are never crits.
                            selfCharBehavior.setHurt(damage_player, false, false);
                            
                            if(mDamageObject.ExplodePrefab!=null)
                            {
                                mDamageObject.addExplode();
                            }
                        }
                        else
                        {
                            // The projectile still explodes when the hit is ignored, so it is used
                            // up either way.
                            DamageObject mDamageObject=opponent.GetComponent<DamageObject>();
                            if(mDamageObject.ExplodePrefab!=null)
                            {
                                mDamageObject.addExplode();
                            }
                        }
                        break;
                    }
                    case "BreakPoint":
                    {
                        
                        break;
                    }
                    case "Weakness":
                    {
                        break;
                    }
                    case "Wall":
                    {
                            // Walls push the player away with the same fixed (±200, 100) as a
                            // projectile hit.
                            kb.Sleep();
                            if (self.transform.position.x > opponent.transform.position.x)
                            {
                                kbDir = 1;
                            }
                            else
                            {
                                kbDir = -1;
                            }
                            kb.AddForce(new Vector2(200 * kbDir, 100));
                            
                            break;
                    }
                    default:
                    {
                        break;
                    }
                }
                break;
            }
            case "Enemy":
            {
                CharacterBehavior selfCharBehavior = self.GetComponent<CharacterBehavior> ();
                
                
                // This is looked up on this object, which the Floor case below needs in order to
                // read IsAtking.
                Enemy_AI_Control selfAIControl = GetComponent<Enemy_AI_Control> ();
                
                switch (otherTag)
                {
                    case "Player":
                    {

                        CharacterBehavior oppoCharBehavior = opponent.GetComponent<CharacterBehavior> ();

                        Rigidbody2D oppokb = opponent.GetComponentInParent<Rigidbody2D> ();

                        if (self.transform.position.x > opponent.transform.position.x)
                        {
                            kbDir = 1;
                        }
                        else
                        {
                            kbDir = -1;
                        }

                        float damage_enemy = DamageOperator.DmgCalc (selfCharBehavior.ATK.y, oppoCharBehavior.DEF.y, 1);

                        // Besides having higher authority, the enemy acts only against a living
                        // player who is not already in stiff time.
                        if (selfCharBehavior.Atk_Authority > oppoCharBehavior.Atk_Authority&& oppoCharBehavior.CurrentHP>0&& !oppoCharBehavior.Is_stiffTime)
                        {
                            kb.Sleep();    
                            oppokb.isKinematic = false;
                            oppokb.Sleep();                        
                            kb.AddForce (new Vector2(oppoCharBehavior.reffectForce.x * kbDir, oppoCharBehavior.reffectForce.y));
                            oppokb.AddForce(new Vector2(selfCharBehavior.reffectForce.x * -kbDir
                                        , selfCharBehavior.reffectForce.y));

                            // This already exceeds the player's authority, so it can be 0 only
                            // when the player's is negative. In that case both sides are knocked
                            // back and Attack plays, but no damage is dealt.
                            if (selfCharBehavior.Atk_Authority > 0)
                            {
                                selfCharBehavior.Blew();

                                oppoCharBehavior.setHurt(damage_enemy, false, false);
                                oppoCharBehavior.set_stiffTime();
                            }
                            
                            selfCharBehavior.Attack ();

                            // The player's combo is reset on any resolved enemy clash, including
                            // the no-damage case above.
                            oppoCharBehavior.ComboControl.RestCombo();
                        }
                        break;
                    }
                    case "Enemy":
                    {
                        break;
                    }
                    case "Floor":
                    {
                        // Landing is skipped mid-attack so the attack animation keeps playing.
                        if (!selfAIControl.IsAtking && selfCharBehavior.CurrentHP>0)
                        {
                            selfCharBehavior.setAnim("Land", false);
                            selfCharBehavior.addAnim("Idle", true, 0);
                        }
                        break;
                    }
                    case "Trap":
                    {
                        break;
                    }
                    case "Item":
                    {
                        break;
                    }
                    case "PlayerDamager":
                    {
                        kb.Sleep();
                        if (self.transform.position.x > opponent.transform.position.x)
                        {
                            kbDir = 1;
                        }
                        else
                        {
                            kbDir = -1;
                        }
                        // Enemies take a much larger fixed knockback, (±1000, 600), than the
                        // player's (±200, 100).
                        kb.AddForce (new Vector2(1000 * kbDir, 600));
                        
                        DamageObject mDamageObject=opponent.GetComponent<DamageObject>();
                        
                        float damage_enemy = DamageOperator.DmgCalc (mDamageObject.DamageValue, selfCharBehavior.DEF.y, 1);
                        // The crit stats come from the player found at the scene path
                        // "View/Player", which is looked up on every hit.
                        CharacterBehavior PlayerBase = GameObject.Find("View/Player").GetComponent<CharacterBehavior>();
                        
                        bool IsCrit = DamageOperator.CritCalc(PlayerBase.CRITC.y);
                        
                        selfCharBehavior.setHurt(damage_enemy, IsCrit, true, PlayerBase.CRITD.y);

                        break;
                    }
                    case "BreakPoint":
                    {
                        break;
                    }
                    case "Weakness":
                    {
                        break;
                    }
                    case "Wall":
                    {
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
                break;
            }
            default:
            {
                break;
            }

        }
        
    }

    /// <summary>
    /// This is called repeatedly during an overlap, at the rate CollisionEvent allows, so each
    /// branch can fire many times per contact.
    /// </summary>
    public void CollisionEventHandle2(GameObject opponent, GameObject self)
    {
        string tag = self.tag;
        string otherTag = opponent.tag;
        
        Rigidbody2D kb = GetComponent<Rigidbody2D> ();
        
        int kbDir = 0;

        switch (tag)
        {
            case "Player":
            {
                CharacterBehavior selfCharBehavior = self.GetComponent<CharacterBehavior>();
                // This can be null for tags other than Enemy, and only the Enemy branch reads it,
                // after a null check.
                CharacterBehavior oppoCharBehavior = opponent.GetComponentInParent<CharacterBehavior> ();

                switch (otherTag)
                {
                    case "Enemy":
                    {
                        if (self.transform.position.x > opponent.transform.position.x)
                        {
                            kbDir = 1;
                        }
                        else
                        {
                            kbDir = -1;
                        }

                        // Each handled tick marks the player as hurting and starts a new 0.15 s
                        // HurtTimer coroutine on this component.
                        selfCharBehavior.IsHurting = true;
                        StartCoroutine(selfCharBehavior.HurtTimer(0.15f));
                        if (kb != null && oppoCharBehavior != null)
                        {
                            // A fifth of the enemy's reffectForce is applied on every tick. For
                            // (300, 200) that is (±60, 40) each time, which adds up to a steady
                            // push apart while they overlap.
                            kb.AddForce(new Vector2(oppoCharBehavior.reffectForce.x * kbDir / 5f,
                                oppoCharBehavior.reffectForce.y / 5));
                        }
                        break;
                    }
                    case "EnemyDamager2":
                    {
                        // Sleep is called before the checks, so it runs on every handled tick of
                        // the overlap, even when the hit is ignored.
                        kb.Sleep();
                        if (selfCharBehavior.CurrentHP>0 && !selfCharBehavior.Is_stiffTime)
                        {
                            if (self.transform.position.x > opponent.transform.position.x)
                            {
                                kbDir = 1;
                            }
                            else
                            {
                                kbDir = -1;
                            }
                            
                            // Stiff time is set first, so the later ticks of the same overlap fall
                            // to the else branch and only trigger the explosion check.
                            selfCharBehavior.set_stiffTime();
                            kb.isKinematic = false;
                            kb.AddForce (new Vector2 (200 * kbDir, 100));
                            
                            DamageObject mDamageObject=opponent.GetComponent<DamageObject>();
                            
                            float damage_player = DamageOperator.DmgCalc (mDamageObject.DamageValue, selfCharBehavior.DEF.y, 1);
                            
                            selfCharBehavior.setHurt(damage_player, false, false);
                            
                            if(mDamageObject.ExplodePrefab!=null)
                            {
                                mDamageObject.addExplode();
                            }
                        }
                        else
                        {
                            DamageObject mDamageObject=opponent.GetComponent<DamageObject>();
                            if(mDamageObject.ExplodePrefab!=null)
                            {
                                mDamageObject.addExplode();
                            }
                        }
                        break;
                    }
                }
            break;
            }
            case "Enemy":
            {
                CharacterBehavior selfCharBehavior = self.GetComponent<CharacterBehavior> ();

                switch (otherTag)
                {
                    case "PlayerDamager2":
                    {
                        // As with the player branch, Sleep runs on every tick, even for a dead or
                        // stiff enemy.
                        kb.Sleep();
                        if(selfCharBehavior.CurrentHP>0&& !selfCharBehavior.Is_stiffTime)
                        {
                            // Setting stiff time before anything else lets each overlap with this
                            // damager hurt the enemy only once while stiff time lasts.
                            selfCharBehavior.set_stiffTime();

                            if (self.transform.position.x > opponent.transform.position.x)
                            {
                                kbDir = 1;
                            }
                            else
                            {
                                kbDir = -1;
                            }
                            kb.AddForce (new Vector2(1000 * kbDir, 600));
                            
                            DamageObject mDamageObject=opponent.GetComponent<DamageObject>();
                            
                            float damage_enemy = DamageOperator.DmgCalc (mDamageObject.DamageValue, selfCharBehavior.DEF.y, 1);
                            CharacterBehavior PlayerBase = GameObject.Find("View/Player").GetComponent<CharacterBehavior>();
                            
                            bool IsCrit = DamageOperator.CritCalc(PlayerBase.CRITC.y);
                            
                            selfCharBehavior.setHurt(damage_enemy, IsCrit, true, PlayerBase.CRITD.y);
                        }
                        break;
                    }
                }
                break;
            }
            default:
            {
                break;
            }

        }
        
    }
}
