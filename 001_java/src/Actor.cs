/*
 * Drives the on-screen behaviour of one battle combatant from Message objects sent by a director:
 * attacks, skills, super and combo skills, buffs, movement, death and revival each play
 * animations, sounds and effect assets. Damage and healing carried by a message become
 * FloatTextEvent entries queued on the receiving actors, and animation callbacks such as
 * OnNotifyHurt and OnNotifyHealing later drain those queues, so numbers and life bar changes
 * appear when the hit lands. Update turns the actor toward its current target, advances a timed
 * linear move, and hides the life bar a few seconds after its last change. In PVE, PVP and
 * PVPFuYing fights, super and combo skills make the 3D camera render only the "BattleScene" layer
 * and move the involved actors onto it; they restore layers, culling mask and time scale when the
 * sequence finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public partial class Actor : MonoBehaviour
{
    /// <summary>
    /// Seconds until the life bar hides again; UpdateLifeBar sets it to 3 and Update counts it
    /// down.
    /// </summary>
    private float lifeBarTimeleft = 0;
    /// <summary>
    /// Backing field for memberData; writes go through the property so hp is resynced.
    /// </summary>
    private MemberData _memberData;
    public ActorData data;
		
    public ParticleSystem particle_combohit;
	public Animation assetCombo;
    public Animation assetInto;
    public Animation assetBlock;
    public Animation assetDodge;
    public Animation assetHit;
    public Animation assetCritHit;
    public Smoking smoking_vfx;
    public GameObject giddy;
    public GameObject assetHalo;
	public List<ItemStruct> itemStructs = new List<ItemStruct> ();
    public Director director { get; set; }
    public LifeBarScript lifeBar { get; set; }
    public int team_id { get; set; }
    /// <summary>
    /// Together with team_id, identifies the actor in Equals and in messages sent to the module
    /// manager.
    /// </summary>
    public int weights { get; set; }
    public bool IsDie { get; set; }
    /// <summary>
    /// While true, Update rotates the actor every frame to face targetActor.
    /// </summary>
    public Boolean isToward = true;
    /// <summary>
    /// Actors hit by the running super skill, kept so OnZoomOut and the end of SuperSkillCoroutine
    /// can move them between layers.
    /// </summary>
    private Actor[] tempTargets;
    /// <summary>
    /// Last target set by an attack, skill, combo or walk; Update faces it and ENEMY combo effects
    /// spawn on it.
    /// </summary>
    private Actor targetActor;
    /// <summary>
    /// Set true by PlayAnimation and false by the OnDisableHurt animation event; when false,
    /// incoming hits skip the hurt animation.
    /// </summary>
    private bool isEnableHurt;
    public HealEffect healEffect;
    public GameObject[] assetAttack;
                        
    public Transform buffRoot;

    /// <summary>
    /// Events waiting to be shown on this actor as the receiver; each entry's actor field is the
    /// source (attacker or healer), which is how OnNotifyHurt and OnNotifyHealing pick entries.
    /// </summary>
    public List<FloatTextEvent> damageQueue = new List<FloatTextEvent> ();
    /// <summary>
    /// Darts built hidden by AttackCoroutine and released in first-in, first-out order by OnThrow.
    /// </summary>
    private Queue<GameObject> dartQueue = new Queue<GameObject>();

    /// <summary>
    /// Local x position; the setter rebuilds the vector so local y and z stay unchanged.
    /// </summary>
    public float X {
        get {
            return gameObject.transform.localPosition.x;
        }

        set {
            gameObject.transform.localPosition = new Vector3 (value, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Returns world z, because the field's depth axis is z (SetPosition maps the grid y coordinate
    /// onto z).
    /// </summary>
    public float Y {
        get {
            return gameObject.transform.position.z;
        }
    }

    /// <summary>
    /// Assigning new member data also resets hp to that data's current blood value.
    /// </summary>
    public MemberData memberData {
        get {
            return _memberData;
        }

        set {
            _memberData = value;
            hp = _memberData.getBlood ();
        }
    }

    public int hp { get; private set; }

    public string smallIcon { get; set; }

    /// <summary>
    /// Elapsed time of the current move; -1 means no move is running, so IsMoving is true only
    /// while 0 &lt;= td &lt;= total.
    /// </summary>
    private float td = -1;
    public bool IsMoving {
        get {
            return td > -1 && td <= total;
        }
    }

    /// <summary>
    /// Silently skips clip names the Animation component lacks; the layer decides which clip wins
    /// when several play, and higher layers take precedence.
    /// </summary>
    void SetAnimationState(string name, int layer, WrapMode wrapMode = WrapMode.Once) {
        var state = animation [name];
        if (state == null) {
            return;
        }

        state.layer = layer;
        state.wrapMode = wrapMode;
    }

    void Start ()
    {
        // data must be assigned before Start runs, because every clip name and sound below comes
        // from it.
        if (data == null) {
            throw new System.Exception ("please set ActorData first.");
        }

        // Idle and victory share layer 0 and death, hurt and combo sit higher, so any of them
        // overrides idle; attack clips get 10 + index, so with three attacks they use layers 10,
        // 11 and 12.
        SetAnimationState (data.animIdle, 0, WrapMode.Loop);
        SetAnimationState (data.animVictory, 0, WrapMode.Once);
        SetAnimationState (data.animRun, 1, WrapMode.Loop);
        SetAnimationState (data.animGiddy, 2, WrapMode.Loop);
        SetAnimationState (data.animInto, 3, WrapMode.Once);
        SetAnimationState (data.animAlive, 4, WrapMode.Once);
        SetAnimationState (data.animSPAttack, 5, WrapMode.Once);
        SetAnimationState (data.animSPAttack_Heal, 5, WrapMode.Once);
        SetAnimationState (data.animSPAttackEx, 6, WrapMode.Once);
        SetAnimationState (data.animSPAttackEx_Heal, 6, WrapMode.Once);
        SetAnimationState (data.animDie, 7, WrapMode.Once);
        SetAnimationState (data.animHurt, 8, WrapMode.Once);
        SetAnimationState (data.animCombo, 9, WrapMode.Once);
                
        for (int i = 0; i < data.animAttack.Length; ++i) {
            SetAnimationState (data.animAttack [i], 10 + i, WrapMode.Once);
        }

        animation.Play (data.animIdle);
    }

	/// <summary>
	/// Grid y is stretched by 1.5 on the z axis, so (2, 3) becomes local (2, 0, 4.5).
	/// </summary>
	public void SetPosition(int x, int y) {
		gameObject.transform.localPosition = new Vector3 (x, 0, y * 1.5f);
	}


	/// <summary>
	/// Team 0 is turned to yaw 90 and any other team to yaw -90, so the two sides face each other
	/// along x.
	/// </summary>
	public void SetFront(int team_id) {
		gameObject.transform.rotation = Quaternion.Euler(0, (team_id== 0 ? 90 : -90), 0);
	}
	

    // Update is called once per frame
    void Update ()
    {
        if (director != null) {
            // In FUMO mode the team 1 bar stays hidden, so its timer is neither counted down nor
            // used to deactivate it.
            var isHideLifeBar = director.stageModule.fightingType == FightingType.FUMO && team_id == 1; // FUMO模式下隐藏怪物血条
            if (!isHideLifeBar && lifeBarTimeleft > 0) {
                lifeBarTimeleft -= Time.deltaTime;
                if (lifeBarTimeleft <= 0) {
                    lifeBar.gameObject.SetActive (false);
                }
            }
        }

        // Only the x/z plane is used, so the actor turns around the vertical axis without tilting.
        if (isToward && targetActor != null) {
            var targetPoint = new Vector2 (targetActor.transform.position.x, targetActor.transform.position.z);
            var sourcePoint = new Vector2 (transform.position.x, transform.position.z);
            float targetAngle = Degree (targetPoint, sourcePoint);						
            transform.rotation = Quaternion.Euler (0, targetAngle, 0);
        }
        // Lerp clamps t at 1, so the frame where td passes total still lands exactly on the
        // target; then td returns to -1 and the run loop stops.
        if (IsMoving) {
            td += Time.deltaTime;
            transform.position = Vector3.Lerp (from, to, td / total);
            if (td >= total) {
                td = -1;
                animation.Stop (data.animRun);
            }
        }
    }

    /// <summary>
    /// Starts the effects, then shows the halo after a 2-second coroutine delay.
    /// </summary>
    public void FormationSkillInit(Message msg) {
        StartCoroutine (FormationSkillInitCoroutine (msg));
    }

    private IEnumerator FormationSkillInitCoroutine(Message msg) {
        PlaySkillEffects (msg.skillData, msg.afterV);
        yield return new WaitForSeconds (2);
        assetHalo.SetActive (true);
    }
	
    /// <summary>
    /// Buff values are shown at once through displayImmediately instead of waiting in damageQueue
    /// for a hit callback.
    /// </summary>
    public void Buff (Message msg)
    {
        PlaySkillEffects (msg.skillData, msg.afterV);
        PushFloatTextEvent (msg, null, true);

    }

    public void BuffCleared (Message msg)
    {        
        BuffExpired (msg);
    }

    /// <summary>
    /// Only for effect property 12, the giddy loop stops when the buff centre no longer reports
    /// stun, so a second, still-active stun keeps it playing.
    /// </summary>
    public void BuffExpired (Message msg)
    {
        if (msg.skillData.effectProperty == 12) {
           
            var isStun = msg.playing.getBuffCenter ().isStun ();   
            if (!isStun) {
                animation.Stop (data.animGiddy);
            }
        }
    }

    /// <summary>
    /// Healing only shows a number; otherwise the float text type is chosen by team (0 gives the
    /// "We" types, any other team the "Enemy" types) and then by poisoning, miss, block, crit and
    /// plain hurt, in that priority.
    /// </summary>
    private void GetSkill (FloatTextEvent hurtEvent)
    {
        if (hurtEvent.skillData.isHealing ()) {
            ShowFloatText (team_id == 0 ? FloatText.eType.WeSkillHeal : FloatText.eType.EnemySkillHeal, hurtEvent.damage);
        } else {
            FloatText.eType type = FloatText.eType.WeSkillHurt;
            if (team_id == 0) {
                if (hurtEvent.skillData.isPoisoning ()) {
                    type = FloatText.eType.WePoisoning;
                } else {
                    if (!hurtEvent.isHit) {
                        type = FloatText.eType.WeSkillDodge;
                    } else if (hurtEvent.isBlock) {
                        type = FloatText.eType.WeSkillBlock;
                    } else if (hurtEvent.isCrit) {
                        type = FloatText.eType.WeSkillCrit;
                    } else {
                        type = FloatText.eType.WeSkillHurt;
                    }
                }

            } else {

                if (hurtEvent.skillData.isPoisoning ()) {
                    type = FloatText.eType.EnemyPoisoning;
                } else {
                    if (!hurtEvent.isHit) {
                        type = FloatText.eType.EnemySkillDodge;
                    } else if (hurtEvent.isBlock) {
                        type = FloatText.eType.EnemySkillBlock;
                    } else if (hurtEvent.isCrit) {
                        type = FloatText.eType.EnemySkillCrit;
                    } else {
                        type = FloatText.eType.EnemySkillHurt;
                    }
                }
            }

            ShowFloatText (type, hurtEvent.damage);

            if (particle_combohit != null) {
                particle_combohit.Play ();
            }
            // Block beats crit for the sound, matching the text priority above; a missed skill
            // also plays the plain hurt sound.
            if (hurtEvent.isBlock) {
                PlaySE (data.sndBlock);
            } else if (hurtEvent.isCrit) {
                PlaySE (data.sndCrit);
            } else {
                PlaySE (data.sndHurt);
            }

            if (isEnableHurt && animation [data.animHurt] != null) {
                animation.Play (data.animHurt);
            }
        }
    }

    /// <summary>
    /// value is a signed hp change; hp is clamped to 0..max, so with hp 50 and max 100 a change of
    /// -70 gives 0 and +80 gives 100.
    /// </summary>
    void UpdateLifeBar (int value)
    {
        var isHideLifeBar = director.stageModule.fightingType == FightingType.FUMO && team_id == 1; // FUMO模式下隐藏怪物血条
        if (!isHideLifeBar) {
            lifeBarTimeleft = 3;
            lifeBar.gameObject.SetActive (true);
        }
        // hp is kept as a separate counter so the bar can run ahead of or behind memberData while
        // events are replayed.
        hp = Mathf.Max (Mathf.Min (hp + value, memberData.getMaxBlood ()), 0);
        if (lifeBar != null && memberData != null) {
            lifeBar.SetValue (hp / (float)memberData.getMaxBlood ());
        }
    }

    /// <summary>
    /// Consumes only the oldest non-healing event whose source is the given actor, so a hit split
    /// into several ratio parts needs one call per part.
    /// </summary>
    void PlayHurtAnimation (Actor actor)
    {
        var hurtEvent = (from x in damageQueue
            where !x.isHealingEvent && x.actor == actor
            select x).FirstOrDefault ();
        if (hurtEvent == null) {
            return;
        }

        damageQueue.Remove (hurtEvent);

        // Over-time events are removed but never displayed through this path.
        bool isHot = hurtEvent.skillData != null && hurtEvent.skillData.isOverTime ();
        if (isHot) {
            return;
        }
		
        PlayFloatTextEvent (hurtEvent);
    }

    /// <summary>
    /// Pending float text for one hit or heal; actor is the source, and damage is a signed hp
    /// change (negative for damage).
    /// </summary>
    public class FloatTextEvent
    {
        public Actor actor;
        public int type;
        public bool isDie;
        public bool isCrit;
        public bool isHit;
        public bool isBlock;
        public int damage;
        public SkillData skillData;
        public bool isHealingEvent;
    }

    /// <summary>
    /// Type 2 branches into miss, block, crit or plain hit; types 3 and 9 to 12 go to GetSkill; any
    /// other type shows nothing but still triggers death when isDie is set.
    /// </summary>
    private void PlayFloatTextEvent (FloatTextEvent floatTextEvent)
    {
        switch (floatTextEvent.type) {
            case 2:
                if (!floatTextEvent.isHit) {
                    GetFlee (floatTextEvent);
                } else if (floatTextEvent.isBlock) {
                    GetBlock (floatTextEvent);
                } else if (floatTextEvent.isCrit) {
                    GetCrit (floatTextEvent);
                } else {
                    GetAttack (floatTextEvent);
                }
                break;
            case 3:
            case 9:
            case 10:
            case 11:
            case 12:
                GetSkill (floatTextEvent);
                break;
        }

        if (floatTextEvent.isDie) {
            Die (floatTextEvent);
        }
    }

    public void Attack (Message msg)
    {
        StartCoroutine (AttackCoroutine (msg));
    }

    /// <summary>
    /// The dart, if any, is created hidden under the dummyHurt transform and waits in dartQueue
    /// until the OnThrow animation event releases it.
    /// </summary>
    private IEnumerator AttackCoroutine (Message msg)
    {
        // init dart
        if (AssetWork.IsValid (data.assetDart)) {
            GameObject dart = director.stageModule.assetWork.Instantiate (data.assetDart, transform.FindTransform (data.dummyHurt), false);
            dart.SetActive (false);
			
            Throwing th = dart.AddComponent<Throwing> ();
            th.target = director.FindActor(msg.target);
            // Only the first target's hit flag is given to the dart.
            th.isHit = msg.isHit [0];

            AutoDestroy ad = dart.AddComponent<AutoDestroy> ();
            ad.time = 1f;

            // A trigger collider plus a gravity-free rigidbody lets the dart receive trigger
            // contacts without falling.
            BoxCollider bc = dart.AddComponent<BoxCollider> ();
            bc.isTrigger = true;				
			
            Rigidbody rb = dart.AddComponent<Rigidbody> ();
            rb.useGravity = false;

            dartQueue.Enqueue (dart);
        }

        // One random index selects the clip, sound, damage ratio and effect together, so
        // sndAttacks, attackRatio and assetAttack must be at least as long as animAttack.
        int index = UnityEngine.Random.Range (0, data.animAttack.Length);

        string attackName = data.animAttack [index];
        string soundName = data.sndAttacks [index];

        // The message damage is split into one queued event per entry of this attack's ratio
        // array.
        PushFloatTextEvent (msg, data.attackRatio [index]);
        targetActor = director.FindActor(msg.target);

        animation [attackName].time = 0;
        // Scales playback to fit the attack time: a 1.2-second clip with an attack time of 0.6
        // plays at speed 2.
        animation [attackName].speed = animation [attackName].length / msg.playing.getAttTime ();
        PlayAnimation (attackName);
        PlaySE (soundName);

        if (assetAttack[index] != null) {
            var state = assetAttack [index].animation [assetAttack [index].animation.clip.name];
            state.time = 0;
            state.speed = state.length / msg.playing.getAttTime ();
            assetAttack [index].animation.Play ();
        }

        // In FUMO mode a team 1 attack also drives the stage camera animation for the same index
        // and duration.
        if (director.stageModule.fightingType == FightingType.FUMO && team_id == 1) { // FUMO模式下由V角色mr攻击触发camera切换动画
            director.stageModule.PlayCameraAttackAnimation (index, msg.playing.getAttTime ());
        }
        yield return null;
    }


    public void GetFlee (FloatTextEvent hurtEvent)
    {
        if (assetDodge != null) {
            assetDodge.Play ();
        }
        ShowFloatText ((team_id == 0 ? FloatText.eType.WeFlee : FloatText.eType.EnemyFlee), 0);
    }

    /// <summary>
    /// The slow motion is keyed to the team of the attacker stored in the event, and only when the
    /// fight has ended.
    /// </summary>
    public void Die (FloatTextEvent hurtEvent)
    {
        if (director.fp.isEnd) {
            director.stageModule.SlowMotion ((Team)hurtEvent.actor.team_id);
        }


        TeldatiaModuleManager.Instance.SendMessage (this.GetType ().Name, 66, new object[] {
            team_id,
            weights,
            false
        });
        StartCoroutine (DieCoroutine (hurtEvent.actor));
    }

    IEnumerator PlaySoulSoundRoutine(float delaySeconds) {
        director.stageModule.PlaySE ("se_soulloot_01");
        yield return new WaitForSeconds (delaySeconds);
        director.stageModule.PlaySE ("se_soulloot_02");
    }

    /// <summary>
    /// Only forgets the queued darts; the dart objects are not destroyed here.
    /// </summary>
    public void ClearDartQueue ()
    {
        dartQueue.Clear ();
    }

    /// <summary>
    /// Moves along x by the position difference scaled by StageModule.UNIT and floored, over 0.5
    /// seconds with the run clip.
    /// </summary>
    public void Walk (Message msg)
    {
        targetActor = director.FindActor(msg.target);
        var curPos = msg.beforeV [0].getPos ();
        var nextPos = msg.afterV [0].getPos ();
        
        int distance = Mathf.FloorToInt ((nextPos - curPos) * StageModule.UNIT);
        Run (distance, 0.5f);
    }

    /// <summary>
    /// Only a negative damage reaches ShowFloatText; that updates the life bar, while hurt types
    /// return there before spawning a number.
    /// </summary>
    public void GetAttack (FloatTextEvent hurtEvent)
    {
        if (hurtEvent.damage < 0) {
            ShowFloatText (team_id == 0 ? FloatText.eType.WeHurt : FloatText.eType.EnemyHurt, hurtEvent.damage);
        }
        if (assetHit != null) {
            assetHit.Play ();
        }
        if (isEnableHurt) {
            if (animation [data.animHurt] != null) {
                animation.Play (data.animHurt);
            }
            PlaySE (data.sndHurt);
        }
    }

    /// <summary>
    /// Like GetAttack, but the block effect, hit effect and block sound play even when no hurt
    /// animation is allowed.
    /// </summary>
    public void GetBlock (FloatTextEvent hurtEvent)
    {
        if (hurtEvent.damage < 0) {
            ShowFloatText (team_id == 0 ? FloatText.eType.WeBlock : FloatText.eType.EnemyBlock, hurtEvent.damage);
        }
        if (assetBlock != null) {
            assetBlock.Play ();
        }
        if (assetHit != null) {
            assetHit.Play ();
        }
        PlaySE (data.sndBlock);

        if (isEnableHurt && animation [data.animHurt] != null) {
            animation.Play (data.animHurt);
        }
    }

    public void GetCrit (FloatTextEvent hurtEvent)
    {
        if (hurtEvent.damage < 0) {
            ShowFloatText (team_id == 0 ? FloatText.eType.WeCrit : FloatText.eType.EnemyCrit, hurtEvent.damage);
        }

        if (assetCritHit != null) {
            assetCritHit.Play ();
        }
        PlaySE (data.sndCrit);

        if (isEnableHurt && animation [data.animHurt] != null) {
            animation.Play (data.animHurt);
        }
    }

    /// <summary>
    /// distance is along world x only; Move does the per-frame interpolation.
    /// </summary>
    public void Run (float distance, float time)
    {
        PlayAnimation (data.animRun);
        Move (new Vector3 (distance, 0, 0), time);
    }

    public void Idle ()
    {
        PlayAnimation (data.animIdle);
    }

    /// <summary>
    /// Revives the actor: clears the dead flag, returns every child to the Default layer and plays
    /// the revive clip before notifying the module manager.
    /// </summary>
    public void Alive ()
    {
        memberData.setIsDead (false);
        gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
        PlayAnimation (data.animAlive);

        TeldatiaModuleManager.Instance.SendMessage (this.GetType ().ToString (), 19, new object[] { memberData.getTeam_id (), memberData.getWeight () });
    }

    /// <summary>
    /// The skill damage is queued per target using spattackRatio, and the clip and its effect asset
    /// are both sped up to fit the attack time.
    /// </summary>
    public void Skill (Message msg)
    {
        PushFloatTextEvent (msg, data.spattackRatio);
        PlaySkillEffects (msg.skillData, msg.afterV);

        Actor target = director.FindActor(msg.target);
        targetActor = target;
        string animName = msg.skillData.isHealing () ? data.animSPAttack_Heal : data.animSPAttack;
        float speed = animation [animName].length / msg.playing.getAttTime ();
        animation [animName].speed = speed;
        PlayAnimation (animName);
        PlaySE (data.sndSPAttack);		

        if (AssetWork.IsValid (data.assetSPAttack)) {
            GameObject assetData = director.stageModule.assetWork.Instantiate (data.assetSPAttack, transform, true);
            Animation assetSPAttack = assetData.animation;
            AutoDestroy ad = assetSPAttack.gameObject.AddComponent<AutoDestroy> ();
            // The effect object is destroyed after its clip length in normal-speed seconds, while
            // playback is rescaled to the attack time.
            ad.time = assetSPAttack.clip.length;
            assetSPAttack.animation [assetSPAttack.animation.clip.name].speed = assetSPAttack.clip.length / msg.playing.getAttTime ();
            assetSPAttack.Play ();
        }

        if (director.stageModule.fightingType == FightingType.FUMO && team_id == 1) { // FUMO模式下由V角色mr攻击触发camera切换动画
            director.stageModule.PlayCameraSPAttackAnimation (msg.playing.getAttTime ());
        }
    }

    public void SuperSkill (Message msg)
    {
        StartCoroutine (SuperSkillCoroutine (msg));
    }

    /// <summary>
    /// In PVE, PVP and PVPFuYing the scene is slowed to 0.7 and the camera renders only BattleScene
    /// until the clip ends; in other fight types the clip just plays and nothing is restored.
    /// </summary>
    public IEnumerator SuperSkillCoroutine (Message msg)
    {
        PushFloatTextEvent (msg, data.spattackExRatio);
        PlaySkillEffects (msg.skillData, msg.afterV);

        Actor target = director.FindActor(msg.target);
        targetActor = target;

        // Saved before any change so the original time scale can be restored at the end.
        float timeScale = Time.timeScale;
        string animName = msg.skillData.isHealing () ? data.animSPAttackEx_Heal : data.animSPAttackEx;

        int camer3DLayerMask = director.stageModule.camera3D.cullingMask;
        int layer = 1 << LayerMask.NameToLayer ("BattleScene");

        switch (director.stageModule.fightingType) {
            case FightingType.PVE:
            case FightingType.PVP:
			case FightingType.PVPFuYing:
                director.stageModule.dataCenter.SetTimeScale (0.7f);
                // Kept in tempTargets because OnZoomOut, an animation event during the clip, moves
                // these targets onto BattleScene.
                var targets = from x in msg.afterV
                    select director.FindActor(x);
                tempTargets = targets.ToArray ();
                director.stageModule.camera3D.cullingMask = layer;

                TeldatiaModuleManager.Instance.SendMessage (typeof(Actor).ToString (), 43, new object[] { false });
                gameObject.SetLayerRecursively (LayerMask.NameToLayer ("BattleScene"));
                // The life bar stays on Default, which the restricted culling mask hides during
                // the sequence.
                lifeBar.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                
                // 暂时解决大招过长时间灯光的位置紊乱
              
                    Light[] lights = director.stageModule.map.transform.GetComponentsInChildren<Light> ();
                    // Map lights are switched off here and switched back on by OnZoomOut.
                    foreach (Light light in lights) {
                        light.gameObject.SetActive (false);
                    }

                break;
        }

        // Unlike Skill, the super clip runs at normal speed instead of being fitted to the attack
        // time.
        animation [animName].speed = 1.0f;
        animation.Play (animName);
        PlaySE (data.sndSPAttackEx);

        if (AssetWork.IsValid (data.assetSPAttackEx)) {
            GameObject assetData = director.stageModule.assetWork.Instantiate (data.assetSPAttackEx, transform, true);
            Animation assetSPAttackEx = assetData.animation;
            AutoDestroy ad = assetSPAttackEx.gameObject.AddComponent<AutoDestroy> ();
            ad.time = assetSPAttackEx.clip.length;
            assetSPAttackEx.Play ();
        }

        switch (director.stageModule.fightingType) {
            case FightingType.PVE:
            case FightingType.PVP:
			case FightingType.PVPFuYing:
                // WaitForSeconds uses scaled time, so at 0.7 a 2-second clip takes about 2.86 real
                // seconds.
                yield return new WaitForSeconds (animation [animName].length);
                gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                for (int i = 0; i < tempTargets.Length; ++i) {
                    Actor actor = tempTargets [i];
                    if (actor == null) {
                        continue;
                    }
                    actor.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                }
                tempTargets = null;
                director.Play ();
                // hasUI && true equals hasUI, so UI visibility returns to the stage's UI setting.
                TeldatiaModuleManager.Instance.SendMessage (typeof(Actor).ToString (), 43, new object[] { director.stageModule.hasUI && true });
                
                director.stageModule.camera3D.cullingMask = camer3DLayerMask;
                director.stageModule.dataCenter.SetTimeScale (timeScale);
                break;
        }
    }

    /// <summary>
    /// Shows values immediately and starts effects without any animation of its own.
    /// </summary>
    public void RelatedSkill (Message msg)
    {
        PushFloatTextEvent (msg, null, true);
        PlaySkillEffects (msg.skillData, msg.afterV);
    }

    public void ComboSkill (Message msg)
    {
        StartCoroutine (ComboSkillCoroutine (msg));
    }

    /// <summary>
    /// Forces normal time scale, loads the combo effect, its sound and the soul card pictures, and
    /// waits until they are ready before any visual change.
    /// </summary>
    IEnumerator ComboSkillCoroutine (Message msg)
    {
        float timeScale = Time.timeScale;
        director.stageModule.dataCenter.SetTimeScale (1f);
        PushFloatTextEvent (msg, data.comboSkillRatio);
        PlaySkillEffects (msg.skillData, msg.afterV);

        var target = director.FindActor(msg.target);
        targetActor = target;
		
        var assetWork = director.stageModule.assetWork;
        var cs = msg.comboSkillData;
		
        // Each slot is null when the combo skill has no card there, and stays null through the
        // picture lookup below.
        var soulCards = new [] {
            cs.soulCardID1 == null ? null : memberData.findSoulCard (cs.soulCardID1.soulCardID),
            cs.soulCardID2 == null ? null : memberData.findSoulCard (cs.soulCardID2.soulCardID),
            cs.soulCardID3 == null ? null : memberData.findSoulCard (cs.soulCardID3.soulCardID)
        };
		
        assetWork.Add (cs.assetID);
        assetWork.Add (cs.sndAssetID);
        for (int i = 0; i < soulCards.Length; ++i) {
            if (soulCards [i] != null) {
                assetWork.Add (soulCards [i].assetPic);
            }
        }
        yield return StartCoroutine (assetWork.Wait ());

        int camer3DLayerMask = director.stageModule.camera3D.cullingMask;
        int layer = 1 << LayerMask.NameToLayer ("BattleScene");

        // Only filled in the three fight types below, and only read in the matching switch at the
        // end.
        Actor[] targets = null;
        switch (director.stageModule.fightingType) {
            case FightingType.PVE:
            case FightingType.PVP:
			case FightingType.PVPFuYing:
                TeldatiaModuleManager.Instance.SendMessage (typeof(Actor).ToString (), 43, new object[] { false });
				
                var objs = new [] {
                    soulCards [0] == null ? null : assetWork [soulCards [0].assetPic],
                    soulCards [1] == null ? null : assetWork [soulCards [1].assetPic],
                    soulCards [2] == null ? null : assetWork [soulCards [2].assetPic]
                };
                TeldatiaModuleManager.Instance.SendMessage (typeof(Actor).ToString (), 63, new object[] { team_id, cs.name, objs });
                director.stageModule.camera3D.cullingMask = layer;
                gameObject.SetLayerRecursively (LayerMask.NameToLayer ("BattleScene"));

                targets = (from x in msg.afterV
                    select director.FindActor(x)).ToArray ();
                foreach (Actor actor in targets) {
                    actor.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("BattleScene"));
                    actor.lifeBar.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                }
                lifeBar.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                break;
        }
  	
        // Waits for the whole combo start effect before playing the combo's own sound and effect.
        yield return StartCoroutine (PlayComboStartCoroutine (cs));

        PlaySE (cs.sndAssetID);

        if (AssetWork.IsValid (cs.assetID)) {	            
            Actor comboSkillTarget = null;
            // SELF and PARENT both spawn on this actor and ENEMY on the current target; the
            // difference is whether the effect stays parented.
            switch (cs.sfx_target) {
                case (int)ComboSkillData.SFX_Target.SELF:
                    comboSkillTarget = this;
                    break;
                case (int)ComboSkillData.SFX_Target.ENEMY:
                    comboSkillTarget = targetActor;
                    break;
                case (int)ComboSkillData.SFX_Target.PARENT:
                    comboSkillTarget = this;
                    break;
            }
                
            GameObject combo_vfx = assetWork.Instantiate (cs.assetID, comboSkillTarget.transform, false);
            // Detaching after spawning keeps the effect at the spawn point instead of following
            // the actor.
            if (cs.sfx_target != (int)ComboSkillData.SFX_Target.PARENT) {
                combo_vfx.transform.parent = null;
            }

            // Enemy-targeted effects are turned to face the same way as that target's team.
            if (cs.sfx_target == (int)ComboSkillData.SFX_Target.ENEMY) {
                combo_vfx.transform.rotation = Quaternion.Euler (0, ((comboSkillTarget.team_id == 0) ? 90 : -90), 0);
            }

            combo_vfx.SetLayerRecursively (LayerMask.NameToLayer ("BattleScene"));
            float combo_vfx_time= GetDefaultClipLength(combo_vfx.animation);
            var actor = combo_vfx.AddComponent<NotifyActor> ();
            actor.actor = this;
            // The effect lives 4 seconds, while the sequence resumes after its default clip
            // length.
            combo_vfx.AddComponent<AutoDestroy> ().time = 4;
				
            yield return new WaitForSeconds (combo_vfx_time);
        }
	
        switch (director.stageModule.fightingType) {
            case FightingType.PVE:
            case FightingType.PVP:
			case FightingType.PVPFuYing:
                gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                for (int i = 0; i < targets.Length; ++i) {
                    Actor actor = targets [i];
                    if (actor == null) {
                        continue;
                    }
                    actor.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("Default"));
                }
                director.Play ();
                TeldatiaModuleManager.Instance.SendMessage (typeof(Actor).ToString (), 43, new object[] { director.stageModule.hasUI && true });
                director.stageModule.camera3D.cullingMask = camer3DLayerMask;
                break;
        }
        // Restored in every fight type, because the coroutine set the scale to 1 unconditionally.
        director.stageModule.dataCenter.SetTimeScale (timeScale);
    }

    // 获取clip的默认片段的时长
    float GetDefaultClipLength(Animation animation) {
        return animation[animation.clip.name].length;
    }

    /// <summary>
    /// Matches either a MemberData or an Actor with the same team id and weight; OnNotifyHealing
    /// relies on this to find the healer.
    /// </summary>
    public override bool Equals (object obj)
    {
        MemberData md = obj as MemberData;
        if (md != null) {
            return md.getTeam_id () == team_id && md.getWeight () == weights;
        }
        Actor actor = obj as Actor;
        return actor != null && actor.team_id == team_id && actor.weights == weights;
    }

    public override int GetHashCode ()
    {
        return base.GetHashCode ();
    }

    float total = 0;
    private Vector3 from;
    private Vector3 to;

    /// <summary>
    /// Starting a new move mid-move restarts from the current position with a fresh timer.
    /// </summary>
    public void Move (Vector3 distance, float time)
    {
        total = time;
        from = transform.position;
        to = transform.position + distance;
        td = 0;
    }

    /// <summary>
    /// Each call must follow an attack that queued a dart; Queue.Dequeue throws on an empty queue.
    /// </summary>
    public void OnThrow ()
    {
        GameObject dart = dartQueue.Dequeue();
        dart.transform.parent = null;
        dart.SetActive(true);
    }

    private static Vector2 GetPosition (Vector3 position)
    {
        return new Vector2 (position.x, position.z);
    }

    private static float GetRadius (Actor actor)
    {
        return actor.GetComponent<SphereCollider> ().radius;
    }

    private static Vector2 Rotate (Vector2 v, float rad)
    {
        float cos = Mathf.Cos (rad);
        float sin = Mathf.Sin (rad);
        return new Vector2 (v.x * cos - v.y * sin, v.x * sin + v.y * cos);
    }

    /// <summary>
    /// Gives the yaw that points from source to target: target (1, 0) from (0, 0) gives atan2(0,
    /// -1) = 180, then 270 - 180 = 90, facing +x; target (0, 1) gives 270 + 90 = 360, so 0, facing
    /// +z.
    /// </summary>
    private static float Degree(Vector2 targetPoint, Vector2 sourcePoint)  //编写一个函数，传入两个坐标求出一个角度
    {
        float degree = Mathf.Atan2(sourcePoint.y - targetPoint.y, sourcePoint.x - targetPoint.x) / Mathf.PI * 180; //求出弧度后化简成角度
        // degree lies in -180..180, so 270 - degree is 90..450 and the remainder always lands in
        // 0..360.
        return  (270f - degree) % 360;
    }

    /// <summary>
    /// Animation event on the healer: each living actor shows at most one queued heal from this
    /// healer, with the type chosen by the healer's team.
    /// </summary>
    void OnNotifyHealing ()
    {
        foreach (var actor in director.actors) {
            if (!actor.IsDie) {
                var healingEvent = (from x in actor.damageQueue
                    where x.isHealingEvent && x.actor.Equals (this)
                    select x).FirstOrDefault ();
                if (healingEvent != null) {
                    actor.damageQueue.Remove (healingEvent);
                    actor.ShowFloatText(team_id == 0 ? FloatText.eType.WeSkillHeal : FloatText.eType.EnemySkillHeal, healingEvent.damage);
                }
            }
        }
    }
    /// <summary>
    /// Animation event on the attacker: every actor consumes at most one pending hit from this
    /// attacker, then the hit sound plays once.
    /// </summary>
    void OnNotifyHurt ()
    {
        foreach (var actor in director.actors) {            
            actor.PlayHurtAnimation (this);
        }
        
        PlaySE (data.sndHit);
    }

    void OnDisableHurt ()
    {
        isEnableHurt = false;
    }
    GameObject zoomCamera;

    /// <summary>
    /// Skipped in FUMO; otherwise swaps the stage camera for a zoom camera under this actor that
    /// copies the current culling mask, which during a super skill shows only BattleScene.
    /// </summary>
    void OnZoomIn ()
    {
        if (director.stageModule.fightingType == FightingType.FUMO) { // FUMO大招动画取消攻击特写镜头
            return;
        }

        director.stageModule.camera3D.gameObject.SetActive (false);
        zoomCamera = director.stageModule.assetWork.Instantiate ("zoom_camera_root", transform, false);
        var zc = zoomCamera.transform.FindChild ("zoom_camera").camera;
        zc.cullingMask = director.stageModule.camera3D.cullingMask;
    }

    /// <summary>
    /// Passing true to GetComponentsInChildren also finds the lights deactivated earlier, which a
    /// plain search would skip.
    /// </summary>
    void OnZoomOut ()
    {
        if (director.stageModule.fightingType == FightingType.FUMO) { // FUMO大招动画取消攻击特写镜头
            return;
        }

        Destroy (zoomCamera);
        zoomCamera = null;
        director.stageModule.camera3D.gameObject.SetActive (true);
        // Puts the super skill targets on BattleScene so they are visible for the rest of the
        // clip.
        for (int i = 0; i < tempTargets.Length; ++i) {
            Actor actor = tempTargets [i];
            if (actor == null) {
                continue;
            }
            actor.gameObject.SetLayerRecursively (LayerMask.NameToLayer ("BattleScene"));
        }
        Light[] lights = director.stageModule.map.transform.GetComponentsInChildren<Light> (true);
        foreach (Light light in lights) {
            light.gameObject.SetActive (true);
        }
    }

    void PlaySE (string assetID)
    {
        director.stageModule.PlaySE (assetID);
    }

    void PlayBGM(string assetID) {
        director.stageModule.PlayBGM(assetID, false);
    }

    /// <summary>
    /// Any animation started here re-enables hurt reactions until the next OnDisableHurt event.
    /// </summary>
    public void PlayAnimation (string name)
    {
        isEnableHurt = true;
        animation.Play (name);
    }

    /// <summary>
    /// The hp change is also used as the displayed number.
    /// </summary>
    public void ShowFloatText(FloatText.eType type, int value)
    {
        ShowFloatText(type, value, value);
    }

    public void ShowFloatText(FloatText.eType type, int value, int displayValue)
    {
        // The bar is updated before any early return, so hidden or suppressed numbers still change
        // hp.
        UpdateLifeBar(value);

        var isHide = director.stageModule.fightingType == FightingType.FUMO && team_id == 1;
        if (isHide) { // FUMO模式下隐藏怪物飘血
            return;
        }

        // Hurt and None types stop after the bar update; crit types shake the camera and heal
        // types play the heal effect before the number is spawned.
        switch (type) {
            case FloatText.eType.WeHurt:
            case FloatText.eType.EnemyHurt:
                return;
            case FloatText.eType.None:
                return;
            case FloatText.eType.WeSkillCrit:
            case FloatText.eType.EnemyCrit:
            case FloatText.eType.EnemySkillCrit:
                if (director.stageModule.camera3D != null) {
                    Camera3DScript cam_3d_script = director.stageModule.camera3D.GetComponent<Camera3DScript> ();
                    if (cam_3d_script != null) {
                        cam_3d_script.Shake (); // 屏幕摇晃
                    }                    
                }
                break;
            case FloatText.eType.WeHeal:
            case FloatText.eType.EnemyHeal:
			if (healEffect != null)
				healEffect.Play();
			break;
		}
		
		// Spawns the text at the life bar position as a child of this actor and keeps it facing
		// the stage camera.
		UnityEngine.Object floatText = director.stageModule.assetWork["FloatText"];
		GameObject go = Instantiate(floatText) as GameObject;
		go.transform.parent = transform;
		go.transform.position = lifeBar.transform.position;
		go.GetComponent<FloatText>().type = type;
		// Non-negative values get a plus sign, so 20 shows "+20", 0 shows "+0" and -35 shows
		// "-35".
		go.GetComponent<FloatText>().text = string.Format("{0}{1}", displayValue >= 0 ? "+" : string.Empty, displayValue);
		
		MainCameraFacingBillboardForward mcfb = go.AddComponent<MainCameraFacingBillboardForward>();
        mcfb.m_Camera = director.stageModule.camera3D.camera;
	}

	/// <summary>
	/// Damage messages, and messages with no skill data, become one event per target and ratio
	/// entry; healing skills become one event per target; any other skill queues nothing.
	/// </summary>
	public void PushFloatTextEvent(Message msg, float[] ratio, bool displayImmediately = false) {
		SkillData skillData = msg.skillData;
		bool noSkillData = skillData == null;
		bool hasSkillData = skillData != null;
		bool isDamaging = hasSkillData && skillData.isDamaging();
		bool isHealing = hasSkillData && skillData.isHealing();

		// A null ratio means a single event carrying the full damage.
		ratio = ratio == null ? new float[1]{1f} : ratio;
		if (noSkillData || isDamaging) {
			for (int i = 0; i < msg.afterV.Length; ++i) {
				MemberData v = msg.afterV [i];
				int damage = msg.damage [i];
				int count = ratio.Length;
				Actor actor = director.FindActor(v);
				for (int j = 0; j < count; ++j) {
					FloatTextEvent fte = new FloatTextEvent {
						actor = this,
						type = msg.type,
						isHit = msg.isHit [i],
						isCrit = msg.isCrit [i],
						isBlock = msg.isBlock [i],
						isDie = (j == count - 1) ? v.getIsDead () : false,
						damage = (int)(damage * ratio [j]),
						skillData = skillData
					};
					if (displayImmediately) {
						actor.PlayFloatTextEvent (fte);
					} else {
						actor.damageQueue.Add (fte);						
					}
				}			
			}
        } else if (isHealing) {
            for (int i = 0; i < msg.afterV.Length; ++i) {
                // The heal amount is the blood difference, so a target going from 40 to 65 shows
                // +25.
                var value = msg.afterV [i].getBlood() - msg.beforeV [i].getBlood ();
                Actor actor = director.FindActor(msg.beforeV[i]);
                var healingEvent = new FloatTextEvent {
                    actor = director.FindActor(msg.playing),
                    damage = value,
                    isHealingEvent = true
                };
                if (displayImmediately) {
                    // Immediate heals wait for the active combo skill's delay, or 1 second when
                    // none is active.
                    float comboTime = 1;
                    if (msg.playing.getActiveComboSkill() != null) {
                        comboTime = msg.playing.getActiveComboSkill().delaytime;
                    }
                    StartCoroutine(DelayShowFloatTextCoroutine(comboTime, actor, team_id == 0 ? FloatText.eType.WeSkillHeal : FloatText.eType.EnemySkillHeal, healingEvent.damage));
                }
                else {
                    actor.damageQueue.Add(healingEvent);
                }
            }
        }
    }

	/// <summary>
	/// Shows a heal or hit number on another actor after a delay in scaled seconds.
	/// </summary>
	IEnumerator DelayShowFloatTextCoroutine(float time, Actor actor, FloatText.eType type, int value) {
		yield return new WaitForSeconds (time);
		actor.ShowFloatText (type, value);
	}
	
	public void ClearFloatTextQueue() {
		damageQueue.Clear ();
	}

    /// <summary>
    /// Fire and forget; ComboSkillCoroutine instead awaits the coroutine directly so it can wait
    /// for the end.
    /// </summary>
    public void PlayComboStart (ComboSkillData cs)
    {
        StartCoroutine (PlayComboStartCoroutine (cs));
    }

    private IEnumerator PlayComboStartCoroutine(ComboSkillData cs) {
        AssetWork assetWork = director.stageModule.assetWork;

        // The three-card variant is chosen when a third soul card exists, otherwise the two-card
        // one.
        string combo_start_id = cs.soulCardID3 == null ? "combo_start_x2_vfx" : "combo_start_x3_vfx";
        assetWork.Add(combo_start_id);
        assetWork.Add("se_combo");
        yield return StartCoroutine(assetWork.Wait());

        GameObject combo_start = assetWork.Instantiate(combo_start_id, transform, false);
        combo_start.SetLayerRecursively(LayerMask.NameToLayer("BattleScene"));
        float combo_start_time = GetDefaultClipLength(combo_start.animation);
        var actor = combo_start.AddComponent<NotifyActor>();
        actor.actor = this;
        // The start effect is destroyed after its own clip length, and the coroutine waits the
        // same time before returning.
        combo_start.AddComponent<AutoDestroy>().time = combo_start_time;
		
		if (AssetWork.IsValid(data.animCombo)) {
            animation.Play(data.animCombo);
		}
        PlaySE("se_combo");
        yield return new WaitForSeconds(combo_start_time);
    }

    public void PassiveBuff (Message msg)
    {
        StartCoroutine (PassiveBuffCoroutine (msg));
    }

    /// <summary>
    /// The combo start is not awaited, so the skill effects begin at the same time.
    /// </summary>
    private IEnumerator PassiveBuffCoroutine(Message msg) {
        PlayComboStart (memberData.getPassiveComboSkill ());
        PlaySkillEffects (msg.skillData, msg.afterV);
        yield return null;
    }

    private void PlaySkillEffects(SkillData skillData, MemberData[] targets) {
        StartCoroutine(PlaySkillEffectsCoroutine(skillData, targets));
    }

    IEnumerator PlaySkillEffectsCoroutine(SkillData skillData, MemberData[] targets) {
        // Effects appear one second after the triggering action, in scaled time.
        yield return new WaitForSeconds(1);

        // A short description of "-1", in any letter case, means no info frame is sent.
        bool hasInfoFrame = string.Compare(skillData.shortDesc, "-1", true) != 0;
        bool hasStatusEffect = skillData.isBuffOrDebuff();
        string statusEffectAssetID = hasStatusEffect ? skillData.getEffectAssetID() : string.Empty;
        bool isStun = skillData.isStun();
        foreach (MemberData target in targets) {
            Actor victim = director.FindActor(target);
            if (hasInfoFrame) {
                TeldatiaModuleManager.Instance.SendMessage(this.GetType().Name, 61, new object[]{ target.getTeam_id(), target.getWeight(), skillData.shortDesc });
            }
            if (hasStatusEffect) {
                GameObject vfx = director.stageModule.assetWork.Instantiate(statusEffectAssetID, victim.buffRoot, false);
                // Team 0 effects are turned 180 degrees and placed on the buffRoot's layer so they
                // render with that actor; the effect sound plays once per target.
                vfx.transform.localRotation = Quaternion.Euler(0, victim.team_id == 0 ? 180 : 0, 0);
                vfx.AddComponent<AutoDestroy>().time = 1.5f;
                vfx.SetLayerRecursively(victim.buffRoot.gameObject.layer);
                PlaySE(skillData.getEffectSoundID());
            }
            // The giddy loop started here keeps running until BuffExpired stops it.
            if (isStun && AssetWork.IsValid(victim.data.animGiddy))
            {
                victim.animation.Play(victim.data.animGiddy);
            }
		}
	}
	
	private bool IsAnimationPlaying() {
		bool result = false;
		result |= animation.IsPlaying(data.animSPAttack);
		result |= animation.IsPlaying(data.animSPAttackEx);
		result |= animation.IsPlaying(data.animSPAttack_Heal);
		result |= animation.IsPlaying(data.animSPAttackEx_Heal);
		result |= animation.IsPlaying(data.animDie);
		result |= animation.IsPlaying(data.animCombo);
		for (int i = 0; i < data.animAttack.Length; ++i) {
			result |= animation.IsPlaying(data.animAttack[i]);
		}
		return result;
	}
}
