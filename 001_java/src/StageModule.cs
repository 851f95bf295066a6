/*
 * Runs a battle stage as a Unity component. Awake gathers the data, asset, network and audio
 * modules and subscribes to data messages. The Start coroutine then fades in, shows loading, and
 * creates either a Director or, for the PVPFuYing fighting type, a DirectorForReplay, before
 * loading resources, map, camera, actors and the run phase in that order. Every asset goes through
 * one AssetWork: callers Add ids, yield on Wait, then Instantiate or index by id, and OnDestroy
 * unloads the whole work. The actor builders turn partners, enemy ids or a boss packet into Actor
 * components under stageRoot, while game-data getters and setters forward to the data module
 * through virtual members a subclass may override.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

public partial class StageModule
{
    public bool isAbsorbSoulStone = false;

    /// <summary>
    /// Slots of Partner.equips, by equip_parts (eEquipBodyPart).
    /// </summary>
    public enum Position
    {
        Weapon = 0,
        Armor = 1,
    }
}

public partial class StageModule : LogicBaseModule
{
    /// <summary>
    /// Used only in Awake, to create assetWork and unload earlier assets; all later loading in this
    /// class goes through assetWork.
    /// </summary>
    private ITeldatiaAssetModule assetModule;
    /// <summary>
    /// Bit flags, so several states can be held at once in state; bits are set with |= and cleared
    /// with &amp;= ~, as SetLoading does.
    /// </summary>
    [System.Flags]
    public enum eState : int
    {
        None = 0x00,
        StageResult = 0x01,
        StagePlayerInit = 0x04,
        StageOpponentInit = 0x08,
        StageStoryNext = 0x10,
        Loading = 0x20,
        ChatReady = 0x40,
        /// <summary>
        /// Union of every flag above, usable as one mask that sets or tests all of them together.
        /// </summary>
        StageAll = StageResult | StagePlayerInit | StageOpponentInit | StageStoryNext | Loading | ChatReady
    }

    public Director director { get; protected set; }
    public DirectorForReplay director_replay { get; protected set; }
    public Camera camera3D { get; protected set; }
    public Camera camera2D { get; protected set; }
    public INetworkModule networkModule { get; protected set; }
    public IAudioModule audioModule { get; protected set; }
    public Transform stageRoot { get; protected set; }
    public Light light { get; protected set; }
    public FightingType fightingType { get; protected set; }
    public SceneData sceneData { get; protected set; }
    public GameObject map { get; protected set; }
    public AssetWork assetWork { get; private set; }
    /// <summary>
    /// Current eState bits; in this class only SetLoading changes it, toggling the Loading bit.
    /// </summary>
    protected eState state;
    /// <summary>
    /// Five actor arrays, each slot starting empty; OnDestroy drops the whole reference.
    /// </summary>
    protected Actor[][] cache = new Actor[5][];

    public bool hasUI = true;
    public static float UNIT = 2f;
    /// <summary>
    /// Position pairs read as {x, z}; InitFormationCoroutine reads only POS[0] and scales z by 1.5,
    /// so {0, 0} places the formation at local (0, 0, 0).
    /// </summary>
    protected static int[][] POS = new int[][]
			   { new int[] {  0,  0 },
				 new int[] { -1, -1 },
				 new int[] { -2,  1 } };

    /// <summary>
    /// Uses typeof(StageModule) rather than GetType(), so subclasses still report the name
    /// "StageModule".
    /// </summary>
    public override string GetModuleName()
    {
        return typeof(StageModule).Name;
    }

    /// <summary>
    /// Runs before Start, so every module reference and assetWork already exist when the Start
    /// coroutine begins loading.
    /// </summary>
    void Awake()
    {
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
        stageRoot = new GameObject("stageRoot").transform;
        // Map, 3D camera, actors and formation are all parented under this root, so destroying it
        // in OnDestroy removes them together.
        stageRoot.position = new Vector3(500f, 500f, 500f);
        dataCenter = (IDataForLogic)TeldatiaModuleManager.Instance.FindModule<DataModule>();
        assetModule = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();
        // The new work is taken before UnloadAll; this stage then loads through it and releases it
        // with assetWork.Unload in OnDestroy.
        assetWork = assetModule.NewWork();
        assetModule.UnloadAll();
        networkModule = (INetworkModule)TeldatiaModuleManager.Instance.FindModule(typeof(NetworkModule).Name);	// by name: the offline VirtualServerModule stands under it too
        audioModule = (IAudioModule)TeldatiaModuleManager.Instance.FindModule<AudioModule>();
        camera2D = Camera.main;
        // OnDestroy removes this same handler, keeping the subscription paired with this object's
        // lifetime.
        dataCenter.OnMessageHandle += MessageHandler;
    }

    /// <summary>
    /// Order matters: fightingType is read right after InitData and sceneData inside LoadStageRes,
    /// so both must be set by then; LoadStageRes must finish before CreateMap and CreateCamera3D
    /// instantiate from assetWork, and the actor builders read camera3D for life bars, so
    /// CreateCamera3D runs before InitActors.
    /// </summary>
    IEnumerator Start()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        ICameraEffectModule _CameraEffect = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;
        _CameraEffect.FadIn(1.0f, null);

        SetLoading(true);
        InitData();

        // Exactly one of director and director_replay is created; Idle and InitFormationCoroutine
        // use director, so they belong to the non-replay path.
        if (fightingType == FightingType.PVPFuYing)
        {
            director_replay = new DirectorForReplay(this);
            getmessageForPresentations();
            TeldatiaDebug.Log("重播導演");
        }
        else
        {
            director = new Director(this);
            TeldatiaDebug.Log("生成導演");
        }
        yield return StartCoroutine(LoadStageRes());
        CreateMap();
        CreateCamera3D();
        yield return StartCoroutine(InitActors());
        yield return StartCoroutine(Run());
    }

    protected virtual void getmessageForPresentations() { }
    protected virtual void InitData() { }
    protected virtual IEnumerator LoadStageRes()
    {
        assetWork.Add(sceneData.assetScene);
        assetWork.Add(sceneData.assetCamera);
        assetWork.Add(sceneData.sndBGM);

        assetWork.Add("chest");
        assetWork.Add("stone");
        assetWork.Add("FloatText");

        //===============================================
        //野蠻音效加入
        assetWork.Add("se_ui_win");
        assetWork.Add("se_ui_lost");
        assetWork.Add("se_revive");
        assetWork.Add("se_walk");
        assetWork.Add("lifebar");
        assetWork.Add("lifebar2");
        assetWork.Add("heal_effect");
        assetWork.Add("se_ui_pickup");
        assetWork.Add("se_ui_yes");
        assetWork.Add("se_ui_no");
        assetWork.Add("buff_attack_skill_vfx");
        assetWork.Add("buff_blood_skill_vfx");
        assetWork.Add("buff_defense_skill_vfx");
        assetWork.Add("debuff_attack_skill_vfx");
        assetWork.Add("debuff_blood_skill_vfx");
        assetWork.Add("debuff_defense_skill_vfx");
        assetWork.Add("zoom_camera_root");
        assetWork.Add("se_buff");
        assetWork.Add("se_debuff");
        assetWork.Add("se_cardAct");
        assetWork.Add("se_soulloot_01");
        assetWork.Add("se_soulloot_02");
        //看是否有陣行，有就讀
        FormationData formationDataNow = dataCenter.formationService.FormationDataNow;
        // Queuing the formation model and sound here lets InitFormationCoroutine instantiate and
        // play them later without another load.
        if (formationDataNow != null)
        {
            assetWork.Add(formationDataNow.assetModel);
            assetWork.Add(formationDataNow.sndModel);
        }
        //===============================================

        yield return StartCoroutine(assetWork.Wait());

        // Runs only after Wait, so assetWork can already serve the BGM clip queued above.
        PlaySceneDefaultBGM();
    }

    protected virtual void CreateMap()
    {
        // Local position zero under stageRoot puts the map at the root's world position (500, 500,
        // 500).
        map = assetWork.Instantiate(sceneData.assetScene, stageRoot, false);
        map.transform.localPosition = Vector3.zero;
    }

    protected virtual void CreateCamera3D()
    {
        // camera3D stays null until this runs, which is why Update checks it before use.
        camera3D = assetWork.Instantiate(sceneData.assetCamera, stageRoot, false).camera;
    }

    /// <summary>
    /// Empty hooks: the base stage loads no actors, and Start finishes right after Run yields once.
    /// </summary>
    protected virtual IEnumerator InitActors() { yield return null; }
    protected virtual IEnumerator Run() { yield return null; }

    [System.Obsolete("燈光已改為由視覺人員架設在場景上")]
    void AddDirectionalLight() {}

    /// <summary>
    /// Takes the first ComboSkillData whose comboSkillID matches the partner; First throws
    /// InvalidOperationException when none match. Up to three cards come back in slot order with
    /// null slots dropped, so slots (A, null, C) give [A, C].
    /// </summary>
    public SoulCardData[] GetComboSoulCards(Partner partner)
    {
        ComboSkillData comboSkillData = this.LoadSourceData<ComboSkillData>().Where(x => { return x.comboSkillID == partner.combo_skill_id; }).First();

        List<SoulCardData> list = new List<SoulCardData>();
        if (comboSkillData.soulCardID1 != null)
        {
            list.Add(comboSkillData.soulCardID1);
        }
        if (comboSkillData.soulCardID2 != null)
        {
            list.Add(comboSkillData.soulCardID2);
        }
        if (comboSkillData.soulCardID3 != null)
        {
            list.Add(comboSkillData.soulCardID3);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Instantiates each valid asset id under dummy. Invalid ids are skipped but still advance i,
    /// so only a valid entry at index 0 gets the name "weapon", the child GetActors later replaces
    /// with the equipped weapon model.
    /// </summary>
    void EquipWeapons(Transform dummy, string[] weaponAssetIDs)
    {
        for (int i = 0; i < weaponAssetIDs.Length; ++i)
        {
            string assetID = weaponAssetIDs[i];
            if (AssetWork.IsValid(assetID))
            {
                GameObject go = assetWork.Instantiate(assetID, dummy, true);
                if (i == 0)
                {
                    go.name = "weapon";
                }
            }
        }
    }

    /// <summary>
    /// Second loading pass for an Actor whose data and memberData are already set. It queues
    /// sounds, effects, dummy weapons, the entrance effect and any halo, waits once, then attaches
    /// weapons, a trigger collider, hit particles, a buff root, the halo and per-attack effects.
    /// </summary>
    protected IEnumerator SetActorData(Actor actor)
    {
        ActorData data = actor.data;
        // Null when the member has no formation skill; the halo load and its instantiation are
        // both guarded by this same check.
        FormationSkillData formationSkill = actor.memberData.getFormationSkill();

        foreach (var s in data.sndAttacks)
        {
            assetWork.Add(s);
        }
        assetWork.Add(data.sndBlock);
        assetWork.Add(data.sndCrit);
        assetWork.Add(data.sndHit);
        assetWork.Add(data.sndHurt);
        assetWork.Add(data.sndSPAttack);
        assetWork.Add(data.sndSPAttackEx);
        assetWork.Add(data.sndDie);
        assetWork.Add(data.sndRevive);
        assetWork.Add(data.sndVictory);
        assetWork.Add(data.assetParticleCombo);
        assetWork.Add(data.assetSPAttack);
        assetWork.Add(data.assetSPAttackEx);
        assetWork.Add(data.assetGiddy);
        assetWork.Add(data.assetSmoking);
        assetWork.Add(data.assetBlock);
        assetWork.Add(data.assetHit);
        assetWork.Add(data.assetCritHit);
        assetWork.Add(data.assetDodge);
        foreach (var s in data.dummyL)
        {
            assetWork.Add(s);
        }
        foreach (var s in data.dummyR)
        {
            assetWork.Add(s);
        }
        assetWork.Add(data.assetInto);
        if (formationSkill != null)
            assetWork.Add(formationSkill.assetHalo);

        // Everything instantiated below must be loaded, so this wait precedes the first
        // Instantiate.
        yield return StartCoroutine(assetWork.Wait());

        EquipWeapons(actor.transform.FindTransform("dummy_L"), data.dummyL);
        EquipWeapons(actor.transform.FindTransform("dummy_R"), data.dummyR);

        /**
         * 為Actor添加碰撞
         */
        SphereCollider collider = actor.gameObject.AddComponent<SphereCollider>();
        // A trigger collider reports overlaps through trigger events without pushing other
        // colliders.
        collider.isTrigger = true;
        collider.center = new Vector3(0, 2, 0);
        collider.radius = 1.6f;

        /**
         * Hurt effect will be emited on the dummyHurt.
         */
        Transform dummyHurt = actor.transform.FindTransform(data.dummyHurt);

        /**
         * hit & crit & landing particles
         */
        actor.assetHit = assetWork.Instantiate(data.assetHit, dummyHurt, true).animation;
        // Hit, crit and combo effects hang under the transform named by data.dummyHurt and are
        // instantiated without an IsValid check, so actor data must name loadable assets for them;
        // smoking, entrance, block and dodge are optional.
        actor.assetCritHit = assetWork.Instantiate(data.assetCritHit, dummyHurt, true).animation;
        actor.particle_combohit = assetWork.Instantiate(data.assetParticleCombo, dummyHurt, true).particleSystem;
        if (AssetWork.IsValid(data.assetSmoking))
        {
            actor.smoking_vfx = assetWork.Instantiate(data.assetSmoking, actor.transform, true).GetComponent<Smoking>();
        }
        if (AssetWork.IsValid(data.assetInto))
        {
            actor.assetInto = assetWork.Instantiate(data.assetInto, actor.transform, true).animation;
        }
        if (AssetWork.IsValid(data.assetBlock))
            actor.assetBlock = assetWork.Instantiate(data.assetBlock, dummyHurt, true).animation;
        if (AssetWork.IsValid(data.assetDodge))
            actor.assetDodge = assetWork.Instantiate(data.assetDodge, dummyHurt, true).animation;

        /**
         * 為Actor添加Buff/Debuff特效的根
         */
        actor.buffRoot = new GameObject("buffRoot").transform;
        // Placed at the actor's origin with zero rotation; SetActorData itself attaches nothing to
        // it.
        actor.buffRoot.parent = actor.transform;
        actor.buffRoot.localPosition = Vector3.zero;
        actor.buffRoot.rotation = Quaternion.Euler(Vector3.zero);

        if (formationSkill != null)
        {
            actor.assetHalo = assetWork.Instantiate(formationSkill.assetHalo, actor.transform, false);
            // The halo is created hidden and stays hidden until other code activates it.
            actor.assetHalo.SetActive(false);
        }

        // assetAttack matches data.assetAttack index for index; invalid ids leave a null entry, so
        // attack indexes stay aligned.
        actor.assetAttack = new GameObject[actor.data.assetAttack.Length];
        for (int i = 0; i < actor.assetAttack.Length; ++i)
        {
            if (AssetWork.IsValid(actor.data.assetAttack[i]))
            {
                actor.assetAttack[i] = assetWork.Instantiate(actor.data.assetAttack[i], actor.transform, false);
            }
        }
    }
    /// <summary>
    /// true shows the loading screen with a random tip, or an empty string when no tip is found,
    /// and sets the Loading bit; false closes the screen and clears the bit.
    /// </summary>
    protected void SetLoading(bool b)
    {
        if (b)
        {
            NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
            string chat = npcChatData == null ? string.Empty : npcChatData.context;
            GetDialogController().ShowLoading(chat);
            state |= eState.Loading;
        }
        else
        {
            GetDialogController().CloseLoading();
            state &= ~eState.Loading;
        }
    }
    /// <summary>
    /// Sets every player actor idle and stops its run animation, then waits; it reads director,
    /// which exists only outside PVPFuYing replay.
    /// </summary>
    protected IEnumerator Idle(float seconds)
    {
        foreach (var actor in director.FindActors(Team.Player))
        {
            actor.Idle();
            actor.animation.Stop(actor.data.animRun);
        }
        yield return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// Unsubscribes first so no message arrives during teardown, then destroys the director and
    /// stageRoot, restores time scale 1 that SlowMotion may have lowered, stops BGM, and unloads
    /// assetWork last, after the objects built from it are gone.
    /// </summary>
    protected virtual void OnDestroy()
    {
        dataCenter.OnMessageHandle -= MessageHandler;
        if (director != null)
        {
            director.OnDestroy();
        }
        if (stageRoot != null)
        {
            Destroy(stageRoot.gameObject);
        }
        cache = null;
        SetTimeScale(1f);
        StopBGM();
        assetWork.Unload();
    }

    /// <summary>
    /// Advances the 3D camera script by frame time; both checks let this run before CreateCamera3D
    /// and with camera prefabs lacking the script.
    /// </summary>
    protected void Update()
    {
        if (camera3D != null)
        {
            Camera3DScript camera3DScript = camera3D.GetComponent<Camera3DScript>();
            if (camera3DScript != null)
            {
                camera3D.GetComponent<Camera3DScript>().UpdateTime(Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// The as cast yields null when the asset is not an AudioClip; the IsValid test skips ids
    /// assetWork does not accept.
    /// </summary>
    public void PlaySE(string name)
    {
        if (AssetWork.IsValid(name))
        {
            audioModule.PlaySE((object)assetWork[name] as AudioClip);
        }
    }

    public void PlayBGM(string name, bool iPlayOneShot = false)
    {
        if (AssetWork.IsValid(name))
        {
            audioModule.PlayBGM((object)assetWork[name] as AudioClip, false);
        }
    }

    /// <summary>
    /// The null check lets OnDestroy call this even when audioModule was never set.
    /// </summary>
    public void StopBGM()
    {
        if (audioModule != null)
        {
            audioModule.StopBGM();
        }
    }

    /// <summary>
    /// Replays the clip each time its length elapses, so a 0.5 s clip plays twice per second; the
    /// loop ends only when the coroutine is stopped. The clip must be loaded, since ac.length is
    /// read without a null check.
    /// </summary>
    protected IEnumerator StartSE(string name)
    {
        AudioClip ac = (object)assetWork[name] as AudioClip;
        float time = ac.length;
        while (true)
        {
            PlaySE(name);
            yield return new WaitForSeconds(time);
        }
    }
    /// <summary>
    /// Same looping scheme for "se_walk", which LoadStageRes queues.
    /// </summary>
    protected IEnumerator PlayWalkSound()
    {
        string name = "se_walk";
        AudioClip acWalk = (object)assetWork[name] as AudioClip;
        float time = acWalk.length;
        while (true)
        {
            PlaySE(name);
            yield return new WaitForSeconds(time);
        }
    }
    /// <summary>
    /// Builds actors from partners one slot at a time: it checks equipment, queues and waits for
    /// that partner's assets, instantiates the model, fills Actor fields from the matching
    /// MemberData, runs SetActorData, then swaps the weapon and adds life bar, heal effect, armor
    /// texture and weapon VFX. Null slots or partner_id 0 leave actors[i] unset.
    /// </summary>
    protected IEnumerator GetActors(Partner[] partners, Actor[] actors, Team team)
    {
        // Length mismatches are only logged; the loop still runs over partners.Length.
        if (partners.Length != 3)
        {
            TeldatiaDebug.LogError("Warning! The length of partners must be 3.");
        }
        if (partners.Length != actors.Length)
        {
            TeldatiaDebug.LogError("Warning! The length of partners must equal the length of gos.");
        }

        // memberDataArray is indexed by the same i as partners.
        MemberData[] memberDataArray = DataUnit.getInstance().getPlayers(partners, team);

        for (int i = 0; i < partners.Length; ++i)
        {
            Partner p = partners[i];
            if (p == null || p.partner_id == 0)
                continue;

            // Equips are read by Position slot; a missing weapon or armor throws and ends the
            // coroutine.
            Equip weapon = p.equips[(int)Position.Weapon];
            Equip armor = p.equips[(int)Position.Armor];
            ActorData data = ActorData.Parse(p.detail.dollSetting);

            string modelID = p.detail.assetModel;
            if (weapon == null)
                throw new Exception("[Error]The partner must be equip with weapon.");
            if (armor == null)
                throw new Exception("[Error]The partner must be equip with armor.");

            assetWork.Add(memberDataArray[i].getSkill().assetFightIcon);
            assetWork.Add(memberDataArray[i].getSkill().assetFightLittleIcon);
            assetWork.Add(memberDataArray[i].getSuperSkill().assetFightIcon);
            assetWork.Add(memberDataArray[i].getSuperSkill().assetFightLittleIcon);
            assetWork.Add(p.detail.assetFightIcon);
            assetWork.Add("se_ui_spfull");
            assetWork.Add("se_ui_spskill");
            
            if(memberDataArray[i].getActiveComboSkill() != null)
                data.SetComboSkillRatio(memberDataArray[i].getActiveComboSkill().comboRatio);

            // The armor texture id joins the texture name to the partner id, so "tex" and 12 give
            // "tex_12"; with no valid texture it becomes "-1", and the later IsValid test decides
            // whether the texture swap runs.
            string armorAssetID = AssetWork.IsValid(armor.detail.assetRoleTexture) ?
                string.Format("{0}_{1}", armor.detail.assetRoleTexture, p.detail.partnerID) : "-1";

            // Load asset of actor
            assetWork.Add(modelID);
            if (weapon != null)
            {
                assetWork.Add(weapon.detail.assetModel);
            }
            assetWork.Add(data.sndBlock);
            assetWork.Add(data.sndCrit);
            assetWork.Add(data.sndHit);
            assetWork.Add(data.sndHurt);
            assetWork.Add(data.sndSPAttack);
            assetWork.Add(data.sndDie);
            assetWork.Add(data.assetParticleCombo);
            assetWork.Add(data.assetSPAttack);
            assetWork.Add(data.assetSPAttackEx);
            assetWork.Add(data.assetGiddy);
            assetWork.Add(data.assetSmoking);
            assetWork.Add(data.assetDart);
            foreach (var s in data.sndAttacks)
            {
                assetWork.Add(s);
            }
            foreach (var s in data.dummyL)
            {
                assetWork.Add(s);
            }
            foreach (var s in data.dummyR)
            {
                assetWork.Add(s);
            }
            foreach (var s in data.assetAttack)
            {
                assetWork.Add(s);
            }
            foreach (var s in p.soulCard.Where(x => x != null))
            {
                assetWork.Add(s.detail.assetPic);
            }
            assetWork.Add(armorAssetID);
            assetWork.Add(weapon.detail.assetVFX);

            // One wait per partner, so partners load one after another.
            yield return StartCoroutine(assetWork.Wait());

            // Player models go under stageRoot at local x -5000; with the root at x 500 that is
            // world x -4500.
            GameObject go = Instantiate(assetWork[modelID]) as GameObject;
            go.transform.parent = stageRoot;
            go.transform.localPosition = new Vector3(-5000, 0, 0);
            // Reuses an Actor already on the prefab, otherwise adds one.
            Actor actor = go.GetComponent<Actor>();
            if (actor == null)
                actor = go.AddComponent<Actor>();

            actor.data = data;
            actor.memberData = memberDataArray[i];
            actor.weights = actor.memberData.getWeight();
            actor.team_id = actor.memberData.getTeam_id();
            actors[i] = actor;

            // SetActorData must run before the weapon swap, since its EquipWeapons call creates
            // the "weapon" child that Replace targets.
            yield return StartCoroutine(SetActorData(actor));

            if (weapon != null)
            {
                actor.transform.Replace("weapon", assetWork[weapon.detail.assetModel], true);
            }

            // The Player team gets "lifebar", any other team "lifebar2"; LoadStageRes queued both.
            string lifebarAssetID = team == Team.Player ? "lifebar" : "lifebar2";
            actor.lifeBar = assetWork.Instantiate(lifebarAssetID, actor.transform, false).GetComponent<LifeBarScript>();

            // The billboard faces camera3D, so CreateCamera3D must already have run; the bar
            // starts hidden.
            actor.lifeBar.GetComponent<MainCameraFacingBillboardBack>().m_Camera = camera3D;
            actor.lifeBar.gameObject.SetActive(false);

            actor.healEffect = assetWork.Instantiate("heal_effect", actor.transform, false).GetComponent<HealEffect>();

            // 取得武器的資源ID -> 裝備盔甲的樣式 以及 取得武器的資源ID -> 裝備武器的樣式
            if (AssetWork.IsValid(armorAssetID))
            {
                Texture armorTexture = assetWork[armorAssetID] as Texture;
                // Every transform named "body" gets the armor texture; Renderer.material gives
                // each renderer its own material instance.
                Transform[] bodies = actor.transform.FindTransforms("body");
                foreach (Transform t in bodies)
                {
                    t.GetComponent<Renderer>().material.mainTexture = armorTexture;
                }
            }

            if (AssetWork.IsValid(weapon.detail.assetVFX))
            {
                // One VFX instance is created under each transform named "weapon".
                foreach (Transform t in actor.transform.FindTransforms("weapon"))
                {
                    assetWork.Instantiate(weapon.detail.assetVFX, t, false);
                }
            }
        }
    }
    /// <summary>
    /// Opponent version keyed by enemy ids: ids of 0 or below leave actors[i] unset, and each
    /// enemy's data comes from the first EnemyData row with that id. Unlike the partner version,
    /// the life bar is attached before SetActorData, and no weapon, armor or heal effect is set.
    /// </summary>
    protected IEnumerator GetActors(int[] enemyIDs, Actor[] actors)
    {
        MemberData[] memberDataArray = DataUnit.getInstance().getEnemies(enemyIDs, Team.Opponent);

        for (int i = 0; i < enemyIDs.Length; ++i)
        {
            if (enemyIDs[i] <= 0)
                continue;
            EnemyData enemyData = this.LoadSourceData<EnemyData>().Where(x => { return x.enemyID == enemyIDs[i]; }).FirstOrDefault();
            ActorData data = ActorData.Parse(enemyData.dollSetting);

            string modelID = enemyData.assetModel;

            // load asset of actor
            assetWork.Add(modelID);
            assetWork.Add(data.sndBlock);
            assetWork.Add(data.sndCrit);
            assetWork.Add(data.sndDie);
            assetWork.Add(data.assetDart);
            foreach (string s in data.sndAttacks)
            {
                assetWork.Add(s);
            }
            foreach (string s in data.assetAttack)
            {
                assetWork.Add(s);
            }

            yield return StartCoroutine(assetWork.Wait());

            GameObject go = Instantiate(assetWork[modelID]) as GameObject;
            go.transform.parent = stageRoot;
            // Sets world position, so x is -5000 in world space, unlike the local offset used for
            // partners.
            go.transform.position = new Vector3(-5000, 0, 0);
            Actor actor = go.GetComponent<Actor>();
            if (actor == null)
                actor = go.AddComponent<Actor>();

            actor.data = data;
            actor.memberData = memberDataArray[i];
            actor.weights = actor.memberData.getWeight();            
            actor.team_id = actor.memberData.getTeam_id();
            actors[i] = actor;


            string lifebarAssetID = "lifebar2";
            actor.lifeBar = assetWork.Instantiate(lifebarAssetID, actor.transform, false).GetComponent<LifeBarScript>();
            actor.lifeBar.GetComponent<MainCameraFacingBillboardBack>().m_Camera = camera3D;
            actor.lifeBar.gameObject.SetActive(false);

            yield return StartCoroutine(SetActorData(actor));
        }
    }

    /// <summary>
    /// Builds the single boss actor from the challenge packet: id, level and pre-fight blood go
    /// into getFumoBoss, and memberDataArray[0] fills actors[0]. SetActorData runs before the life
    /// bar is attached.
    /// </summary>
    protected IEnumerator GetActor(FuMoChallengeResPacket packet, Actor[] actors)
    {
        int bossID = packet.bossID;
        int bossLV = packet.bossLv;
        int bossNowBlood = packet.bossPreBlood;

        FuMoBossData bossData = GetFuMoBossData(bossID);

        MemberData[] memberDataArray = DataUnit.getInstance().getFumoBoss(bossID, bossLV, bossNowBlood, Team.Opponent);

        ActorData data = ActorData.Parse(bossData.dollSetting);

        // load asset of actor
        assetWork.Add(data.sndBlock);
        assetWork.Add(data.sndCrit);
        assetWork.Add(data.sndDie);
        assetWork.Add(data.sndInto);
        assetWork.Add(data.assetDart);
        foreach (string s in data.sndAttacks)
        {
            assetWork.Add(s);
        }
        foreach (string s in data.assetAttack)
        {
            assetWork.Add(s);
        }
        assetWork.Add(data.assetDie);

        yield return StartCoroutine(assetWork.Wait());

        GameObject go = Instantiate(assetWork[bossData.assetModel]) as GameObject;
        go.transform.parent = stageRoot;
        go.transform.position = new Vector3(-5000, 0, 0);
        Actor actor = go.GetComponent<Actor>();
        if (actor == null)
            actor = go.AddComponent<Actor>();

        actor.data = data;
        actor.memberData = memberDataArray[0];
        actor.weights = memberDataArray[0].getWeight();
        actor.team_id = memberDataArray[0].getTeam_id();
        actors[0] = actor;

        yield return StartCoroutine(SetActorData(actor));

        string lifebarAssetID = "lifebar2";
        actor.lifeBar = assetWork.Instantiate(lifebarAssetID, actor.transform, false).GetComponent<LifeBarScript>();
        actor.lifeBar.GetComponent<MainCameraFacingBillboardBack>().m_Camera = camera3D;
        actor.lifeBar.gameObject.SetActive(false);
    }
    /// <summary>
    /// Virtual so a subclass can handle more codes; codes other than ConnectionError are ignored
    /// here.
    /// </summary>
    public virtual void MessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        eMsgCode msgCode = (eMsgCode)iMsgCode;
        switch (msgCode)
        {
            case eMsgCode.ConnectionError:
                {
                    // On a connection error all stage coroutines stop. director is paused only
                    // when it exists, since replay mode never creates it.
                    StopAllCoroutines();
                    if (director != null)
                        director.Pause();
                    break;
                }
        }
    }

    /// <summary>
    /// The base version slows every team alike to 0.4 of normal speed; OnDestroy restores 1.
    /// </summary>
    public virtual void SlowMotion(Team team) { SetTimeScale(0.4f); }
    public virtual void PlayCameraAttackAnimation(int n, float time) { }
    public virtual void PlayCameraSPAttackAnimation(float time) { }
    public virtual void PlayCameraDieAnimation() { }

    public virtual void OnTakeSkill(MemberData memberData) { }

    public void PlaySceneDefaultBGM()
    {
        PlayBGM(sceneData.sndBGM, false);
    }
}

public partial class StageModule : LogicBaseModule
{
    /// <summary>
    /// Like the virtual members below, this forwards to dataCenter, so a subclass can redirect data
    /// access by overriding it.
    /// </summary>
    public virtual T[] LoadSourceData<T>() where T : class, new()
    {
        return dataCenter.LoadSourceData<T>();
    }

    public virtual IDialogModule GetDialogController()
    {
        return dataCenter.GetDialogController();
    }

    public virtual void SetTimeScale(float timeScale)
    {
        dataCenter.SetTimeScale(timeScale);
    }

    public virtual StoryRequestPacket GetStoryRequestPacket()
    {
        return dataCenter.storyRequestPacket;
    }

    public virtual PVEType GetPVEType()
    {
        return dataCenter.CurrentPVEType;
    }

    public virtual void SetStoryRequestPacket() { }

    public virtual StoryResponsePacket GetStoryResponsePacket()
    {
        return dataCenter.storyResponsePacket;
    }

    public virtual void SetStoryResponsePacket(StoryResponsePacket packet) { }

    /// <summary>
    /// A null packet opens a reconnect dialog with the data-error text; the packet is stored either
    /// way.
    /// </summary>
    public virtual void SetStoryResultRequestResPacket(StoryResultRequestResPacket packet)
    {
        if (packet == null)
        {
            dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.FORMATION_ERROR_DATA), dataCenter.GetGameText(eGameText.CONFIRM),
            typeof(ReConnectiingServer).ToString(), string.Empty, string.Empty, string.Empty,0,
            false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
        }
        dataCenter.storyResultRequestResPacket = packet;
    }

    /// <summary>
    /// Turns each reward soul card with pack_id 0 into an item with id 500024 whose amount is the
    /// card's sellPrice, drops those cards and passes the adjusted arrays on. Cards with pack_id 0
    /// (sellPrice 300) and pack_id 7 leave one card and add one item of amount 300. Neither reward
    /// array may be null, since the List constructor throws on null.
    /// </summary>
    public virtual void SetBattleResultData(int iSectionID, Equip[] iRewardEquip, Item[] iRewardItem, SoulCard[] iRewardSoulCard, bool iWinOrLose, int iItemCount, NewFunctionEvent[] iNewFunctionEvent)
    {

        List<Item> itemList = new List<Item>(iRewardItem);
        List<SoulCard> soulCardList = new List<SoulCard>(iRewardSoulCard);
        Item it = null;
        foreach (var sc in soulCardList)
        {
            if (sc.pack_id == 0)
            {
                it = new Item()
                {
                    id = 500024,
                    amount = sc.detail.sellPrice
                };
                itemList.Add(it);
            }
        }
        // Removal comes after the loop because a List cannot be changed while foreach enumerates
        // it.
        soulCardList.RemoveAll((x) => { return x.pack_id == 0; });
        iRewardItem = itemList.ToArray();
        iRewardSoulCard = soulCardList.ToArray();
        // Reassigning the parameters affects only this call; the caller's arrays keep their
        // contents.
        dataCenter.battleService.SetBattleResultData(iSectionID, iRewardEquip, iRewardItem, iRewardSoulCard, iWinOrLose, iItemCount, iNewFunctionEvent);
    }

    public virtual NewFunctionEvent[] newFunctionEvent
    {
        get { return dataCenter.newFunctionEvent; }
        set { dataCenter.newFunctionEvent = value; }
    }

    public virtual SectionData GetSectionData(int iSectionID)
    {
        return dataCenter.GetSectionData(iSectionID);
    }

    public virtual bool isDialogueForever
    {
        get { return dataCenter.battleService.isDialogueForever; }
    }

    public virtual bool isManual
    {
        get { return dataCenter.battleService.isManual; }
        set { dataCenter.battleService.isManual = value; }
    }

    public virtual Partner[] battleArray()
    {
        return dataCenter.battleArray();
    }

    public virtual int[] GetEnemyIDs(int iGroupID)
    {
        return dataCenter.GetEnemyIDs(iGroupID);
    }

    /// <summary>
    /// Reads the scale from the VIP service; nothing is applied to the game here.
    /// </summary>
    public virtual float GetTimeScale()
    {
        return dataCenter.vipService.GetTimeScale();
    }

    public virtual bool isSpeedUp
    {
        get { return dataCenter.battleService.isSpeedUp; }
        set { dataCenter.battleService.isSpeedUp = value; }
    }

    protected virtual void SetSeed() { }

    /// <summary>
    /// 魂卡顯示效果
    /// </summary>
    protected virtual IEnumerator ShowSoulCardEffect(Actor[] actors)
    {
        // Attaches the soul-card effect to each actor whose partner holds at least one card; the
        // sound and one-second wait happen only if some actor had one. Actors holding 0, 2 and 1
        // cards get two attachments, one sound and a 1 s pause. Non-null actors need
        // memberData.partner set.
        bool isSkipSoulCardEffect = true;
        for (int i = 0; i < actors.Length; i++)
        {
            if (actors[i] != null)
            {
                bool isSkipHero = true;
                Partner partner = actors[i].memberData.partner;
                for (int j = 0; j < partner.soulCard.Length; j++)
                {
                    if (partner.soulCard[j] != null)
                    {
                        isSkipHero = false;
                        isSkipSoulCardEffect = false;
                    }
                }
                if (isSkipHero)
                    continue;
                else
                {
                    SoulAroundRootScript.Attach(actors[i].gameObject, actors[i].memberData.partner, true);
                }
            }
        }

        if (isSkipSoulCardEffect)
            yield break;

        PlaySE("se_cardAct");

        yield return new WaitForSeconds(1f);
    }

    public virtual WuYingPvPDataPacket GetWuYingPvPDataPacket()
    {
        return dataCenter.wuYingPvPDataPacket;
    }

    public virtual SceneData GetWuYingSceneData()
    {
        return dataCenter.wuYingSceneData;
    }

    public virtual SceneData GetFuYingNewSceneData()
    {
        return dataCenter.FuYingNewSceneData;
    }

    public virtual void SetBattleResultData(int iRewardEXP, Equip[] iRewardEquip, Item[] iRewardItem, SoulCard[] iRewardSoulCard, NewFunctionEvent[] iNewFunctionEvent)
    {
        dataCenter.battleService.SetBattleResultData(iRewardEXP, iRewardEquip, iRewardItem, iRewardSoulCard, iNewFunctionEvent);
    }
    public virtual void ApplyBattleResultData()
    {
        dataCenter.battleService.ApplyBattleResultData();
    }
    public virtual FuMoChallengeResPacket GetFuMoChallengeResPacket()
    {
        return dataCenter.fuMoChallengeResPacket;
    }
    public virtual FuMoBossData GetFuMoBossData(int bossID)
    {
        return dataCenter.GetFuMoBossData(bossID);
    }
    public virtual FuMoBaseValueData GetFuMoBaseValueData(int tableID, int level)
    {
        return dataCenter.GetFuMoBaseValueData(tableID, level);
    }
    public virtual int fuMoBossChallenged
    {
        get { return dataCenter.fuMoBossChallenged; }
    }
    public virtual FuMoBossStruct theBattleTempBossStruct
    {
        set
        {
            dataCenter.fuMoService.theBattleTempBossStruct = value;
        }
    }
    public virtual float GetFuMoTimeScale()
    {
        return dataCenter.vipService.GetFuMoTimeScale();
    }
    /// <summary>
    /// Same test InitFormationCoroutine uses to decide whether to do anything.
    /// </summary>
    protected virtual bool HasFormation()
    {
        FormationData fData = dataCenter.formationService.FormationDataNow;
        return fData != null;
    }
    /// <summary>
    /// Instantiates the formation model queued in LoadStageRes, turned 90 degrees about y, plays
    /// its sound, waits 1.2 s, starts formation skills through director.fp, then waits 2.5 s more,
    /// 3.7 s in all; with no formation it ends at once. It uses director, so it fits only the
    /// non-replay path.
    /// </summary>
    protected virtual IEnumerator InitFormationCoroutine()
    {
        //加入陣型動畫
        FormationData fData = dataCenter.formationService.FormationDataNow;
        if (fData != null)
        {

            GameObject assetFormation = assetWork.Instantiate(fData.assetModel, stageRoot, false);
            assetFormation.transform.rotation = Quaternion.Euler(0, 90, 0);
            assetFormation.transform.localPosition = new Vector3(POS[0][0],0f, POS[0][1] * 1.5f);
            PlaySE(fData.sndModel);
            yield return new WaitForSeconds(1.2f);
            director.fp.initFormationSkill();
            yield return new WaitForSeconds(2.5f);
        }
    }
}
