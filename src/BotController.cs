/*
 * Drives one creature: each frame in the Game state it wanders by a rolled walk, run or idle
 * state, chases and attacks or flees the player by distance and BehaviourType, and removes itself
 * when it strays too far, stays outside its border or sinks below the water. ChangeState sets
 * State together with its animation and a random turn rate. GetHit lowers health from outside, and
 * Update then runs Death once and counts down DelayedDestroy. Every removal also drops the object
 * from BotSpawnPoint.Bots, and the trigger and collision handlers turn the bot around and set
 * turnAwayTimer, which pauses decisions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotController : MonoBehaviour
{
    [Header("Тип бота")]
    public BotType Type;
    public GameObject BonusGameObject;
    [Header("Тип анимации")]
    public bool WithAnimation;
    public bool IsAnimation;
    public GameObject AnimationObject;
    /// <summary>
    /// Each entry is passed to GameController.LootTheItem when the bot dies, so listing an item
    /// twice loots it twice.
    /// </summary>
    public ItemType[] BonusItems = new ItemType[] { ItemType.FriedMeat };
    public BotState State = BotState.Walk;
    public BotAggressiveness BehaviourType = BotAggressiveness.Aggressive;
    [Header("Настройка бота")]
    public int Scores = 50;
    public int HealthMax = 10;
    /// <summary>
    /// Set to HealthMax in Awake, and clamped at 0 by GetHit; Update treats any value of 0 or less
    /// as death.
    /// </summary>
    public float HealthCurrent;
    public float MoveSpeed = 1f;
    /// <summary>
    /// When the player is farther than this from AttackingPlace, the bot is destroyed.
    /// </summary>
    public float FarDistance = 120;
    /// <summary>
    /// Non-fish bots are destroyed below WaterHeight - 2.5 (e.g. 10 gives 7.5), and fish are held
    /// at or under WaterHeight.
    /// </summary>
    public float WaterHeight;
    public float DistanceToFollow = 60f;
    /// <summary>
    /// Attacks happen closer than this, movement stops closer than half of it, and fish turn
    /// straight at the player only beyond twice this distance.
    /// </summary>
    public float DistanceToAttack = 2.2f;
    public int Damage = 2;
    /// <summary>
    /// Cooldown in seconds, loaded into attackTimer after each hit.
    /// </summary>
    public float AttackTime = 1.5f;
    public GameObject AttackingPlace;
    /// <summary>
    /// Recomputed every frame from the player to AttackingPlace, not to this transform.
    /// </summary>
    public float CurrentDistance;
    public bool AddForceWhenBotDie;
    public GameObject NightVision;
    private bool isAlive = true;
    /// <summary>
    /// Seconds, counted only in the Game state, that a dead bot stays before it is destroyed.
    /// </summary>
    private float deadTimer = 1.5f;
    private bool canAttack = true;

    [Header("Звуки Атаки/Урона/Смерти")]
    public AudioClip SoundAttack;
    public AudioClip SoundGetHit;
    public AudioClip SoundDeath;

    //Internal
    private bool hasSound;
    /// <summary>
    /// Base forward speed: walking moves runSpeed * 2.5 and running runSpeed * 4.5 per second.
    /// OnEnable sets it to MoveSpeed / 2, so MoveSpeed 1 walks at 1.25 until a chase raises it to
    /// MoveSpeed.
    /// </summary>
    private float runSpeed;
    /// <summary>
    /// Yaw rate in degrees per second, rolled by ChangeState and zeroed while the bot faces a fixed
    /// direction.
    /// </summary>
    private float turnSpeed;
    private float attackTimer;
    private float turnAwayTimer;
    private float stateTimer;
    /// <summary>
    /// Zero means not counting; OnTriggerExit starts it at a positive value.
    /// </summary>
    private float outsideBorderTimer;
    private Transform player;
    /// <summary>
    /// Scratch rotation used to read a yaw before rebuilding an upright rotation from it.
    /// </summary>
    private Quaternion facing;
    private AudioSource sound;
    private Animator animator;
    private Animation animation;
    private Rigidbody rb;
    private Vector3 startPosition;

    // Use this for initialization
    void Awake()
    {
        HealthCurrent = HealthMax;
        player = GameController.Instance.pltr;
        facing = transform.rotation;
        sound = GetComponent<AudioSource>();

        // hasSound is true only if all three clips are assigned; otherwise PlaySound stays silent.
        if (SoundAttack != null && SoundDeath != null && SoundGetHit != null)
        {
            hasSound = true;
        }

        // Only one of the two animation components is fetched, and every later animation call
        // branches on IsAnimation the same way.
        if (IsAnimation)
        {
            animation = AnimationObject.GetComponent<Animation>();
        }
        else
        {
            animator = AnimationObject.GetComponent<Animator>();
        }

        rb = GetComponent<Rigidbody>();
        startPosition = transform.position;
    }

    void Start()
    {
        player = GameController.Instance.pltr;
    }

    void OnEnable()
    {
        State = BotState.Walk;
        // Sets the walk animation at once; ChangeState below repeats it and also rolls a turn
        // rate.
        if(WithAnimation)
            if (IsAnimation)
            {
                animation.CrossFade("walk");
            }
            else
            {
                animator.SetInteger("State", (int)State);
            }

        ChangeState(BotState.Walk);
        // Starts each enable at half speed, so wandering is slower than chasing.
        runSpeed = MoveSpeed / 2f;
    }

    /// <summary>
    /// Stores the new state and, when WithAnimation is set, either crossfades a named clip or sets
    /// the Animator State integer and a Speed of 0, 0.5 or 1. Walk and Run also roll a turn rate of
    /// ±45 or ±65 degrees per second, while Idle, Attack and Death keep the previous rate.
    /// </summary>
    void ChangeState(BotState newState)
    {
        State = newState;

        if(WithAnimation)
        {
            if (State == BotState.Idle)
            {
                if (IsAnimation)
                {
                    animation.CrossFade("idle");
                }
                else
                {
                    animator.SetInteger("State", (int)State);
                    animator.SetFloat("Speed", 0f);
                }
            }
            else if (State == BotState.Walk)
            {
                if (IsAnimation)
                {
                    animation.CrossFade("walk");
                }
                else
                {
                    animator.SetInteger("State", (int)State);
                    animator.SetFloat("Speed", 0.5f);
                }

                turnSpeed = UnityEngine.Random.Range(-45f, 45f);
            }
            else if (State == BotState.Run)
            {
                if (IsAnimation)
                {
                    animation.CrossFade("run");
                }
                else
                {
                    animator.SetInteger("State", (int)State);
                    animator.SetFloat("Speed", 1f);
                }

                turnSpeed = UnityEngine.Random.Range(-65f, 65f);
            }
            else if (State == BotState.Attack)
            {
                if (IsAnimation)
                {
                    // Play starts the attack clip at once instead of blending into it.
                    animation.Play("attack");
                }
                else
                {
                    animator.SetInteger("State", (int)State);
                    animator.SetFloat("Speed", 0f);
                }
            }
            else if (State == BotState.Death)
            {
                if (IsAnimation)
                {
                    animation.CrossFade("death");
                }
                else
                {
                    animator.SetInteger("State", (int)State);
                    animator.SetFloat("Speed", 0f);
                }
            }
        }


        else if (State == BotState.Walk)
        {
            turnSpeed = UnityEngine.Random.Range(-45f, 45f);
        }

        else if (State == BotState.Run)
        {
            turnSpeed = UnityEngine.Random.Range(-65f, 65f);
        }

    }

    // Update is called once per frame
    void Update()
    {

        // Nothing runs outside GameState.Game, including the death countdown.
        if (GameController.Instance.playerData.gameState == GameState.Game)
        {
            if (isAlive)
            {
                // A time above 0.5 counts as day and hides NightVision; otherwise it is shown.
                if (DayNightSurvival.Instance.time > 0.5)
                {
                    if (NightVision != null && NightVision.activeSelf)
                    {
                        NightVision.SetActive(false);
                        Damage = Damage / 1;
                    }
                }
                else
                {
                    if (NightVision != null && !NightVision.activeSelf)
                    {
                        Damage = Damage * 1;
                        NightVision.SetActive(true);
                    }
                }

                // At zero health the else branch calls Death, which clears isAlive, so it is not
                // reached again.
                if (HealthCurrent > 0)
                {
                    // Once OnTriggerExit starts this timer, a bot that left the border is removed
                    // after 3 seconds.
                    outsideBorderTimer = outsideBorderTimer > 0 ? outsideBorderTimer + Time.deltaTime : 0;
                    if (outsideBorderTimer > 3)
                    {
                        if (BotSpawnPoint.Bots.Contains(gameObject))
                        {
                            BotSpawnPoint.Bots.Remove(gameObject);
                        }

                        // Destroy takes effect at the end of the frame, so the rest of this Update
                        // still runs.
                        Destroy(gameObject);
                    }

                    // Measured from AttackingPlace, so attack range is judged at that point rather
                    // than at the bot's pivot.
                    CurrentDistance = Vector3.Distance(GameController.Instance.pltr.position, AttackingPlace.transform.position);
                    if(CurrentDistance > FarDistance)
                    {
                        if (BotSpawnPoint.Bots.Contains(gameObject))
                        {
                            BotSpawnPoint.Bots.Remove(gameObject);
                        }

                        Destroy(gameObject);
                    }

                    // Any damage turns Calm into Aggressive and Weak into Flee; Aggressive and
                    // Flee are left as they are, so the switch only goes one way here.
                    if (HealthCurrent < HealthMax)
                    {
                        if (this.BehaviourType == BotAggressiveness.Calm)
                        {
                            BehaviourType = BotAggressiveness.Aggressive;
                        }
                        else if (this.BehaviourType == BotAggressiveness.Weak)
                        {
                            BehaviourType = BotAggressiveness.Flee;
                        }

                    }

                    // Each move rebuilds the rotation from yaw alone, keeping the bot upright;
                    // Attack and Death states do not move here.
                    if (State == BotState.Run)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0f));
                        transform.position += transform.forward * runSpeed * 4.5f * Time.deltaTime;
                    }
                    else if (State == BotState.Walk)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0f));
                        transform.position += transform.forward * runSpeed * 2.5f * Time.deltaTime;
                    }
                    else if (State == BotState.Idle)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));
                    }

                    // turnAwayTimer is a cooldown after turning away from water or an obstacle;
                    // random state picks and player tracking pause until it reaches exactly 0.
                    turnAwayTimer = turnAwayTimer > 0 ? turnAwayTimer - Time.deltaTime : 0;

                    if (turnAwayTimer == 0)
                    {
                        // Every 2 seconds it rolls 0 to 9: 1 gives Walk, or Idle for Ground bots,
                        // 2 gives Run, 3 gives Walk, and the other seven values keep the current
                        // state.
                        stateTimer += Time.deltaTime;
                        if (stateTimer > 2f)
                        {
                            stateTimer = 0f;
                            int roll = UnityEngine.Random.Range(0, 10);
                            if (roll == 1)
                            {
                                if (Type != BotType.Ground)
                                {
                                    ChangeState(BotState.Walk);
                                }
                                else
                                {
                                    ChangeState(BotState.Idle);
                                }

                            }
                            else if (roll == 2)
                            {
                                ChangeState(BotState.Run);
                            }
                            else if (roll == 3)
                            {
                                ChangeState(BotState.Walk);
                            }
                        }

                        // Chasing, fleeing and speed changes only happen within DistanceToFollow.
                        if (CurrentDistance < DistanceToFollow)
                        {
                            if (BehaviourType == BotAggressiveness.Aggressive)
                            {
                                runSpeed = MoveSpeed;

                                // Fish turn toward the player only when the x plus z distance
                                // exceeds 5, and are pushed up or down while more than 1 unit off
                                // the player's height; once level, they face the player beyond
                                // twice the attack distance.
                                if (Type == BotType.Fish)
                                {
                                    if (Mathf.Abs(transform.position.x - player.position.x) + Mathf.Abs(transform.position.z - player.position.z) > 5)
                                    {
                                        transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                        // Zeroing the turn rate keeps the random yaw from turning
                                        // the fish off its new heading.
                                        turnSpeed = 0;
                                    }

                                    if (Mathf.Abs(transform.position.y - player.position.y) > 1)
                                    {
                                        if(transform.position.y > player.position.y)
                                        {
                                            // The force is scaled by deltaTime, so each frame adds
                                            // only a small push.
                                            rb.AddForce(new Vector3(0f, -5f * Time.deltaTime, 0));
                                        }
                                        else
                                        {
                                            rb.AddForce(new Vector3(0f, 5f * Time.deltaTime, 0));
                                        }
                                    }
                                    else if (CurrentDistance > DistanceToAttack * 2)
                                    {
                                        transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                    }
                                }
                                else
                                {
                                    transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                }

                                // Keeps only the yaw of the look rotation, so the bot does not
                                // tilt up or down toward the player.
                                facing = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0f, facing.eulerAngles.y, 0f));

                                // attackTimer counts down to exactly 0, and only then can the bot
                                // attack. With AttackTime 1.5 and Damage 2, a player in range
                                // loses 2 health every 1.5 seconds.
                                attackTimer = attackTimer > 0 ? attackTimer - Time.deltaTime : 0;
                                if (attackTimer == 0)
                                {
                                    canAttack = true;
                                }
                                else
                                {
                                    canAttack = false;
                                }
                                if (canAttack)
                                {
                                    if (CurrentDistance < DistanceToAttack)
                                    {
                                        PlaySound(SoundAttack);
                                        ChangeState(BotState.Attack);
                                        canAttack = false;
                                        attackTimer = AttackTime;
                                        // The player loses health directly through ChangeHealth
                                        // with a negative amount.
                                        GameController.Instance.playerData.ChangeHealth(-Damage);
                                    }
                                    else
                                    {
                                        // Out of range, an attacking or idle bot goes back to
                                        // walking toward the player.
                                        if (State == BotState.Attack || State == BotState.Idle)
                                        {
                                            ChangeState(BotState.Walk);
                                        }

                                    }

                                }
                                // It stops moving inside half the attack distance, e.g. 1.1 for
                                // 2.2.
                                if (CurrentDistance < DistanceToAttack * 0.5f)
                                {
                                    runSpeed = 0;
                                }
                                else
                                {
                                    runSpeed = MoveSpeed;
                                }
                            }

                            else if (CurrentDistance < DistanceToFollow && BehaviourType == BotAggressiveness.Flee)
                            {
                                transform.rotation = Quaternion.Euler(new Vector3(0f, facing.eulerAngles.y, 0f));

                                // Faces the player, then flips the yaw by 180 degrees so the bot
                                // runs straight away.
                                transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                facing = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0f, facing.eulerAngles.y + 180, 0f));
                                runSpeed = MoveSpeed;
                            }
                            else
                            {
                                // Calm and Weak bots within range only get full speed and keep
                                // wandering.
                                runSpeed = MoveSpeed;
                            }
                        }

                        // These height checks sit inside the turnAwayTimer check, so they wait
                        // until the turn-away cooldown has ended.
                        if (Type != BotType.Fish)
                        {
                            if (transform.position.y < WaterHeight - 2.5f)
                            {
                                if (BotSpawnPoint.Bots.Contains(gameObject))
                                {
                                    BotSpawnPoint.Bots.Remove(gameObject);
                                }

                                Destroy(gameObject);
                            }
                        }
                        else
                        {
                            if(transform.position.y > WaterHeight)
                            {
                                transform.position = new Vector3(transform.position.x, WaterHeight, transform.position.z);
                            }
                        }
                    }
                }
                else
                {
                    Death();
                }
            }
            else
            {
                // After Death, the bot stays for deadTimer seconds before it is removed.
                DelayedDestroy();
            }
        }
    }

    /// <summary>
    /// Swaps the clip only when its name differs, then restarts playback; nothing plays when
    /// hasSound is false.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        if (hasSound)
        {
            if (sound.clip == null || sound.clip.name != clip.name)
            {
                sound.clip = clip;
            }

            sound.Play();
        }
    }

    /// <summary>
    /// Runs once, when Update sees zero health. It awards Scores, loots BonusItems, spawns
    /// BonusGameObject, turns on gravity so the body falls, and can unlock constraints and add
    /// force and torque so the body tumbles.
    /// </summary>
    void Death()
    {
        isAlive = false;
        GameController.Instance.scores += Scores;
        GameController.Instance.PlayerXPAdd(Scores);
        // Sends a KillAnimal event with this object's name through a component looked up by name
        // in the scene.
        GameObject.Find("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventKeyVal("KillAnimal", gameObject.name);

        foreach (var Item in BonusItems)
        {
            GameController.Instance.LootTheItem(Item);
        }

        if (BonusGameObject != null)
        {
            Instantiate(BonusGameObject, transform.position, Quaternion.identity);
        }

        GetComponent<Rigidbody>().useGravity = true;
        State = BotState.Death;
        if (hasSound)
        {
            PlaySound(SoundDeath);
        }

        if (AddForceWhenBotDie)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            GetComponent<Rigidbody>().AddForce(0, 100, 0);
            GetComponent<Rigidbody>().AddTorque(200, 100, 375);
        }
        
        if (WithAnimation)
        {
            if (IsAnimation)
            {
                animation.CrossFade("death");
            }
            else
            {
                animator.SetInteger("State", (int)State);
            }
        }
    }

    /// <summary>
    /// Only lowers health, clamped at 0, and plays the hit sound; death follows on the next Update.
    /// E.g. 3 health hit for 5 becomes 0.
    /// </summary>
    public void GetHit(float dmg)
    {
        HealthCurrent = HealthCurrent - dmg;
        if (HealthCurrent < 0)
        {
            HealthCurrent = 0;
        }

        PlaySound(SoundGetHit);
    }

    /// <summary>
    /// Counts down by frame time and removes the bot once deadTimer drops below 0.
    /// </summary>
    void DelayedDestroy()
    {
        deadTimer = deadTimer - Time.deltaTime;
        if (deadTimer < 0)
        {
            if (BotSpawnPoint.Bots.Contains(gameObject))
            {
                BotSpawnPoint.Bots.Remove(gameObject);
            }

            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Ignores the player and dead bots. Water turns non-fish bots around with a 5 second cooldown;
    /// other triggers turn only non-animated, non-Ground bots, with a random jitter of -50 to 49
    /// degrees and a 10 second cooldown.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player" && HealthCurrent > 0)
        {
            if (col.gameObject.layer == LayerMask.NameToLayer("Water") && Type != BotType.Fish)
            {
                turnAwayTimer = 5;
                turnSpeed = 0;
                facing = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0f, facing.eulerAngles.y + 180, 0f));
            }
            else if (!WithAnimation && Type != BotType.Ground)
            {
                turnAwayTimer = 10;
                turnSpeed = 0;
                facing = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0f, facing.eulerAngles.y + 180 + UnityEngine.Random.Range(-50, 50), 0f));
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "Player" && HealthCurrent > 0 && col.tag == "botBorder" && Type != BotType.Fish)
        {
            // Starting at deltaTime makes the timer positive, so Update begins adding to it.
            outsideBorderTimer = Time.deltaTime;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Requiring turnAwayTimer == 0 stops repeated collisions from flipping the bot back and
        // forth within the 3 second cooldown.
        if (!WithAnimation && Type != BotType.Ground && turnAwayTimer == 0)
        {
            turnAwayTimer = 3;
            turnSpeed = 0;
            facing = transform.rotation;
            transform.rotation = Quaternion.Euler(new Vector3(0f, facing.eulerAngles.y + 180 + UnityEngine.Random.Range(-50, 50), 0f));
        }
    }

    /// <summary>
    /// Sets only isAlive: false sends Update straight to DelayedDestroy, so the bot is removed
    /// without Death's rewards.
    /// </summary>
    public void SetActive(bool on)
    {
        isAlive = on;        
    }

    
}
