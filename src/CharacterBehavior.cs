/*
 * Runs one character, player or enemy (chosen by the GameObject tag), on top of the stats held by
 * CharacterData: dashes, attacks, damage, healing, death, revival, energy and the skill button.
 * Awake caches components and scene objects found by path. Update keeps the character inside the
 * arena and runs the timed near-death and revival states. Incoming hits go through a setHurt
 * overload, which works out the final damage and hands it to DeductionHP. Reaching zero HP leads
 * to DestroyCharacter, which pays out drops and coins for enemies or starts the revive-or-result
 * sequence for the player. Coroutines turn short-lived flags such as stiffness, hurting and
 * disabled controls back off after fixed delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CurrentHP, MaxHP, Energy, ATK, Height, Velocity, the drop chances, Atk_Authority and the
/// animation helpers used here are not declared in this class and come through CharacterData.
/// </summary>
public class CharacterBehavior : CharacterData
{
    public bool IsBoss;                     // 是否為Boss
    public bool IsSummon;                   // 是否為召喚魔
    [HideInInspector]
    public bool IsEnergy;                   // 是否有能量
    /// <summary>
    /// Set when a floor trigger first lands the character and cleared when a player leaves the
    /// floor, so the switch to kinematic and the landing effect happen once per landing.
    /// </summary>
    private bool IsLanding;                 // 是否跳躍(射線)
    [HideInInspector]
    public LevelManager LevelManagerScritp; // 關卡管理
    public ComboDisplay ComboControl;       // 連擊
    private CharacterChangeColor CharColor; // 角色變色
    private SkeletonGhost GhostScritp;      // 殘影
    private Rigidbody2D Char_Rig;           // 角色剛體
    private shake Char_Shake;               // 角色震動
    private DropControl Drop_Control;       // 掉落物
    private CoinDisplay Coin_Display;       // 錢錢
    [HideInInspector]
    public NumDisplay NumDosplayScritp;     // 傷害數字(角色)
    [HideInInspector]
    public HpDisplay HpDisplayScritp;       // 血量顯示(角色)
    private Vector3 Direction;              // 方向(向量)
    private bool IsWalking;                 // 是否走
    [HideInInspector]
    public bool IsHurting;                  // 是否受傷(停留時間)
    [HideInInspector]
    public CharSightAndSound Char_SightAndSound;    // 互動系統(殘影特效...)
    [HideInInspector]
    public PlayerHpDisplay PlayerHp_Display;        // 玩家血量
    [HideInInspector]
    public PlayerEnergyDisplay PlayerEnergy_Display;// 玩家能量
    [HideInInspector]
    public int MoribundNum;                 // 瀕死次數
    [HideInInspector]
    public bool Moribund;                   // 是否瀕死
    [HideInInspector]
    public float MoribundTimer;             // 瀕死計時器
    [HideInInspector]
    public ParticleSystem MoribundEffect;
    [HideInInspector]
    public bool IsRevive;                   // 是否復活
    [HideInInspector]
    public float ReviveTimer;               // 復活計時器
    [HideInInspector]
    public bool IsHurt;                     // 是否受傷(持續)
    public GameObject SkillBtn;             // 技能按鈕
    private SkillControl Skill_Control;     // 技能管理
    /// <summary>
    /// Index of the next player attack animation, cycling 1, 2, 3, 1 so that Atk1 to Atk3 play in
    /// turn.
    /// </summary>
    private int AtkNum = 1;                 // 攻擊招
    /// <summary>
    /// Length in seconds of the near-death state, counted by MoribundTimer in Update.
    /// </summary>
    private float MoribundInterval = 1f;    // 瀕死時間

    /// <summary>
    /// x works as an on switch (the shake runs only when it equals 1), and y, z, w are passed to
    /// the camera shake when the built-in skill fires.
    /// </summary>
    public Vector4[] PlayerSkillShake = new Vector4[1];
    /// <summary>
    /// Only y, z, w are read, as camera shake arguments on every player attack; x is not checked.
    /// </summary>
    public Vector4[] PlayerAtkShake = new Vector4[1];

    void Awake()
    {
        Moribund = false;
        Is_Invincible = false;

        // Both initializers run before the lookups below, and Energy.x is read further down for
        // the player's energy bar maximum.
        Anim_Initialize();  // 動畫初始化

        Data_Initialize();  // 數值初始化

        // Scene objects are looked up by name and path. These objects must exist under exactly
        // these names when Awake runs, or GetComponent is called on a null result.
        LevelManagerScritp = GameObject.Find("LevelManager").GetComponent<LevelManager>();

        Char_Rig = GetComponent<Rigidbody2D>();

        Char_Shake = GetComponent<shake>();

        CharColor = GetComponent<CharacterChangeColor>();

        HpDisplayScritp = GetComponent<HpDisplay>();

        NumDosplayScritp = GetComponentInChildren<NumDisplay>();

        Drop_Control = GameObject.Find("View/DropDisplay").GetComponent<DropControl>();

        Coin_Display = GameObject.Find("UI/Money_Text").GetComponent<CoinDisplay>();

        // Player-only UI: the HP and energy bars. The energy bar's maximum is taken from Energy.x
        // truncated to int, and the player is placed at z = -1.
        if (gameObject.tag == "Player")
        {
            PlayerHp_Display = GameObject.Find("UI/HP").GetComponent<PlayerHpDisplay>();
            PlayerEnergy_Display = GameObject.Find("UI/Energy").GetComponent<PlayerEnergyDisplay>();
            PlayerEnergy_Display.MaxEnergy = (int)Energy.x;
            transform.position = new Vector3(transform.position.x, transform.position.y, -1f);
        }
        Char_SightAndSound = GetComponent<CharSightAndSound>();

        if (gameObject.tag == "Player")
        {
            Skill_Control = GameObject.Find("SkillControl").GetComponent<SkillControl>();
            // Players start with Atk_Authority 1, the same value Sprint gives them; Sprint gives
            // non-players 2.
            Atk_Authority = 1;
        }
    }

    void Start()
    {        
        IsLanding = false;
        if (gameObject.tag == "Player")
        {
            // Turns the skill button's animation off at the start; AddEnergy turns it on once
            // energy is full.
            SkillBtn.GetComponentInChildren<Animator>().SetBool("on", false);
        }
    }

    void Update()
    {
        // LockBorder runs first each frame, so out-of-bounds pushes and enemy Blew calls happen
        // before the state timers below.
        LockBorder();
        Delay();

        if (CurrentHP > 0 && !IsBoss)
        {
            // Keeps the floating HP bar above a living non-boss character. Its x is shifted left
            // by half the absolute x scale and its y is raised by Height.y: position (2, 0), scale
            // x -1.5 and Height.y 1.8 give (1.25, 1.8).
            HpDisplayScritp.Temp_Obj.transform.position = new Vector3(transform.position.x - Mathf.Abs(transform.localScale.x / 2f), transform.position.y + Height.y, transform.position.z);
        }

        // 瀕死
        if (Moribund)   // 狀態
        {
            // Each frame of near-death repaints the near-death colour and forces invincibility, so
            // the setHurt overloads that check Is_Invincible ignore hits. At 60 fps the timer
            // passes 1 second after about 60 frames, and the state ends.
            CharColor.MoribundColor();
            Is_Invincible = true;           // 無敵
            MoribundTimer += Time.deltaTime;  // 時間向前
            if (MoribundTimer >= MoribundInterval)  // 時間到EX.1秒)
            {
                Moribund = false;               // 離開瀕死
                Is_Invincible = false;          // 解除無敵      
                MoribundTimer = 0f;             // 歸零
            }
        }

        // 復活
        if (IsRevive)   // 狀態
        {
            // ReviveTimer is not reset here; Revive clears it, so a second revive gets its window
            // too.
            ReviveTimer += Time.deltaTime;  // 時間向前
            // Revival lasts 3 seconds. Until then Is_Invincible, which was set true at death,
            // stays on. When it ends, the colour is restored.
            if (ReviveTimer >= 3f)  // 時間到EX.3秒)
            {
                IsRevive = false;                       // 離開復活
                Is_Invincible = false;                  // 解除無敵
                CharColor.ResetColor();                 // 變色
            }
        }
    }

    /// <summary>
    /// 衝刺(參數:目標/動畫名稱)
    /// </summary>
    public void Sprint(Transform target, string AnimName)
    {
        // Dash toward a target: sets IsDelay, makes the body dynamic and puts it to sleep, turns
        // to face the target, then pushes it along the unit direction, so the push does not depend
        // on distance.
        IsDelay = true;
        Char_Rig.isKinematic = false;
        Char_Rig.Sleep();
        
        LookPos(target.position);
        Direction = target.position - transform.position;

        // Force is Velocity.y times 1.5, so Velocity.y 400 gives a push of 600 toward the target.
        Char_Rig.AddForceAtPosition(Direction.normalized * Velocity.y * 1.5f, transform.position);
        if (gameObject.tag == "Player")
        {
            // Players get Atk_Authority 1 and every other tag gets 2; the given animation then
            // loops.
            Atk_Authority = 1;
        }
        else
        {
            Atk_Authority = 2;
        }
        setAnim(AnimName, true);
    }

    public void Sprint(Vector3 Pos, string AnimName)
    {
        // Same steps as the Transform overload, but it aims at a fixed position.
        IsDelay = true;
        Char_Rig.isKinematic = false;
        Char_Rig.Sleep();
        LookPos(Pos);
        Direction = Pos - transform.position;
        Char_Rig.AddForceAtPosition(Direction.normalized * Velocity.y * 1.5f, transform.position);
        if(gameObject.tag == "Player")
        {
            Atk_Authority = 1;
        }
        else
        {
            Atk_Authority = 2;
        }
        setAnim(AnimName, true);
    }

    public void Sprint(Vector3 targetPos, string AnimName, string tt)
    {
        // Differs from the other overloads by pushing with AddForce at the centre of mass and a
        // factor of 1.2 instead of 1.5.
        IsDelay = true;
        Char_Rig.isKinematic = false;
        Char_Rig.Sleep();
        LookPos(targetPos);
        Direction = targetPos - transform.position;
        Char_Rig.AddForce(Direction.normalized * Velocity.y * 1.2f);    // 衝刺起來
        if (gameObject.tag == "Player")
        {
            Atk_Authority = 1;
        }
        else
        {
            Atk_Authority = 2;
        }
        setAnim(AnimName, true);
    }

    public void set_stiffTime()
    {
        // Stiffness lasts 0.25 seconds. Overlapping calls each start their own reset, so the
        // earliest pending reset clears the flag: calls at 0 and 0.2 seconds end it at 0.25, not
        // 0.45.
        Is_stiffTime = true;
        StartCoroutine(reset_stiffTime(0.25f));
    }

    IEnumerator reset_stiffTime(float waitTimer)
    {
        yield return new WaitForSeconds(waitTimer);
        Is_stiffTime = false;
    }

    public void Attack()
    {
        // Only the player attacks through this method; for other tags it does nothing.
        if (gameObject.tag == "Player")
        {
            GetComponent<Player_Control>().setDelayTime(0.1f);
            string AtkAnim = "Atk" + AtkNum.ToString();
            // Charge and then the current AtkN animation are set directly, replacing what plays. A
            // follow-up animation is then queued after 0.15 seconds.
            setAnim("Charge", false);
            setAnim(AtkAnim, false);
            // Above y = -2, Charge follows the attack. At or below it, Idle follows and the body
            // becomes dynamic with a small upward push of 140.
            if (transform.position.y > -2f)
            {
                addAnim("Charge", true, 0.15f);
            }
            else
            {
                addAnim("Idle", true, 0.15f);
                Char_Rig.isKinematic = false;
                Char_Rig.AddForce(new Vector2(0f, 140f));
            }
            // Advances the combo; after Atk3 it wraps back to Atk1.
            AtkNum++;
            if (AtkNum > 3)
            {
                AtkNum = 1;
            }

            // shake
            shake shakeScript = GameObject.Find("Main Camera").GetComponent<shake>();
            // Shakes the camera on every attack with the y, z, w of PlayerAtkShake[0].
            shakeScript.ShakeIt(PlayerAtkShake[0].y, PlayerAtkShake[0].z, PlayerAtkShake[0].w);
        }
    }

    public void setHurt(float value, bool IsCRITC, bool IsEnemy, float opponentCRITD)
    {
        // Nothing happens when the character is already at 0 HP or is invincible.
        if (CurrentHP > 0 && !Is_Invincible)  // 狀態
        {
            // 數值
            float CritMultiplier = (IsCRITC == true) ? opponentCRITD / 100f : 1f;
            value = value * CritMultiplier;

            if (gameObject.tag == "Player")     // 是玩家
            {
                if (MoribundNum == 0)          // 能抵擋死亡(瀕死)
                {
                    // The player's first lethal hit is absorbed: with 5 HP and 60 damage, HP
                    // becomes 1, both bars show 1/100 whatever MaxHP is, and MoribundNum becomes
                    // 1. Update then runs the one-second invincible near-death state. The damage
                    // number still shows the full 60.
                    if (CurrentHP - value <= 0)          // 受到傷害不小於0
                    {
                        CurrentHP = 1;
                        float HpRate = 1f / 100f;
                        HpDisplayScritp.enabled = true;
                        HpDisplayScritp.setValue(HpRate);               // 血條動作
                        PlayerHp_Display.setHp(HpRate);                 // 血條動作

                        MoribundNum++;
                        Moribund = true;
                        NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                        NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害
                    }
                    else             // 正常扣血
                    {
                        Char_Shake.ShakeIt();                       // 玩家受傷特效
                        // Damage is truncated to int for both the deduction and the number, so
                        // 37.5 deducts and shows 37. This path can bring HP to 0 and kill.
                        DeductionHP((int)value);                        // 扣除血量
                        NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                        NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害
                    }
                }
                else      // 死了                       
                {
                    // Once MoribundNum is nonzero, no further save is given and lethal hits kill
                    // through DeductionHP.
                    Char_Shake.ShakeIt();
                    DeductionHP((int)value);
                    NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                    NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害
                }
            }
            else            // 敵人
            {
                // Enemies get no near-death save.
                Char_Shake.ShakeIt();                       // 觸發檢查
                DeductionHP((int)value);
                NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害                
            }
        }
    }

    /// <summary>
    /// Same as the four-argument overload, except that a critical hit always doubles the damage: 25
    /// becomes 50.
    /// </summary>
    public void setHurt(float value, bool IsCRITC, bool IsEnemy)
    {
        if (CurrentHP > 0 && !Is_Invincible)  // 狀態
        {
            // 數值
            float CritMultiplier = (IsCRITC == true) ? 2 : 1;
            value = value * CritMultiplier;

            if (gameObject.tag == "Player")     // 是玩家
            {
                if (MoribundNum == 0)          // 能抵擋死亡(瀕死)
                {
                    if (CurrentHP - value <= 0)          // 受到傷害不小於0
                    {
                        CurrentHP = 1;
                        float HpRate = 1f / 100f;
                        HpDisplayScritp.enabled = true;
                        HpDisplayScritp.setValue(HpRate);               // 血條動作
                        PlayerHp_Display.setHp(HpRate);                 // 血條動作

                        MoribundNum++;
                        Moribund = true;
                        NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                        NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害
                    }
                    else             // 正常扣血
                    {
                        Char_Shake.ShakeIt();                       // 玩家受傷特效
                        DeductionHP((int)value);                        // 扣除血量
                        NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                        NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害
                    }
                }
                else      // 死了                       
                {
                    Char_Shake.ShakeIt();
                    DeductionHP((int)value);
                    NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                    NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害
                }
            }
            else            // 敵人
            {
                Char_Shake.ShakeIt();                       // 觸發檢查
                DeductionHP((int)value);
                NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
                NumDosplayScritp.setNum((int)value, IsCRITC, IsEnemy);   // 跳字=終止傷害                
            }
        }
    }

    /// <summary>
    /// Sends value to the DeductionHP overload that adds to CurrentHP, so setHurt(30) at 50 of 100
    /// HP gives 80. It does not check invincibility, only that HP is above 0, and shows the number
    /// without crit or enemy flags.
    /// </summary>
    public void setHurt(float value)
    {
        if (CurrentHP > 0)
        {
            DeductionHP((int)value, "re");
            NumDosplayScritp.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y, transform.position.z);
            NumDosplayScritp.setNum((int)value);   // 跳字=終止傷害
        }
    }

    public void DeductionHP(int value)
    {
        CurrentHP -= value;
        // HpRate is taken before any clamp: 30 of 100 HP minus 10 gives 0.2.
        float HpRate = CurrentHP / MaxHP.y;
        if (HpDisplayScritp)
        {
            HpDisplayScritp.enabled = true;
        }
        // The character's own bar is updated only while HP stays positive. At 0 or below, HP is
        // clamped to 0 and DestroyCharacter runs before the tag-specific reactions below.
        if (CurrentHP > 0)
        {
            HpDisplayScritp.setValue(HpRate);               // 血條動作
        }
        if (CurrentHP <= 0)             // 血量計算
        {
            CurrentHP = 0;                  // 數值消除
            DestroyCharacter();             // 角色摧毀
        }
        if (gameObject.tag == "Enemy")  // 敵人(UI顯示)
        {
            // Every hit on an enemy adds AI stamina, plays Hurt and, if the enemy is alive, queues
            // Idle after 1 second. A dead boss gets gravity 1 and its Die animation if its
            // skeleton has one, otherwise Idle.
            gameObject.GetComponent<Enemy_AI_Control>().AddStamina();
            setAnim("Hurt", false);
            if (CurrentHP > 0)
            {
                addAnim("Idle", true, 1.0f);
            }
            else
            {
                if (IsBoss)
                {
                    GetComponent<Rigidbody2D>().gravityScale = 1f;
                    if (CharacterAnim.skeleton.data.FindAnimation("Die") != null)
                    {
                        addAnim("Die", false, 1.0f);
                    }
                    else
                    {
                        addAnim("Idle", true, 1.0f);
                    }
                }
            }

            CharColor.setBlink();       // 顏色閃爍效果執行

            Vector3 Pos = new Vector3(transform.position.x, transform.position.y + Height.y / 1.2f, transform.position.z);

            // Every enemy hit, fatal ones included, drops one LightBall at Height.y / 1.2 above
            // its position: 1.5 up for Height.y 1.8.
            Drop_Control.Drop("LightBall", 1, Pos);
        }
        else if (gameObject.tag == "Player")// 玩家(UI顯示)
        {
            PlayerHp_Display.setHp(HpRate);
            if (CurrentHP > 0)
            {
                // The loaded value picks the hurt sound: 0 and 1 play different sounds and any
                // other value plays none. Hurt plays, and IsHurting stays set for 0.1 seconds,
                // only while the player survives.
                int Decision = Base64.loadDecrypted("CHARCHOOSE", 8, 7);
                if (Decision == 0)
                {
                    LevelManagerScritp.audioScritp.SEPlayOneShot(102);
                }
                else if (Decision == 1)
                {
                    LevelManagerScritp.audioScritp.SEPlayOneShot(101);
                }
                setAnim("Hurt", false);
                IsHurting = true;
                StartCoroutine(HurtTimer(0.1f));
            }
        }
        CharColor.setBlink();       // 顏色閃爍效果執行
    }

    public void DeductionHP(int value, string TT)
    {
        // Healing path used by setHurt(float): it adds value and clamps to 0..MaxHP.y, so 90 of
        // 100 healed by 30 ends at 100.
        CurrentHP += value;
        CurrentHP = Mathf.Clamp(CurrentHP, 0f, MaxHP.y);
        // Resets MoribundNum, which re-arms the player's one lethal-hit save, and clears any
        // near-death colour.
        MoribundNum = 0;
        CharColor.ResetColor();
        float HpRate = CurrentHP / MaxHP.y;
        if (HpDisplayScritp)
        {
            HpDisplayScritp.enabled = true;
        }
        if (CurrentHP > 0)
        {
            HpDisplayScritp.setValue(HpRate);               // 血條動作
        }
        // Only a negative value can reach this, because setHurt(float) calls this overload only
        // while HP is above 0.
        if (CurrentHP <= 0)             // 血量計算
        {
            CurrentHP = 0;                  // 數值消除
            DestroyCharacter();             // 角色摧毀
        }
        if (gameObject.tag == "Enemy")
        {
            CharColor.setBlink();       // 顏色閃爍效果執行
        }
        else if (gameObject.tag == "Player")// 玩家(UI顯示)
        {
            PlayerHp_Display.setHp(HpRate);
        }
        CharColor.setBlink();       // 顏色閃爍效果執行
    }

    public void DestroyCharacter()
    {
        CameraEffect CameraEffectControl = GameObject.Find("Main Camera").GetComponent<CameraEffect>();
        // Reacts to reaching 0 HP by tag; any tag other than Enemy or Player does nothing here.
        switch (gameObject.tag)
        {
            case "Enemy":               // 敵人死亡
                if (IsBoss)               // BOSS死亡
                {
                    // Boss death: the rigidbody constraints are lifted, slow motion starts, and
                    // the boss bar shows 0 / max before the HP display is turned off. The AI is
                    // then stopped, and the object is removed after 2 seconds by KillEnemy.
                    Char_Rig.constraints = RigidbodyConstraints2D.None;
                    CameraEffectControl.SlowMotion();
                    HpDisplayScritp.BossHP.value = 0;
                    HpDisplayScritp.BossHP_text.text = 0 + " / " + (int)MaxHP.y;
                    HpDisplayScritp.enabled = false;
                    GetComponent<Enemy_AI_Control>().stopAll();
                    StartCoroutine(KillEnemy(2f));

                    Char_SightAndSound.CharEffectPlay("Bossdie");
                    GetComponent<Enemy_AI_Control>().deleteRemote();
                    Vector3 pos = transform.position;

                    // Random.Range with ints excludes the maximum, so 3 or 4 coins drop.
                    int CoinNum = Random.Range(3, 5);
                    Drop_Control.Drop("Scroll", 1, pos);

                    Drop_Control.Drop("Coin", CoinNum, pos);
                    // Conversion is drawn between CionDropProb and 1.2 times that, multiplied by
                    // the stage and truncated. Half of it, by integer division, is added to both
                    // coin counters: stage 5 with CionDropProb 2 gives Get 10 to 12, adding 5 or
                    // 6.
                    float Conversion = Random.Range(CionDropProb, CionDropProb * 1.2f);
                    int Get = (int)(LevelManagerScritp.Enemy_Generator_Control.Stage * Conversion);
                    Coin_Display.targetValue += Get / 2;
                    Coin_Display.totalValue += Get / 2;
                }
                else                      // 普通怪死亡
                {
                    Char_SightAndSound.CharEffectPlay("die");
                    Vector3 pos = transform.position;
                    int CoinNum = Random.Range(3, 5);

                    LevelManagerScritp.audioScritp.SEPlayOneShot(71);

                    if (Char_SightAndSound.DieAudio != null)
                    {
                        Char_SightAndSound.CharAudioPlay("die");
                    }
                    if (Char_SightAndSound.DieEffect != null)
                    {
                        Char_SightAndSound.DieEffect.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y / 2f, transform.position.z);
                        Char_SightAndSound.DieEffect.Play();
                    }
                    GetComponent<Enemy_AI_Control>().deleteRemote();
                    // Summons give no coins or drops and are not counted by
                    // LevelManager.KillEnemy. They are only deactivated along with their HP bar,
                    // not destroyed.
                    if (!IsSummon)
                    {
                        Drop_Control.Drop("Coin", CoinNum, pos);

                        float Conversion = Random.Range(CionDropProb, CionDropProb * 1.2f);
                        int Get = (int)(LevelManagerScritp.Enemy_Generator_Control.Stage * Conversion);
                        Coin_Display.targetValue += Get / 2;
                        Coin_Display.totalValue += Get / 2;

                        // Random.Range(0, 100) gives 0 to 99, so the scroll drops only on 0, a 1
                        // in 100 chance. The weapon drops when the roll is below ItemDropProb,
                        // which acts as a percentage (15 gives 15%).
                        int Drop = Random.Range(0, 100);
                        if (Drop < 1)
                        {
                            Drop_Control.Drop("Scroll", 1, pos);
                        }

                        Drop = Random.Range(0, 100);
                        if (Drop < ItemDropProb)
                        {
                            Drop_Control.Drop("Weapon", 1, pos);
                        }

                        LevelManagerScritp.KillEnemy();
                        Char_SightAndSound.RemoveEffect();
                        // The object goes after 0.1 seconds and its damage number after 3.5
                        // seconds, so the last number can finish; the floating HP bar goes with
                        // the object.
                        Destroy(gameObject, 0.1f);
                        Destroy(NumDosplayScritp.gameObject, 3.5f);
                        Destroy(HpDisplayScritp.Temp_Obj, 0.1f);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                        HpDisplayScritp.Temp_Obj.SetActive(false);
                    }                    
                }
                break;
            case "Player":              // 玩家死亡
                // Player death disables attacking, starts slow motion, plays die, makes the player
                // invincible and resets the colour before the revive check.
                Atk_Authority = 0;
                CameraEffectControl.SlowMotion();
                setAnim("die", false);
                Is_Invincible = true;               // 無敵
                CharColor.ResetColor();             // 還原
                ReviveDetermine();                  // 復活判定
                break;
        }
    }

    /// <summary>
    /// 復活判定
    /// </summary>
    private void ReviveDetermine ()
    {
        ItemFieldControl ItemFieldControlScritp = GameObject.Find("UI/ItemField").GetComponent<ItemFieldControl>();

        // If UseRevive returns true, the player revives after 1 second. Otherwise
        // setGameResult(true) is called after 2 seconds through setVictory.
        if (ItemFieldControlScritp.UseRevive())
        {
            StartCoroutine(Revive(1f));
        }
        else
        {
            StartCoroutine(setVictory());
        }
    }

    /// <summary>
    /// 復活
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator Revive(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Starts the 3-second revive state counted in Update and re-enables CollisionEvent. It
        // plays Revive followed by Idle, then makes the body dynamic with a tiny upward push and
        // plays a sound.
        IsRevive = true;
        ReviveTimer = 0f;
        CharColor.TransparentColor();
        GetComponent<CollisionEvent>().enabled = true;
        setAnim("Revive", false);
        addAnim("Idle", true, 0f);
        Char_Rig.isKinematic = false;
        Char_Rig.AddForce(new Vector2(0f, 1f));
        LevelManagerScritp.audioScritp.SEPlayOneShot(78);
    }

    public IEnumerator HurtTimer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Ends the short hurt window that DeductionHP opens for the player.
        IsHurting = false;
    }

    IEnumerator setFailure()
    {
        yield return new WaitForSeconds(2f);
        LevelManagerScritp.setGameResult(false);
    }

    IEnumerator setVictory()
    {
        yield return new WaitForSeconds(2f);
        LevelManagerScritp.setGameResult(true);
    }

    public void AddEnergy()
    {
        // Adds one energy point per call unless IsEnergy is set. The sound plays on the call that
        // fills the bar: with Energy.x 5 and Energy.y 4, it plays, y becomes 5, and the skill
        // button becomes clickable and animated.
        if (!IsEnergy)
        {
            if (Energy.y == Energy.x - 1)
            {
                LevelManagerScritp.audioScritp.SEPlayOneShot(74);
            }
            Energy.y += 1;
            // The clamp keeps y at or below x, so calls at full energy leave it full and re-enable
            // the button again.
            Energy.y = Mathf.Clamp(Energy.y, 0f, Energy.x);
            if (Energy.y >= Energy.x)
            {
                Energy.y = Energy.x;
                SkillBtn.GetComponent<Image>().raycastTarget = true;
                SkillBtn.GetComponentInChildren<Animator>().SetBool("on", true);
            }
            PlayerEnergy_Display.setEnergy(Energy.y);
        }
    }

    // 使用技能
    public void skill()
    {
        // Acts only when energy equals the maximum, which AddEnergy reaches in whole steps. It
        // empties the bar and stops the button from taking clicks.
        if (Energy.y == Energy.x)
        {
            SkillBtn.GetComponent<Image>().raycastTarget = false;
            Energy.y = 0f;
            PlayerEnergy_Display.setEnergy(Energy.y);

            // The current weapon's w picks the skill. Above 0, SkillControl adds its skill. At 0
            // or below, the built-in effect fires at the player and deals three times ATK.y (ATK.y
            // 20 gives 60) through its DamageObject and collider.
            int WeaponSkill = (int)GameObject.Find("Deliverer").GetComponent<Deliverer>().CurrentWeapon.w;

            if (WeaponSkill > 0)
            {
                Skill_Control.Addskill();
            }
            else
            {
                Char_SightAndSound.SkillEffect.transform.position = transform.position;
                Char_SightAndSound.SkillEffect.Play();
                Char_SightAndSound.SkillEffect.GetComponent<DamageObject>().DamageValue = (int)ATK.y * 3;
                Char_SightAndSound.SkillEffect.GetComponent<DamageObject>().PlayDamageCollier();
                Char_SightAndSound.SkillEffect.GetComponent<Collider2D>().enabled = true;

                if (PlayerSkillShake[0].x == 1f)                // 鏡頭震動呼叫
                {
                    shake shakeScript = GameObject.Find("Main Camera").GetComponent<shake>();
                    shakeScript.ShakeIt(PlayerSkillShake[0].y, PlayerSkillShake[0].z, PlayerSkillShake[0].w);
                }
            }
            LevelManagerScritp.audioScritp.SEPlayOneShot(73);
            SkillBtn.GetComponentInChildren<Animator>().SetBool("on", false);
        }
    }

    IEnumerator KillEnemy(float waitTime)
    {
        // Boss removal after the delay counts the kill and plays the death effect. Other effects
        // are removed only when a die effect exists. The boss, its damage number and its HP bar
        // are then destroyed at once.
        yield return new WaitForSeconds(waitTime);
        LevelManagerScritp.KillEnemy();

        if (Char_SightAndSound.DieEffect != null)
        {
            Char_SightAndSound.DieEffect.transform.position = new Vector3(transform.position.x, transform.position.y + Height.y / 2f, transform.position.z);
            Char_SightAndSound.DieEffect.Play();
            Char_SightAndSound.RemoveEffect();
        }

        Destroy(gameObject);
        Destroy(NumDosplayScritp.gameObject);
        Destroy(HpDisplayScritp.Temp_Obj);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        string E_Tag = collision.tag;
        switch (E_Tag)
        {
            case "Floor":      // 地板
                // Only the first frame of floor contact while alive acts: the body becomes
                // kinematic, IsLanding is set and the landing effect plays. Later frames do
                // nothing until IsLanding is cleared.
                if (IsLanding == false && GetComponent<CharacterData>().CurrentHP > 0f)
                {
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    IsLanding = true;
                    if (Char_SightAndSound.LandEffect != null)
                    {
                        Char_SightAndSound.LandEffect.transform.position = transform.position;
                        Char_SightAndSound.LandEffect.Play();
                    }
                }
                break;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        string E_Tag = collision.tag;
        switch (E_Tag)
        {
            case "Floor":      // 地板
                // Only a living player is handled on leaving the floor: the body turns dynamic
                // again, IsLanding is cleared and UpEffect plays. UpEffect must be set, unlike
                // LandEffect, which is null-checked.
                if (GetComponent<CharacterData>().CurrentHP > 0f && tag == "Player")
                {
                    GetComponent<Rigidbody2D>().isKinematic = false;
                    IsLanding = false;
                    Char_SightAndSound.UpEffect.transform.position = transform.position;
                    Char_SightAndSound.UpEffect.Play();
                }
                break;
        }
    }

    /// <summary>
    /// 看向目標位置
    /// </summary>
    public void LookPos(Vector2 Pos)
    {
        Direction = Pos - new Vector2(transform.position.x, transform.position.y);
        // Faces left or right by setting the sign of the x scale and keeping its size. Players use
        // a positive scale when the target is to the right, other tags a negative one. A target at
        // the same x counts as left.
        if (gameObject.tag == "Player")
        {
            if (Pos.x > transform.position.x)
            {
                float Dir_x = Mathf.Abs(transform.localScale.x);
                transform.localScale = new Vector3(Dir_x, transform.localScale.y, transform.localScale.z);
            }
            else
            {
                float Dir_x = Mathf.Abs(transform.localScale.x);
                transform.localScale = new Vector3(-Dir_x, transform.localScale.y, transform.localScale.z);
            }
        }
        else
        {
            if (Pos.x > transform.position.x)
            {
                float Dir_x = Mathf.Abs(transform.localScale.x);
                transform.localScale = new Vector3(-Dir_x, transform.localScale.y, transform.localScale.z);
            }
            else
            {
                float Dir_x = Mathf.Abs(transform.localScale.x);
                transform.localScale = new Vector3(Dir_x, transform.localScale.y, transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// 限制區域
    /// </summary>
    void LockBorder()
    {
        // Beyond x = ±7.4 the body is put to sleep and pushed back toward the middle with 100
        // sideways and 10 upward; enemies also run Blew.
        if (transform.position.x > 7.4f || transform.position.x < -7.4f)
        {
            Char_Rig.Sleep();
            if (transform.position.x > 0)
            {
                Char_Rig.AddForce(new Vector2(-100f, 10f));
            }
            else
            {
                Char_Rig.AddForce(new Vector2(100f, 10f));
            }
            if (gameObject.tag == "Enemy")
            {
                Blew();
            }
        }
        // Below y = -3.05 the character is snapped to -3 and made kinematic.
        if (transform.position.y < -3.05f)
        {
            transform.position = new Vector3(transform.position.x, -3f, transform.position.z);
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
        // The top limit depends on height: Height.y 2 gives 3.6. Above it the body gets a downward
        // push of 30 and enemies run Blew.
        if (transform.position.y > 4.6f - Height.y / 2f)
        {
            Char_Rig.Sleep();
            Char_Rig.AddForce(new Vector2(0f, -30f));
            if (gameObject.tag == "Enemy")
            {
                Blew();
            }
        }        
    }

    public void OnDestroy()
    {
        // Frees the floating HP bar object when the character is destroyed, so it does not outlive
        // the character.
        if (HpDisplayScritp != null)
        {
            if (HpDisplayScritp.Temp_Obj != null)
            {
                Destroy(HpDisplayScritp.Temp_Obj);
            }
        }
    }

    public void Blew()
    {
        Enemy_AI_Control AI_Control = GetComponent<Enemy_AI_Control>();
        // Affects only an enemy that has an AtkEffect and is mid-attack. Clearing IsAtking means
        // repeated out-of-bounds frames do not trigger it again for the same attack.
        if (Char_SightAndSound.AtkEffect != null && AI_Control.IsAtking)
        {
            LevelManagerScritp.audioScritp.SEPlayOneShot(31);
            Vector3 Pos = new Vector3(transform.position.x, transform.position.y + Height.y / 2f, -0.2f);
            ParticleSystem AtkEffectTemp = Instantiate(Char_SightAndSound.AtkEffect, Pos, Quaternion.identity) as ParticleSystem;
            AI_Control.IsAtking = false;
            AI_Control.NeedIdle = false;
            AI_Control.CharBehavior.Atk_Authority = 0;
            AI_Control.Idle();
            AtkEffectTemp.Play();
            Destroy(AtkEffectTemp.gameObject, 1f);
            // Deducts twice the max HP, 200 for MaxHP.y 100, which brings any HP not above max to
            // 0 and so runs DestroyCharacter.
            DeductionHP((int)MaxHP.y * 2);
        }
    }

    public void StopControl()
    {
        // Disables Player_Control for 0.1 seconds; other tags are ignored.
        if (gameObject.tag == "Player")
        {
            gameObject.GetComponent<Player_Control>().enabled = false;
            StartCoroutine(PlayControl(0.1f));
        }
    }

    IEnumerator PlayControl(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (gameObject.tag == "Player")
        {
            gameObject.GetComponent<Player_Control>().enabled = true;
        }
    }
}
