/*
 * Tests the fight engine directly, without scenes. Fighters are built with setters, and fights
 * either run through Battle() or are stepped by hand with update. A Recorder registered on
 * MsgCenter collects the messages the fight sends out. The replay test runs a seeded fight twice
 * and checks that both runs agree. It then stores the messages in their presentation form,
 * serializes them and sends the reply and one replay chunk through the module manager. It waits
 * for a ReplayStageModule to come and go. Every test starts from Engine.Fresh().
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using StandIn = UnityEngine.StandIn;

namespace Game.Tests
{
	public class BattleTests
	{
		/// <summary>Collects the fight's messages as MsgCenter hands them out.</summary>
		class Recorder : IShowMsg
		{
			/// <summary>
			/// Messages are kept in the order MsgCenter hands them out, so tests can take the first
			/// ones or filter them by type.
			/// </summary>
			public readonly List<Message> all = new List<Message>();
			public void showMsg(Message msg) { all.Add(msg); }
		}

		/// <summary>
		/// The one skill serves as both skill and super skill. The weight is also used as the
		/// position, hit is 100, there are no tags or weapon, and blood starts at its maximum.
		/// </summary>
		static Player Fighter(Team team, int weight, int lv = 10, int att = 300, int def = 100, int hp = 5000, float speed = 1f)
		{
			var skill = new SkillData { skillID = 1, name = "strike", effectProperty = 21, targetType = 3, hitType = 1, effectValue = 100, shortDesc = "-1" };
			var m = new Player();
			m.setTeam(team);
			m.setWeight(weight);
			m.setPos(weight);
			m.setLV(lv);
			m.setAtt(att);
			m.setDef(def);
			m.setHit(100);
			m.setTag(new int[0]);
			m.setWeapon(null);
			m.setAtt_speed(speed);
			m.setSkill(skill);
			m.setSuperSkill(skill);
			m.setBlood(hp);
			m.setMaxBlood(hp);
			return m;
		}

		/// <summary>
		/// The delegate is removed in finally, so a fight that throws leaves no recorder registered
		/// on MsgCenter.
		/// </summary>
		static Recorder Record(Action fight)
		{
			var r = new Recorder();
			MsgCenter.addDelegate(r);
			try { fight(); }
			finally { MsgCenter.removeDelegate(r); }
			return r;
		}

		/// <summary>A fighter of a replay reply: partner 1 of the tables with sword, robe and its skill.</summary>
		static Partner Hero(short lv)
		{
			// The second equip slot is robe 300001 and the third is left null; all three soul card
			// slots are null.
			var p = new Partner { partner_id = 1, lv = lv, partnerSkill = new[] { new PartnerSkill { skill_id = 100001 } } };
			p.otherPlayerEquips = new[] { new Equip { id = 200001 }, new Equip { id = 300001 }, null };
			p.otherPlayerSoulCards = new SoulCard[3];
			return p;
		}

		/// <summary>A fight member as a replay stores it.</summary>
		static MemberDataForPresentation Stored(MemberData m)
		{
			// A null member becomes an empty presentation. Position, weight and team id are
			// narrowed to bytes, so they must fit a byte.
			return m == null ? new MemberDataForPresentation() : new MemberDataForPresentation { iPos = (byte)m.getPos(), iWeight = (byte)m.getWeight(), iTeamID = (byte)m.getTeam_id(), iBlood = m.getBlood() };
		}

		static MessageForPresentation Stored(Message m)
		{
			// Time is stored in hundredths, for example 1.13 s becomes 113. The skill is stored by
			// its id, and 0 when the message has none.
			return new MessageForPresentation
			{
				type = (short)m.type, time = (short)Math.Round(m.time * 100), playing = Stored(m.playing), target = Stored(m.target),
				beforeV = m.beforeV.Select(Stored).ToArray(), afterV = m.afterV.Select(Stored).ToArray(), damage = m.damage,
				isHit = m.isHit, isBlock = m.isBlock, isCrit = m.isCrit, isDie = m.isDie, skillData = m.skillData == null ? 0 : m.skillData.skillID
			};
		}

		[Fact]
		public void AReplayPlaysOnTheFramesToTheWinnerOfItsFight()
		{
			Engine.Fresh();
			// A camera tagged MainCamera is created before the modules are added.
			new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
			DataModule dc = Engine.StartDataModule();
			// The modules LogicModule and GameManager add beside it.
			TeldatiaModuleManager.Instance.AddModule<CameraEffectModule>().dataCenter = dc;
			// FuYingResponseModule is added by reflection, with its type found by name in
			// DataModule's assembly. Each of the four modules gets the same data center and safe
			// module.
			ISafeModule safe = SafeManager.CreateInstnace();
			foreach (LogicBaseModule m in new LogicBaseModule[] { (LogicBaseModule)typeof(TeldatiaModuleManager).GetMethod("AddModule").MakeGenericMethod(typeof(DataModule).Assembly.GetType("FuYingResponseModule")).Invoke(TeldatiaModuleManager.Instance, null),
				TeldatiaModuleManager.Instance.AddModule<PlayerPrefsModule>(), TeldatiaModuleManager.Instance.AddModule<AudioModule>(), TeldatiaModuleManager.Instance.AddModule<DialogModule>() })
			{
				m.dataCenter = dc;
				m.safeModule = safe;
			}

			// The reply's teams, and the fight the server ran on them (same seed, same fight).
			var packet = new FuYingReplayResPacket { leftTeamPartnersData = new[] { Hero(12), new Partner(), new Partner() }, rightTeamPartnersData = new[] { Hero(10), new Partner(), new Partner() } };
			Func<Message[]> fight = () =>
			{
				// Null entries from the getPlayers results are dropped before the fight is built.
				// Seed 42 fixes the fight.
				var fp = new FightingProcess(42, DataUnit.getInstance().getPlayers(packet.leftTeamPartnersData, Team.Player).Where(m => m != null).ToArray(),
					DataUnit.getInstance().getPlayers(packet.rightTeamPartnersData, Team.Opponent).Where(m => m != null).ToArray());
				Message[] all = Record(() => fp.Battle()).all.ToArray();
				Assert.Equal(Team.Player, fp.getWinTeam());
				return all;
			};
			Message[] messages = fight();
			// Two runs on the same seed must give the same type, time and total damage for each
			// message, in the same order. The stored replay depends on this.
			Assert.Equal(messages.Select(m => (m.type, m.time, m.damage.Sum())), fight().Select(m => (m.type, m.time, m.damage.Sum())));
			// At least one skill message must be present, so the replay also plays a skill.
			Assert.Contains(messages, m => m.type == FightingProcess.MAIN_FLOW_SKILL);

			// The reply, then the stored messages in one FightingReplay chunk, as the server sends them.
			var stream = new MemoryStream();
			var replay = new FightingReplayForWuYingAndFuYing { messageForPresentations = messages.Select(Stored).ToArray() };
			// The presentation messages are written into the stream; its bytes become the chunk's
			// messages.
			PacketUtility.ReadDataToStream(new BinaryWriter(stream), typeof(object), replay.GetType(), replay);
			var ask = new FuYingReplayPacket { fuYingBattleSerialID = 5, mode = FuYingReplayPacket.MODE_WUYING, seeReplay = 1 };
			// The reply with both teams is sent first. Then comes a single chunk, progress 1 of
			// maxContent 1, so the replay is complete.
			TeldatiaModuleManager.Instance.SendMessage("FuYingResponseModule", "BattleTests", TeldatiaModuleManager.Equel, ask, packet);
			TeldatiaModuleManager.Instance.SendMessage("FuYingResponseModule", "BattleTests", TeldatiaModuleManager.Equel, ask,
				new FightingReplay { progress = 1, maxContent = 1, messages = stream.ToArray() });
			ReplayStageModule stage = null;
			Engine.Until(() => (stage = TeldatiaModuleManager.Instance.FindModule<StageModule>() as ReplayStageModule) != null, 60);
			// It plays on the frames; when it is over the stage leaves and the winner is the fight's.
			Engine.Until(() => TeldatiaModuleManager.Instance.FindModule<StageModule>() == null, 2000);
			// The stage found earlier is kept, because FindModule returns null once it has left.
			Assert.Equal(Team.Player, stage.winTeam);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void NormalAttackDamageFollowsTheFormulaWithCritAndBlock()
		{
			Engine.Fresh();
			Player a = Fighter(Team.Player, 0, lv: 10, att: 300, def: 0);
			a.setCrit(150);   // 1.5: always crits, 0.5 over the cap adds to the crit damage
			a.setmcrit(50);
			Player b = Fighter(Team.Opponent, 0, lv: 20, att: 0, def: 200, hp: 100000);
			b.setBlock(150);  // total block 3 - 3(1 - 0.5) = 1.5: always blocks
			b.setmdmg(20);
			var fp = new FightingProcess(7, new MemberData[] { a }, new MemberData[] { b });
			fp.initTargeting();
			Recorder r = Record(() => { while (fp.getTime() < 1.5f) fp.update(0.05f); });

			Message hit = r.all.First(m => m.type == FightingProcess.MAIN_FLOW_NORMAL_ATK && m.playing.team == Team.Player);
			// Worked through, baseAtk ≈ 70.48, curve(20) ≈ 2961.7, amp ≈ 0.0920, curve(10) ≈
			// 1912.6 and rdc ≈ 0.0947. The crit factor is 2 and the block factor is 1 − 0.3667.
			// The damage comes to about 89.02 and rounds to a hit of −89.
			Func<double, double> curve = lv => lv * Math.Pow(2.71828, 0.00536 * (lv / 3 - 1)) * 100 + 900;
			double baseAtk = 65 * Math.Pow(2.71828, 0.009 * (10 - 1));
			double amp = 300 / (300 + curve(20));        // attacker's attack against the defender's level
			double rdc = 200 / (200 + curve(10));        // defender's defence against the attacker's level
			double damage = baseAtk / (1 - amp) * (1 - rdc) * (1 + 0.5 + 0.5) * (1 - (0.2 + 0.5 / 3));
			Assert.True(hit.isHit[0] && hit.isCrit[0] && hit.isBlock[0]);
			Assert.Equal(-(int)Math.Floor(damage + 0.5), hit.damage[0]);
			// Damage is negative, so the blood after the hit is the blood before it plus the
			// damage.
			Assert.Equal(hit.beforeV[0].getBlood() + hit.damage[0], hit.afterV[0].getBlood());
		}

		[Fact]
		public void TimedBuffsWearOffAndPoisonTicksEachWholeSecond()
		{
			Engine.Fresh();
			Player caster = Fighter(Team.Player, 0);
			Player b = Fighter(Team.Opponent, 0, hp: 1000);
			// The process is not kept. The buff centre is stepped directly below.
			new FightingProcess(1, new MemberData[] { caster }, new MemberData[] { b });
			var maxUp = new SkillData { name = "maxUp", skillID = 14, effectProperty = 14, effectValue = 500, effectTime = 1.5f };
			var haste = new SkillData { name = "haste", skillID = 7, effectProperty = 7, effectValue = 50, effectTime = 2.5f };
			var forever = new SkillData { name = "forever", skillID = 2, effectProperty = 2, effectValue = 10, effectTime = -1 };
			var poison = new SkillData { name = "poison", skillID = 11, effectProperty = 11, effectValue = 30, effectTime = 3 };
			var blood = new Dictionary<int, int>();
			var maxBlood = new Dictionary<int, int>();
			var attTime = new Dictionary<int, float>();
			Recorder r = Record(() =>
			{
				foreach (SkillData s in new[] { maxUp, haste, forever, poison })
					b.getBuffCenter().addBuff(s, caster, false, new Message(9, 0, caster, 1), 0);
				for (int tick = 1; tick <= 600; tick++)
				{
					// Steps are 0.01 s, so tick n is at n/100 s: tick 120 is 1.2 s, 170 is 1.7 s,
					// 220 is 2.2 s and 270 is 2.7 s.
					b.getBuffCenter().update(0.01f);
					blood[tick] = b.getBlood();
					maxBlood[tick] = b.getMaxBlood();
					attTime[tick] = b.getAttTime();
				}
			});

			// Max blood 1500 while effect 14 lasts; poison takes 10 % of it on being added and at 1 s.
			Assert.Equal(1500, maxBlood[120]);
			// 1000 + 500 = 1500, less two poison hits of 150 each (on being added and at 1 s),
			// gives 1200.
			Assert.Equal(1200, blood[120]);
			// Speed 1 gives an attack time of 1 s; haste 50 gives 1 / 1.5, held as 0.67.
			Assert.Equal(0.67f, attTime[120]);
			Assert.Equal(1000, maxBlood[170]);
			// At 2 s it takes 10 % of the restored 1000 (and blood is capped at that max); haste is
			// gone after 2.5 s, poison after 3 s.
			Assert.Equal(1000, blood[220]);
			Assert.Equal(1f, attTime[270]);
			Assert.Equal(1000, blood[600]);
			// Expiry follows the effect times of 1.5, 2.5 and 3 s. The buff with effect time −1
			// never expires and is the only one left.
			Assert.Equal(new[] { 14, 7, 11 }, r.all.Where(m => m.type == FightingProcess.MAIN_FLOW_BUFF_EXPIRE).Select(m => m.skillData.skillID));
			Assert.Equal(new[] { forever }, b.getBuffCenter().getBuffVector().Select(x => x.getSkillData()));
		}

		[Fact]
		public void TurnsGoByCueTimeThenWeightThenTeam()
		{
			Engine.Fresh();
			// The attack time is one over the speed, as the next times show: 1.13 − 1 = 0.13.
			Player p0 = Fighter(Team.Player, 0, speed: 8f);     // 1 / 8 = 0.125, rounded half up to 0.13 s
			Player p1 = Fighter(Team.Player, 1);
			Player o0 = Fighter(Team.Opponent, 0, speed: 0.2f); // 5 s, capped at 4 s
			var fp = new FightingProcess(3, new MemberData[] { p0, p1 }, new MemberData[] { o0 });
			fp.initTargeting();
			Recorder r = Record(() => { while (fp.getTime() < 6f) fp.update(0.05f); });

			// Everyone is due at 0: weight 0 of both teams before weight 1, the player's team first.
			var first = r.all.Take(3).Select(m => (m.type, m.playing.team, m.playing.getWeight()));
			Assert.Equal(new[] { (1, Team.Player, 0), (1, Team.Opponent, 0), (1, Team.Player, 1) }, first);
			// Two 0.5 s walks close the gap; then attacks follow each other by the attack time.
			Func<MemberData, float[]> attacks = who => r.all.Where(m => m.type == FightingProcess.MAIN_FLOW_NORMAL_ATK && m.playing.Equals(who)).Select(m => m.time).Take(3).ToArray();
			// After the walks end at 1 s, p0 attacks every 0.13 s. o0 waits the capped 4 s, so its
			// next attack is at 5.
			Assert.Equal(new[] { 1f, 1.13f, 1.26f }, attacks(p0), new FloatEq());
			Assert.Equal(new[] { 1f, 5f }, attacks(o0), new FloatEq());
		}

		[Fact]
		public void PassiveCombosAtTheStartHaveNoTargetYetAndTheFightGoesOn()
		{
			Engine.Fresh();
			Player p0 = Fighter(Team.Player, 0);
			Player p1 = Fighter(Team.Player, 1);
			// targetType 0 keeps the passed target, 3 takes the member's target: neither is chosen yet
			p0.setPassiveComboSkill(new ComboSkillData { name = "own", skillID = new SkillData { name = "own", skillID = 5, effectProperty = 2, targetType = 0, hitType = 1, effectValue = 10, effectTime = -1 } });
			p1.setPassiveComboSkill(new ComboSkillData { name = "aimed", skillID = new SkillData { name = "aimed", skillID = 6, effectProperty = 2, targetType = 3, hitType = 1, effectValue = 10, effectTime = -1 } });
			var fp = new FightingProcess(5, new MemberData[] { p0, p1 }, new MemberData[] { Fighter(Team.Opponent, 0, hp: 1000) });
			Recorder r = Record(() => fp.Battle());
			Assert.Equal(Team.Player, fp.getWinTeam());
			// Each passive combo is recorded once, even though neither has a target at the start.
			Assert.Equal(2, r.all.Count(m => m.type == FightingProcess.MAIN_FLOW_PASSIVE_BUFF));
		}

		/// <summary>
		/// The tolerance is 1e-4. The hash is constant, so floats that compare equal within the
		/// tolerance always share a hash.
		/// </summary>
		class FloatEq : IEqualityComparer<float>
		{
			public bool Equals(float x, float y) { return Math.Abs(x - y) < 1e-4; }
			public int GetHashCode(float f) { return 0; }
		}
	}
}
