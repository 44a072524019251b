using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RangedTests {

	static LevelManager Level {
		get { return Host.Find ("LevelManager").GetComponent<LevelManager> (); }
	}

	static CharacterBehavior Enemy {
		get { return Host.Find ("View/EnemyGroup").GetComponentInChildren<CharacterBehavior> (); }
	}

	// A hero of 5000 hp goes through the door to a wave of one enemy of the kind, small (floor 1) or
	// medium (floor 6); its remote objects, in the order it uses them.
	static RemoteModeControl[] Wave (int kind, bool medium) {
		TowerTests.Tower (() => {
			CharAttr hero = new CharAttr ();
			hero.init (0, "Hero", new float[] { 1, 5000, 0, 100 }, new int[4], 3, new Vector2 (100, 20));
			Base64.saveChar (hero);
		});
		EndlessEnemyGeneratorControl floors = Level.Enemy_Generator_Control;
		floors.small_EnemyTypeRange [0].TypeRange = floors.medium_EnemyTypeRange [0].TypeRange = new int[] { kind };
		floors.small_EnemyNumRange [0] = floors.medium_EnemyNumRange [0] = new Vector3 (1, 1, 1);
		if (medium) {
			floors.Stage = 5;
		}
		Play.More ("click Background/Door", "wait 6");
		return Enemy.GetComponent<Enemy_AI_Control> ().RemoteLibrary.Select (r => r.GetComponent<RemoteModeControl> ()).ToArray ();
	}

	// Runs the fight until the remote object wakes (true) or has stopped (false).
	static void Until (RemoteModeControl remote, bool awake) {
		for (int i = 0; i < 400 && remote.gameObject.activeSelf != awake; i++) {
			Play.More ("wait 0.05");
		}
		Assert.Equal (awake, remote.gameObject.activeSelf);
	}

	// Runs the fight for the seconds and gathers each pool's entries that were out; each bullet or
	// volley carries the enemy's attack.
	static HashSet<GameObject>[] Watch (RemoteModeControl[] remotes, float seconds) {
		HashSet<GameObject>[] woken = remotes.Select (r => new HashSet<GameObject> ()).ToArray ();
		for (float t = 0; t < seconds; t += 0.05f) {
			Play.More ("wait 0.05");
			for (int i = 0; i < remotes.Length; i++) {
				foreach (GameObject g in remotes [i].SummonGroup.Where (g => g != null && g.activeSelf && woken [i].Add (g))) {
					BulletClass volley = g.GetComponent<BulletClass> ();
					if (g.GetComponent<CharacterBehavior> () == null) {
						Assert.Equal (Enemy.ATK.y, volley != null ? volley.DamageValue : g.GetComponent<DamageObject> ().DamageValue);
					}
				}
			}
		}
		return woken;
	}

	// The shooter's first attack summons a minion of floor 1 somewhere over the floor; after six
	// seconds it falls by itself, and it counts for nothing.
	[Fact]
	public void AShooterFirstSummonsAMinionForSixSeconds () {
		RemoteModeControl summon = Wave (2, false) [0];
		Until (summon, true);
		Play.More ("wait 0.5");
		CharacterBehavior minion = summon.SummonGroup [0].GetComponent<CharacterBehavior> ();
		Assert.True (minion.gameObject.activeSelf && minion.IsSummon && minion.CurrentHP > 0);
		Assert.Equal (100, minion.MaxHP.y);
		Play.More ("wait 6");
		Assert.False (minion.gameObject.activeSelf);
		Assert.Equal (0, Level.KillNum);
	}

	// Then it shoots, an attack each: homing, aimed, drifting and bouncing bullets; the hero is hurt.
	[Fact]
	public void ThenItShootsHomingAimedDriftingAndBouncingBullets () {
		Assert.All (Watch (Wave (2, false), 30), w => Assert.NotEmpty (w));
		Assert.True (Level.PlayerBehavior.CurrentHP < 5000);
	}

	// A medium caster lays a blade at the hero, at its placed 90 degrees or half round from it as it
	// faces; then pillars rise on the five points, a fan of eight flies out 45 degrees apart, and
	// the scatter's eight carry the caster's attack.
	[Fact]
	public void ACasterLaysABladeThenFiresPillarsAFanAndAScatter () {
		RemoteModeControl[] remotes = Wave (1, true);
		// Kept from blasting on the hero before its first frame, so that its turn shows.
		remotes [0].Summon_Obj.GetComponent<DamageObject> ().ExplodePrefab = null;
		Until (remotes [0], true);
		Play.More ("wait 0.4");
		Assert.Equal (Enemy.transform.localScale.x < 0 ? 270 : 90, remotes [0].SummonGroup [0].transform.rotation.eulerAngles.z, 2);
		Play.More ("wait 20");
		Emitter_FixedPos pillars = remotes [1].SummonGroup [0].GetComponent<Emitter_FixedPos> ();
		Assert.Equal (pillars.Fixed_Pos, pillars.Bullet_Obj.Select (p => (Vector2)p.transform.position));
		GameObject[] fan = remotes [2].SummonGroup [0].GetComponent<Emitter_Shotgun> ().Bullet_Obj;
		Assert.Equal (Enumerable.Range (0, 8).Select (i => i * 45f), fan.Select (b => Mathf.Round (b.transform.rotation.eulerAngles.z) % 360).OrderBy (z => z));
		Assert.All (remotes [3].SummonGroup [0].GetComponent<Scatter> ().Bullet_Obj, b => Assert.Equal (Enemy.ATK.y, b.GetComponent<DamageObject> ().DamageValue));
		Assert.True (Level.PlayerBehavior.CurrentHP < 5000);
	}

	// The caster's death takes its emitters' pooled pillars with it.
	[Fact]
	public void ACastersDeathTakesItsPillarsAlong () {
		RemoteModeControl pillars = Wave (1, true) [1];
		Until (pillars, true);
		Play.More ("wait 1.5");
		GameObject[] pool = pillars.SummonGroup.SelectMany (e => e.GetComponent<Emitter_FixedPos> ().Bullet_Obj ?? new GameObject[0]).ToArray ();
		Assert.NotEmpty (pool);
		Enemy.DeductionHP ((int)Enemy.CurrentHP);
		Play.More ("wait 0.5");
		Assert.All (pool, p => Assert.True (p == null));
	}

	// A medium hexer throws a new volley an attack, carrying its attack: arcs, waves, circling orbs,
	// a wandering ball and a blast under the hero; each is spent soon: gone by itself, or its bullets
	// hidden where they blasted on the hero.
	[Fact]
	public void AHexersVolleysCarryItsAttackAndGoByThemselves () {
		HashSet<GameObject>[] woken = Watch (Wave (2, true), 30);
		Assert.All (woken, w => Assert.NotEmpty (w));
		Play.More ("wait 6");
		Assert.All (woken.SelectMany (w => w), v => Assert.True (v == null || v.GetComponentInChildren<DamageObject> () == null));
		Assert.True (Level.PlayerBehavior.CurrentHP < 5000);
	}

	// The sword wave skill throws an edge each second the way the hero faces, with the wave's damage.
	[Fact]
	public void TheSwordWaveThrowsFlyingEdges () {
		TowerTests.Tower (() => Base64.SaveCurWep (new WeaponInStash (3, "Axe", 1, 4, 3)));
		Level.PlayerBehavior.Energy.y = 100;
		Play.More ("click UI/SkillBtn", "wait 1.2");
		GameObject edge = Host.Find ("Edge(Clone)");
		float x = edge.transform.position.x;
		Play.More ("wait 0.2");
		Assert.True (edge.transform.position.x > x);
		Assert.Equal (Host.Find ("Skill3(Clone)/Wave").GetComponent<DamageObject> ().DamageValue, edge.GetComponent<DamageObject> ().DamageValue);
	}

	// The bullet's damage reaches the hero: a shooter of attack 40 takes about 40 off with each
	// homing bullet.
	[Fact]
	public void ABulletsDamageReachesTheHero () {
		Wave (2, false);
		Enemy.ATK = new Vector2 (40, 40);
		Enemy.GetComponent<Enemy_AI_Control> ().Remote_Mode_Index = 1;
		CharacterBehavior hero = Level.PlayerBehavior;
		for (int i = 0; i < 400 && hero.CurrentHP == 5000; i++) {
			Play.More ("wait 0.05");
		}
		Assert.InRange (5000 - hero.CurrentHP, 36, 44);
	}

	// A bouncing bullet turns 125 degrees at each wall, and hides with its blast at its fourth.
	[Fact]
	public void ABouncingBulletStopsAfterItsHits () {
		RemoteModeControl bounce = Wave (2, false) [4];
		Enemy.GetComponent<Enemy_AI_Control> ().Remote_Mode_Index = 4;
		Until (bounce, true);
		Play.More ("wait 0.5");
		GameObject ball = bounce.SummonGroup [0];
		for (int hit = 1; hit <= 4; hit++) {
			Assert.True (ball.activeSelf);
			float z = ball.transform.rotation.eulerAngles.z;
			ball.transform.position = new Vector3 (7.45f, 0, 0);
			Play.More ("wait 0.05");
			Assert.Equal (hit < 4 ? (z + 125) % 360 : 0, ball.transform.rotation.eulerAngles.z, 1);
		}
		Assert.False (ball.activeSelf);
		Assert.NotNull (Host.Find ("Blast(Clone)"));
	}

	// A pool wakes a free entry an interval and stops after its count: two of three bouncing
	// bullets; a pool of none still keeps one entry, its own template, for the aimed bullet.
	[Fact]
	public void APoolStopsAfterItsCountAndKeepsOneEntryAtLeast () {
		RemoteModeControl[] remotes = Wave (2, false);
		remotes [2].NeedNum = 0;
		remotes [4].NeedNum = 3;
		remotes [4].MaxNum = 2;
		Enemy.GetComponent<Enemy_AI_Control> ().Remote_Mode_Index = 2;
		HashSet<GameObject>[] woken = Watch (remotes, 18);
		Assert.Equal (new GameObject[] { remotes [2].Summon_Obj }, remotes [2].SummonGroup);
		Assert.Single (woken [2]);
		Assert.Equal (3, remotes [4].SummonGroup.Length);
		Assert.Equal (2, woken [4].Count);
		Assert.False (remotes [4].gameObject.activeSelf);
	}
}
