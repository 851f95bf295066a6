/*
 * Holds one fighter's battle state and the rules both sides share: stats, blood, energy, action
 * timing, equipment, soul cards and combo skill lookup. Subclasses supply the energy nodes,
 * takeSkill, and the blood and equipment setters. Energy flows from addEnergyByType into
 * addEnergy, which clamps it and may roll at a crossed node to call takeSkill. The resulting
 * mSkillState is consumed through getSkillState(false). Action lengths accumulate in nextCueTime,
 * which MemberDataComparer sorts by.
 */
using System;
using System.Linq;

public abstract class MemberData {
	
	public const int MAX_SOUL_CARD_COUNT = 3;
	
	public Partner partner;
	
	/// <summary>
	/// MAX_BLOOD_DEFINE is set by the first setMaxBlood call alone and is the base for harm ratios;
	/// mMaxBlood_param is the current cap that addBlood clamps to and that resetMaxBlood restores.
	/// </summary>
	protected int MAX_BLOOD_DEFINE;
	protected int mMaxBlood_param;

	protected bool isHadSet = false;//防止在Load xml file 流程时重复赋值
	
	protected int mBlood;		
	protected int mLevel = 0;
	protected int mPartner_id;	
	
	protected int mAtt; 
	protected int mDef;
	protected int mCrit;
	protected int mHit;
	protected int mDodge;
	protected int mBlock;
	
	protected float mSkillEffectSpeed;
	
	protected int mAtt_gap;		//武器棒子：攻击间隔
	protected float mAtt_speed;	//武器棒子：攻击速度 (times per second)
	protected int mAtt_energy;
	
	protected int mEnemy_type;
	protected string mName;
	
	protected int mPos;
	protected int weapon_strengthen=0;
	protected int armor_strengthen=0;	
	protected int BJ_strengthen=0;
	
	protected EquipBaseData mWeapon = new EquipBaseData();	
	protected EquipBaseData mArmor = new EquipBaseData();
	protected EquipBaseData mBJ = new EquipBaseData();
	
	protected java.Vector<SoulCardData> mSoulCardVector = new java.Vector<SoulCardData>();
	protected java.Vector<SoulCardRecordValue> mSoulCardRecordValueVector = new java.Vector<SoulCardRecordValue>();
	
	protected FormationSkillData mFormationSkill;
	protected ComboSkillData mPassiveSkill;
	protected ComboSkillData mActiveSkill;
	protected SkillData mSkill;
	protected SkillData mSuperSkill;
	
	protected EnemyData mEnemyDataStruct;
	protected FuMoBossData mFumoBossStruct;
	protected int fumoLV;
	
	protected double mOverHit;
	protected double mOverCrit;
	
	public BuffCenter mBuffCenter;
	public FightingProcess fp;
	
	public Team team;		
	public bool isLock;
	public bool isDestroyed;
	
	protected int ID_in_team;
	protected bool isDead;
	protected int weight;
	protected int[] tag;	
	
	/// <summary>
	/// deltaTime is the length of the current action and nextCueTime the running sum of actions
	/// taken; reset zeroes both.
	/// </summary>
	protected float deltaTime;
	protected float nextCueTime;

	protected int preDmgBlood;

	
	private MemberData target;
	
	/// <summary>
	/// Pending skill request from takeSkill. While it is not None, addEnergy still stores energy
	/// but sends no notice and rolls no node.
	/// </summary>
	protected SkillType mSkillState;
	
	/// <summary>
	/// setmdmg and setmcrit divide the raw value by 100, e.g. 5000 becomes 50.0.
	/// </summary>
	protected double mdmg;//万分点
	protected double mcrit;//万分点
	
	
	public long _chancedouble;
	public float AttTime;//real attack time
	
	public int comboskillID;	
	public bool isStun;
	
	public MemberData(){		
		mBuffCenter = new BuffCenter( this );
	}
	
	/// <summary>
	/// Members are equal when team id and weight match, so a fresh Player given the same team and
	/// weight equals the original.
	/// </summary>
	public override bool Equals(object obj)
	{
		MemberData _obj = obj as MemberData;
		if (_obj == null)
		{
			return false;
		}
		if (_obj.getTeam_id() == this.getTeam_id() && _obj.getWeight() == this.getWeight())
		{
			return true;
		}
		
		return false;
		
	}
	
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}
	
	public void setmdmg( int blkrdc ){
		mdmg = blkrdc/100.0;
	}
	
	public double getmdmg(){
		return mdmg;		
	}
	
	public void setmcrit( int crit ){
		mcrit = crit/100.0;
	}
	
	public double getmcrit(){
		return mcrit;
	}
	
	public MemberData getTarget(){
		return target;
	}
	
	public void setTarget( MemberData m ){
		target = m;
	}
	
	/// <summary>
	/// MemberwiseClone makes a shallow copy: the clone shares the buff center, the equipment and
	/// the soul card vectors. A failure is logged and null is returned.
	/// </summary>
	public MemberData clone(){
		
		MemberData m = null;
		try{
			m = (MemberData)this.MemberwiseClone();
		}catch( Exception e ){
			TeldatiaDebug.LogError(e);
		}
		
		return m;
	}
	
	

	/// <summary>
	/// Both vectors grow together so that index i in each belongs to the same card;
	/// getSoulCardRecordValue and Player.setBlood rely on this.
	/// </summary>
	public void addSoulCard(SoulCardData sc, SoulCardRecordValue scrv)
	{
		mSoulCardVector.add(sc);
		mSoulCardRecordValueVector.add(scrv);
	}
	
	public SoulCardRecordValue getSoulCardRecordValue(int index)
	{
		return mSoulCardRecordValueVector.get(index);
	}
	
	public int getTeam_id(){
		return (int)team;
	}
	
	/// <summary>
	/// Example: max 1000 and blood 700 give preDmgBlood 300; blood above the max gives 0.
	/// </summary>
	public void setPreDmgBlood(){
		int temp = MAX_BLOOD_DEFINE - mBlood;
		preDmgBlood = ( temp>0 ? temp : 0 );
	}
	
	public int getMaxBloodDefine(){
		return MAX_BLOOD_DEFINE;
	}
	
	public EnemyData getEnemyDataStruct(){
		return mEnemyDataStruct;
	}
	
	public FuMoBossData getFuMoBossDataStruct(){
		return mFumoBossStruct;
	}
	
	public int[] getTags()
	{
		return tag;
	}
	
	public void setTag(int[] tags)
	{
		tag=new int[tags.Length];
		tag=tags;
	}
	
	public void setSkillEffectSpeed(float speed) {
		this.mSkillEffectSpeed = speed;
	}
	
	public float getSkillEffectSpeed() {
		return mSkillEffectSpeed;
	}
	
	public int getDef() {
		return mDef;
	}
	
	/// <summary>
	/// Dead members gain nothing. Type 1 gives a flat 5. Any other type gives the enemy type's
	/// atkEnergy, else the boss data's atkEnergy, else the weapon's addSkillValue, with 25 when
	/// there is no weapon.
	/// </summary>
	public void addEnergyByType(int type) {
		
		if(getIsDead())
			return;
		
		if(type == 1){
			addEnergy( 5 );
		}else{
			if(mEnemyDataStruct != null){
				addEnergy( mEnemyDataStruct.enemyType.atkEnergy );
			}else if(mFumoBossStruct != null){
				addEnergy( mFumoBossStruct.atkEnergy );
			}else{
				addEnergy( mWeapon!=null ? mWeapon.addSkillValue : 25 );
			}					
		}
			
	}
	
	/// <summary>
	/// Example for a Player (nodes 100/200/300, max 300): energy 90 plus 25 gives 115, which
	/// crosses the 100 node, so a roll below 66 requests a skill. A negative amount lowers energy,
	/// but never below 0.
	/// </summary>
	public void addEnergy(int energy) {
		
		int max_energy = getMaxEnergy();
		
		
		
		int[][] energyNodes = getEnergyNodes();
		
		int actor_before_energy = mAtt_energy;
		int actor_after_energy = actor_before_energy + energy;
		actor_after_energy = Math.Min(max_energy, Math.Max(0, actor_after_energy));
		mAtt_energy = actor_after_energy;
		
		if(mSkillState != SkillType.None)
			return;
		
		if(getTeam_id()==0){
			// The full-energy notice goes out for team 0 only when this call actually raised the
			// energy.
			if(isEnergyFull()){
				if(actor_after_energy>actor_before_energy){
					TeldatiaModuleManager.Instance.SendMessage (typeof(AutoTypeText).ToString(), (int)GLOBALS.TBattlePeek_ParterEnagyFull , new object[] { false });
				}				
			}
		}
		
		// Team 0 outside auto mode never triggers skills here.
		if(getTeam_id()==0 && !fp.isAuto){
			return;					
		}
		
		// Scans from the highest node down and handles only the first node this gain crossed, so a
		// jump from 190 to 300 rolls the 300 node alone; the loop breaks whether or not the roll
		// succeeds.
		for(int i=(energyNodes.Length-1);i>=0;i--){
			int energyCondition = energyNodes[i][0];
			
			if(getEnergy()>=energyCondition && actor_before_energy <energyCondition&& actor_after_energy>=energyCondition){
				if(fp.randomTool.getRandomLimit(100)<energyNodes[i][1]){
					takeSkill();
				}
				break;
			}
		}		
		
	}
	
	public float getDmgBloodProportion() {
		float hp = getHarm();
		float temp = (float)hp/MAX_BLOOD_DEFINE; 
		return temp;
	}
	
	/// <summary>
	/// Continuing that example, blood now at 500 gives 1000 - (500 + 300) = 200 harm since the
	/// snapshot, and getDmgBloodProportion returns 0.2.
	/// </summary>
	public int getHarm() {
		return (MAX_BLOOD_DEFINE - (mBlood + preDmgBlood));
	}
	
	public int getLv() {
		return mLevel;
	}
		
	public BuffCenter getBuffCenter() {
		return mBuffCenter;
	}
	
	public void setWeight(int weight)
	{
		this.weight=weight;
	}
	
	public int getWeight()
	{
		return weight;
	}
	
	public void goForward(int dist)
	{
		mPos += dist;
	}	
	
	public int getAttGap() 
	{
		return mAtt_gap;
	}
	
	public int getId() 
	{
		return ID_in_team;
	}
	
	public string getName() 
	{
		return mName;
	}
	
	public void ClearSkillState(){
		mSkillState = SkillType.None;
	}
	
	/// <summary>
	/// With isPeek true the request is only read; with false it is consumed and reset to None.
	/// </summary>
	public SkillType getSkillState(bool isPeek){
		SkillType state = mSkillState;
		if(!isPeek)
			mSkillState = SkillType.None;
		return state;
	}	
	
	public int getEnergy() {
		return mAtt_energy;
	}
	
	public int getPos()  {
		//位置
		return mPos;
	}
	
	public float getNextCueTime() {
		return nextCueTime;
	}
	
	/// <summary>
	/// Adds the deltaTime last set by setDeltaTimeByType or addDeltaTime, so one of those must run
	/// first.
	/// </summary>
	public void setNextCueTime() {
		nextCueTime += deltaTime;
	}
	
	public void addNextCueTime(float deltaTime)
	{
		nextCueTime += deltaTime;
	}
	
	/// <summary>
	/// A walk takes 0.5 and an attack takes getAttTime(); any other type leaves deltaTime unchanged
	/// and returns it.
	/// </summary>
	public float setDeltaTimeByType(int type)
	{
		switch(type)
		{
			case PropertyTypeDefine.WALK_TYPE:
				deltaTime = 0.5f;
				break;
			case PropertyTypeDefine.ATK_TYPE:
				deltaTime = getAttTime();
				break;
		}
		return deltaTime;
	}
	
	public void addDeltaTime(float f)
	{
		deltaTime += f;
	}
	
	public float getDeltaTime()
	{
		return deltaTime;
	}
	
	/// <summary>
	/// The argument is ignored and the position comes from team and weight. Team 0 with weight 0
	/// stands at 2, and with weight 2 at 0; an Opponent with weight 0 stands at 7. Other teams keep
	/// mPos.
	/// </summary>
	public void setPos(int pos) {
		//在前场靠后的站了
		if (getTeam_id()==0)
		{
			mPos = 2 - weight;
		}
		else if(team == Team.Opponent)
		{
			mPos = 7 + weight;
		}
	}
	
	/// <summary>
	/// Example: base 100, addBase 10 and strengthen level 3 give 130; getArmorDef works the same
	/// way.
	/// </summary>
	public int getWeaponAtk() 
	{
		return mWeapon.baseValue + mWeapon.addBase * weapon_strengthen;
	}
	
	public int getArmorDef() {
		return mArmor.baseValue + mArmor.addBase * armor_strengthen;
	}
	
	public int getWeaponStrengthen() {
		
		return weapon_strengthen;
	}
	
	public int getArmorStrengthen() {
		return armor_strengthen;
	}
	
	public int getBJStrengthen() {
		return BJ_strengthen;
	}
	
	public abstract bool isEnergyFull();
	
	public abstract int getMaxEnergy();
	
	public abstract int[][] getEnergyNodes();
	
	public abstract void takeSkill();
	
	public abstract void setBlood(int param);
	
	public abstract void setWeapon(EquipBaseData _weapon);
	
	public abstract void setArmor(EquipBaseData _armor);
	
	public abstract void setBloodJade(EquipBaseData _bloodJade);
	
	public abstract void setWeaponStrengthen(int param);
	
	public abstract void setArmorStrengthen(int param);
	
	public abstract void setBJStrengthen(int param);
	
	public abstract void addSoulCard(SoulCardData _sc);
	
	public abstract void setEnemy(EnemyData _enemy, FuMoBossData _FuMoBossData, int fumoBossLv);
	
	public double getHit() 
	{
		return mHit / 100.0;
	}
	
	public void deadSetting(){
		
			if (mBlood <= 0) {
				mBlood = 0;
				isDead = true;
				mAtt_energy = 0;
			}
		
	}
	
	/// <summary>
	/// Negative values deal damage. The cap is mMaxBlood_param, not MAX_BLOOD_DEFINE, and death is
	/// checked after clamping.
	/// </summary>
	public void addBlood(int blood) {
		
		mBlood += blood;
		
		if (mBlood > mMaxBlood_param) {
			mBlood = mMaxBlood_param;
		}
		
		deadSetting();
		
	}
	
	public EquipBaseData getWeapon() {
		
		return mWeapon;
	}
	
	public EquipBaseData getArmor() {
		
		return mArmor;
	}
	
	public int getAtk() {
		
		return mAtt;
	}
	
	public double getCrit() {
		
		return mCrit / 100.0;
	}
	
	public double getBlock() {
		
		return mBlock / 100.0;
	}
	
	public double getDodge() {
		
		return mDodge / 100.0;
	}
	
	/// <summary>
	/// Attack interval = 1 / (speed × (1 + effect speed)), rounded to 2 decimals half away from
	/// zero and capped at 4. Example: speed 1.5 and effect 0.2 give 1.8, and 1/1.8 ≈ 0.5556 rounds
	/// to 0.56.
	/// </summary>
	public float getAttTime() {
		 double tempOne = Arith.add(1, mSkillEffectSpeed);
		double tempTwo = Arith.mul(mAtt_speed, tempOne);
		
		float finalResult = (float)Arith.round(Arith.div(1, tempTwo), 2);
		
		if(finalResult >= 4)
		{
			finalResult = 4;
		}
			
		return finalResult;
	}
	
	public void setOverCrit(double _oc) {
		this.mOverCrit = _oc;
	}
	
	public double getOverCrit() {
		return this.mOverCrit;
	}
	
	public void setOverHit(double _oh) {
		this.mOverHit = _oh;
	}
	
	public double getOverHit() {
		return this.mOverHit;
	}
	
	public EquipBaseData getBloodJade() {
		return mBJ;
	}
	
	public float getPredictNextCueTime() {
		return nextCueTime + getAttTime();
	}
	
	public float getNowAtkSpeed() {
		return (1 / getAttTime());
	}
	
	public java.Vector<SoulCardData> getSoulCardVector() {
		return mSoulCardVector;
	}
	
	/// <summary>
	/// Later calls change only the current cap; the base stays at the first value.
	/// </summary>
	public void setMaxBlood( int maxb ){
		mMaxBlood_param = maxb;
		if(!isHadSet){
			MAX_BLOOD_DEFINE = mMaxBlood_param;
			isHadSet = true;
		}
	}
	
	public void resetMaxBlood(){
		mMaxBlood_param = MAX_BLOOD_DEFINE;
	}
	
	public int getMaxBlood(){
		return mMaxBlood_param;
	}
	
	public void setTeam(Team team)
	{
		this.team = team;
	}
	
	public void setIdinTeam(int id)
	{
		ID_in_team = id;
	}
	
	public void setIsDead(bool isDead) 
	{
		this.isDead = isDead;
	}
	
	public bool getIsDead()
	{
		return isDead;
	}
	
	public int getBlood() 
	{
		return mBlood;
	}

	
	public void setLV(int param)
	{
		mLevel = param;
	}
	
	public void setAtt(int param)
	{
		mAtt = param;
	}
	
	public void setDef(int param)
	{
		mDef = param;
	}
	
	public void setCrit(int param)
	{
		mCrit = param;
	}
	
	public void setHit(int param)
	{
		mHit = param;
	}
	
	public void setDodge(int param)
	{
		mDodge = param;
	}
	
	public void setBlock(int param)
	{
		mBlock = param;
	}
	
	public void setName(string name)
	{
		mName = name;
	}

	public void setAtt_gap(int param) 
	{
		mAtt_gap = param;
	}
	
	public void setAtt_speed(float param) 
	{
		mAtt_speed = param;
	}
	
	public void setEnergy(int param)
	{
		mAtt_energy = param;
	}


	public void setActiveComboSkill(ComboSkillData cs) {
		mActiveSkill = cs;
	}

	public void setPassiveComboSkill(ComboSkillData cs) {
		mPassiveSkill = cs;
	}

	public ComboSkillData getActiveComboSkill() {
		return mActiveSkill;
	}

	public ComboSkillData getPassiveComboSkill() {
		return mPassiveSkill;
	}
	
	public void setFormationSkill(FormationSkillData sk)
	{
		mFormationSkill = sk;
	}
	
	public FormationSkillData getFormationSkill()
	{
		return mFormationSkill;
	}

	
	public void setSkill(SkillData _sk) 
	{
		mSkill = _sk;
	}
	
	public void setSuperSkill(SkillData _sk) 
	{
		mSuperSkill = _sk;
	}
	
	public SkillData getSkill() 
	{
		return mSkill;
	}
	
	public SkillData getSuperSkill()
	{
		return mSuperSkill;
	}
	
	/// <summary>
	/// Also loads the partner's data and takes the damage and crit modifiers from its blkRdc and
	/// critDmg, as setEnemy does for enemies.
	/// </summary>
	public void setPartnerId(int param) 
	{
		mPartner_id = param;
		
		IDataForLogic dataModule=TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
		PartnerData pd = dataModule.GetPartnerData(mPartner_id);
		
		setmdmg(pd.blkRdc);
		setmcrit(pd.critDmg);
	}
	
	public int getPartnerId()
	{
		return mPartner_id;
	}
	
	/// <summary>
	/// Prepares the member for a new run: timing, the death and lock flags, the target and the
	/// buffs are cleared, and the position is recomputed from weight. Blood and energy are left as
	/// they are.
	/// </summary>
	public void reset() {
		nextCueTime = 0;
		deltaTime = 0;
		isDead = false;
		isDestroyed = false;
		isLock = false;
		setTarget(null);
		setPos(getWeight());
		mBuffCenter.reset();
	}
	
	//根据魂卡情况设置连携技
	public void setComboSkill() {
		// Uses the first three soul cards and treats missing ones as null. A result with
		// activePassive 0 becomes the active combo skill and any other result the passive one;
		// with no result, both keep their old values.
		java.Vector<SoulCardData> mSoulCardVector = this.getSoulCardVector();
		SoulCardData sc1 = (mSoulCardVector.size() > 0) ? mSoulCardVector.get(0) : null;
		SoulCardData sc2 = (mSoulCardVector.size() > 1) ? mSoulCardVector.get(1) : null;
		SoulCardData sc3 = (mSoulCardVector.size() > 2) ? mSoulCardVector.get(2) : null;
		ComboSkillData cs = findComboSkillData(sc1, sc2, sc3);
		if (cs != null) {
			if (cs.activePassive == 0) {
				this.setActiveComboSkill(cs);
				
			} else {
				this.setPassiveComboSkill(cs);
			}
		}
	}
	
	/// <summary>
	/// Cards match on equal soulCardID, or when the first card's native card has the second card's
	/// id; the native link of sc2 is not checked. A null on either side never matches.
	/// </summary>
	private static bool equals(SoulCardData sc1, SoulCardData sc2){
		
		if (sc1 == null || sc2 == null) {
			return false;
		}
		
		if (sc1.nativeCardID != null && sc1.nativeCardID.soulCardID == sc2.soulCardID) {
			return true;
		}
		if (sc1.soulCardID == sc2.soulCardID) {
			return true;
		}
		return false;
		
	}
	
	public static int getSoulCardCount(ComboSkillData cs) {
		int count = 0;
		count += (cs.soulCardID1 == null ? 0 : 1);
		count += (cs.soulCardID2 == null ? 0 : 1);
		count += (cs.soulCardID3 == null ? 0 : 1);
		return count;
	}
	
	/// <summary>
	/// True when every non-null card in b is matched by a distinct card in a. Example: a = {X, Y}
	/// and b = {X, X}: X in a removes one X, Y matches nothing and one X remains, so the result is
	/// false. An all-null b gives true.
	/// </summary>
	public static bool include(SoulCardData[] a, SoulCardData[] b) {
		java.Vector<SoulCardData> _newA = new java.Vector<SoulCardData>();
		
		for (int i=0;i<b.Length; i++) {
			if (b[i] != null) {
				_newA.add(b[i]);
			}
			
		}

		for (int i = 0; i < a.Length; i++) {
			if (a[i] == null) {
				continue;
			}
			for (int j=0;j<_newA.size();j++ ) {
				if (equals(a[i], _newA.get(j))) {
					_newA.removeElementAt(j);
					break;
				}
			}
		}

		return _newA.size() == 0;
	}
	
	//查找连携技
	public ComboSkillData findComboSkillData(SoulCardData sc1, SoulCardData sc2, SoulCardData sc3) {
		// Collects every combo whose required cards the given ones cover, then keeps the one that
		// needs the most cards, with ties going to the higher comboSkillID. For example, two
		// 2-card combos 12 and 15 yield 15. Returns null when none qualify.
		java.Vector<ComboSkillData> vec = new java.Vector<ComboSkillData>();
		SoulCardData[] a = new SoulCardData[]{sc1, sc2, sc3};

		foreach(ComboSkillData b in Settings.getInstance().getSourceData<ComboSkillData>()){
			SoulCardData[] c = new SoulCardData[]{b.soulCardID1, b.soulCardID2, b.soulCardID3};
			if(include(a, c)){
				vec.add(b);
			}
		}

		ComboSkillData maxCs = null;
		foreach(ComboSkillData cs in vec){
			if (maxCs == null) {
				maxCs = cs;
			} else {
				int maxCsCount = getSoulCardCount(maxCs);
				int csCount = getSoulCardCount(cs);
				if (csCount > maxCsCount) {
					maxCs = cs;
				}else if (maxCsCount == csCount) {
					if (cs.comboSkillID > maxCs.comboSkillID) {
						maxCs = cs;
					}
				}
			}			
		}
		return maxCs;
	}
	
	public SoulCardData findSoulCard(int id){
		
		foreach(SoulCardData scd in getSoulCardVector()){
			// Matches the native card's id when one is set, else the card's own id; the first
			// match wins.
			int scdID = scd.nativeCardID==null ? scd.soulCardID : scd.nativeCardID.soulCardID;
			if(id == scdID){
				return scd;
			}
		}
		
		return null;
	}
	
}
