using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests {

	static LevelManager Level {
		get { return Host.Find ("LevelManager").GetComponent<LevelManager> (); }
	}

	static CharacterBehavior Hero {
		get { return Host.Find ("View/Player").GetComponent<CharacterBehavior> (); }
	}

	static AudioManager Audio {
		get { return Host.Find ("AudioSource").GetComponent<AudioManager> (); }
	}

	// Through the door of floor 0; the first wave, of one kind (0 melee, 1 rushers), has come.
	static void Wave (int kind = 0) {
		Level.Enemy_Generator_Control.small_EnemyTypeRange [0].TypeRange = new int[] { kind };
		Play.More ("click Background/Door", "wait 6");
	}

	// A hero of the saved stats, with the default weapon's one attack on top.
	static void Saved (float atk, float hp, float cc, float cd) {
		CharAttr hero = new CharAttr ();
		hero.init (0, "Hero", new float[] { atk, hp, cc, cd }, new int[4], 3, new Vector2 (100, 20));
		Base64.saveChar (hero);
	}

	static CharacterBehavior[] Enemies () {
		return Host.Find ("View/EnemyGroup").GetComponentsInChildren<CharacterBehavior> ().Where (e => e.CurrentHP > 0).ToArray ();
	}

	static float dealt;

	// A tap on the body of the first enemy standing by, until one is hurt (or none is left); dealt
	// is its loss.
	static CharacterBehavior Hit () {
		for (int i = 0; i < 20 && Enemies ().Length > 0; i++) {
			CharacterBehavior e = Enemies ().FirstOrDefault (c => !c.GetComponent<Enemy_AI_Control> ().IsAtking);
			if (e == null) {
				Play.More ("wait 0.5");
				continue;
			}
			float hp = e.CurrentHP;
			Play.More ("tap " + e.transform.position.x + " " + (e.transform.position.y + e.Height.y / 2), "wait 0.3");
			dealt = hp - e.CurrentHP;
			if (dealt > 0) {
				return e;
			}
			Play.More ("wait 1");
		}
		Assert.Empty (Enemies ());
		return null;
	}

	// The dash carries the hero into the tapped enemy: the hit takes the hero's attack off its hp
	// (11, give or take a tenth), shows the digits and its bar and counts a combo.
	[Fact]
	public void ATapDashesTheHeroIntoTheEnemyAndHitsIt () {
		TowerTests.Tower ();
		Wave ();
		CharacterBehavior e = Hit ();
		Assert.True (dealt >= 9);
		Assert.NotEqual ("", Host.Find ("UI/Combo/Num").GetComponent<TextMesh> ().text);
		Assert.Contains (e.NumDosplayScritp.NumGroupPool, g => g.activeSelf);
		Assert.True (e.HpDisplayScritp.Temp_Obj.GetComponentInChildren<SpriteRenderer> ().transform.localScale.x < 1);
	}

	// The enemies walk up and strike through their range, or charge and blow up on the hero (which
	// counts as a kill); either way the hero is hurt and cries out.
	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	public void EnemiesStrikeOrRushTheHero (int kind) {
		TowerTests.Tower ();
		Wave (kind);
		for (int i = 0; i < 40 && Hero.CurrentHP == 50; i++) {
			Play.More ("wait 0.5");
		}
		Assert.True (Hero.CurrentHP < 50);
		Assert.True (Host.Find ("UI/HP/Bar").GetComponent<Slider> ().value < 1);
		Assert.Contains (Audio.AllClip [102], Audio.SE.played);
		Assert.Equal (kind == 1, Audio.SE.played.Contains (Audio.AllClip [31]));
	}

	// A strong hero kills with a tap: the coins, the light ball and the weapon fly to the hero, and
	// the kill clears this floor of one; the boss of floor 10 leaves a scroll.
	[Fact]
	public void AKillDropsWhatFliesToTheHeroAndCountsForTheFloor () {
		TowerTests.Tower (() => Saved (5000, 50, 0, 100));
		Level.Enemy_Generator_Control.small_EnemyNumRange [0] = new Vector3 (1, 1, 1);
		Level.Enemy_Generator_Control.small_EnemyType [0].GetComponent<CharacterBehavior> ().ItemDropProb = 100;
		Wave ();
		while (Enemies ().Length > 0) {
			Hit ();
		}
		Assert.True (Level.IsClear);
		Assert.Single (Base64.GetWeapon ());
		Level.Enemy_Generator_Control.Stage = 9;
		Play.More ("wait 4");
		Assert.Equal (Level.Coin_Display.targetValue.ToString (), TownTests.Text ("UI/Money_Text"));
		Assert.True (Level.Coin_Display.targetValue > 0);
		Assert.Equal ("1 / 100", TownTests.Text ("UI/Energy/Text"));
		Assert.Empty (Host.Find ("View/DropDisplay").GetComponentsInChildren<Item> ());
		Play.More ("wait 3");
		Assert.Equal (10, Level.LevelNum);
		int scrolls = Base64.loadDecrypted ("SCROLL", 6, 27);
		while (Enemies ().Length > 0) {
			Hit ();
		}
		Play.More ("wait 6");
		Assert.Equal (scrolls + 1, Base64.loadDecrypted ("SCROLL", 6, 27));
	}

	// The button does nothing until the light ball of a hit fills the bar; then, with the default
	// weapon, it fires the built-in strike around the hero: three times the attack to each enemy in
	// reach.
	[Fact]
	public void AFullEnergyBarLightsTheSkillButtonWhichStrikes () {
		TowerTests.Tower ();
		Wave ();
		Hero.Energy.y = 99;
		Play.More ("click UI/SkillBtn");
		Assert.Equal (99, Hero.Energy.y);
		Hit ();
		Play.More ("wait 4");
		Image button = Host.Find ("UI/SkillBtn").GetComponent<Image> ();
		Assert.True (button.raycastTarget);
		Assert.Equal ("True", Host.Find ("UI/SkillBtn/Glow").GetComponent<Animator> ().parameters ["on"].ToString ());
		// A hit first, so that the hero stands by an enemy with more hp than the strike takes.
		CharacterBehavior near = null;
		for (int i = 0; i < 10 && (near == null || near.CurrentHP < 40); i++) {
			near = Hit ();
			if (near == null) {
				Play.More ("wait 1");
			}
		}
		Assert.NotNull (near);
		float hp = near.CurrentHP;
		Play.More ("click UI/SkillBtn");
		// The bar empties; a light ball of the last hits may still land on it.
		Assert.True (Hero.Energy.y < 10);
		Assert.False (button.raycastTarget);
		Assert.Contains (Audio.AllClip [73], Audio.SE.played);
		Assert.Equal (33, Hero.Char_SightAndSound.SkillEffect.GetComponent<DamageObject> ().DamageValue);
		// The strike takes its damage less the enemy's defence, times 0.9 to 1.1.
		Assert.True (hp - near.CurrentHP >= (int)((33 - near.DEF.y) * 0.9f));
	}

	// The item bar holds the shop's items: a potion heals by points, a tonic by a share of the
	// most hp; each used slot empties and is saved; a revive item waits for the fall.
	[Fact]
	public void ItemsOfTheBarHealAndEmptyTheirSlot () {
		TowerTests.Tower (() => Base64.saveAllItems (new int[] { 0, 3, 7, -1, -1, -1, -1, -1, -1, -1 }));
		Hero.DeductionHP (45);
		Play.More ("click UI/ItemField/Item_1");
		Assert.Equal (15, Hero.CurrentHP);
		Play.More ("click UI/ItemField/Item_0", "click UI/ItemField/Item_2");
		Assert.Equal (50, Hero.CurrentHP);
		Assert.Equal (new int[] { -1, -1, 7, -1, -1, -1, -1, -1, -1, -1 }, Base64.loadAllItems ());
		Assert.Same (Host.Find ("UI/ItemField").GetComponent<ItemFieldControl> ().nullImage, Host.Find ("UI/ItemField/Item_0/Item").GetComponent<Image> ().sprite);
	}

	// The side of higher authority acts: the hero (1) hurts an idle enemy (0) but not one in its
	// attack, a rushing enemy (2) hurts the hero and ends the combo, and a fallen hero (0) hits
	// nothing.
	[Fact]
	public void AttackAuthorityDecidesWhoIsHurt () {
		TowerTests.Tower ();
		Wave ();
		CharacterBehavior e = Enemies () [0];
		GameObject body = e.GetComponent<Enemy_AI_Control> ().BodyCollision.gameObject;
		CollisionEvent hero = Hero.GetComponent<CollisionEvent> (), enemy = e.GetComponent<CollisionEvent> ();
		float hp = e.CurrentHP, heroHp = Hero.CurrentHP;
		e.GetComponent<Enemy_AI_Control> ().IsAtking = true;
		hero.CollisionEventHandle (body, Hero.gameObject);
		Assert.Equal (hp, e.CurrentHP);
		Assert.Contains (Audio.AllClip [50], Audio.SE.played);
		e.GetComponent<Enemy_AI_Control> ().IsAtking = false;
		hero.CollisionEventHandle (body, Hero.gameObject);
		Assert.True (e.CurrentHP < hp);
		Assert.True (Hero.ComboControl.MaxCombo > 0);
		enemy.CollisionEventHandle (Hero.gameObject, e.gameObject);
		Assert.Equal (heroHp, Hero.CurrentHP);
		e.Atk_Authority = 2;
		enemy.CollisionEventHandle (Hero.gameObject, e.gameObject);
		Assert.InRange (heroHp - Hero.CurrentHP, 1, 3);
		Assert.True (Hero.ComboControl.GetComponent<Animator> ().parameters.ContainsKey ("hide"));
		hp = e.CurrentHP;
		Hero.Atk_Authority = 0;
		e.Atk_Authority = 0;
		hero.CollisionEventHandle (body, Hero.gameObject);
		Assert.Equal (hp, e.CurrentHP);
	}

	// Crit chance 100 of the saved hero: every hit is critical, the crit damage (300 %) times the
	// attack, in orange digits.
	[Fact]
	public void ACriticalHitTakesTheCritDamageShare () {
		TowerTests.Tower (() => Saved (10, 50, 100, 300));
		Wave ();
		CharacterBehavior e = Enemies () [0];
		float hp = e.CurrentHP;
		Hero.GetComponent<CollisionEvent> ().CollisionEventHandle (e.GetComponent<Enemy_AI_Control> ().BodyCollision.gameObject, Hero.gameObject);
		Assert.InRange (hp - e.CurrentHP, 29, 36);
		Assert.StartsWith ("Num_Orange", e.NumDosplayScritp.GetComponentsInChildren<SpriteRenderer> ().First (s => s.gameObject.activeInHierarchy).sprite.name);
	}

	// The first lethal blow leaves 1 hp and a second of invincibility; the next one fells the hero.
	// A heal gives the last stand back.
	[Fact]
	public void TheLastStandHoldsOnceUntilAHeal () {
		TowerTests.Tower ();
		Hero.setHurt (1000, false, false);
		Assert.Equal (1, Hero.CurrentHP);
		Play.More ("wait 0.5");
		Hero.setHurt (1000, false, false);
		Play.More ("wait 0.6");
		Assert.Equal (1, Hero.CurrentHP);
		Hero.setHurt (10);
		Hero.setHurt (1000, false, false);
		Assert.Equal (1, Hero.CurrentHP);
		Play.More ("wait 1.1");
		Hero.setHurt (1000, false, false);
		Assert.Equal (0, Hero.CurrentHP);
	}

	// An enemy hurt to full stamina during its attack strikes again as soon as the attack and its
	// rest are over, not on top of them.
	[Fact]
	public void FullStaminaBringsTheNextAttackOnceTheRunningOneEnds () {
		TowerTests.Tower ();
		Wave ();
		Enemy_AI_Control ai = Enemies () [0].GetComponent<Enemy_AI_Control> ();
		for (int i = 0; i < 600 && !ai.IsAtking; i++) {
			Play.More ("wait 0.02");
		}
		for (int i = 0; i < ai.MaxStamina; i++) {
			ai.CharBehavior.DeductionHP (0);
		}
		Play.More ("wait 0.05");
		Assert.Equal (ai.AttackTimeIntervals, ai.AttackTimer);
		for (int i = 0; i < 600 && (ai.IsAtking || ai.NeedIdle); i++) {
			Play.More ("wait 0.02");
		}
		for (int i = 0; i < 600 && !ai.IsAtking; i++) {
			Assert.Equal (ai.AttackTimeIntervals, ai.AttackTimer);
			Play.More ("wait 0.02");
		}
		Assert.True (ai.IsAtking);
	}

	// Energy stops at the bar's top; the ready sound only on the filling step.
	[Fact]
	public void EnergyStopsAtTheTop () {
		TowerTests.Tower ();
		Hero.Energy.y = 98;
		for (int i = 0; i < 4; i++) {
			Hero.AddEnergy ();
		}
		Assert.Equal (100, Hero.Energy.y);
		Assert.Single (Audio.SE.played.Where (c => c == Audio.AllClip [74]));
	}

	// The weapon's skill number picks its kind and level: 12 is attack up level 2, 150 % for 9 s.
	[Fact]
	public void TheWeaponsSkillPicksItsKindAndLevel () {
		TowerTests.Tower (() => Base64.SaveCurWep (new WeaponInStash (3, "Axe", 1, 4, 12)));
		Hero.Energy.y = 100;
		Play.More ("click UI/SkillBtn", "wait 0.1");
		Assert.Equal (14 * 1.5f, Hero.ATK.y);
		Play.More ("wait 9");
		Assert.Equal (14, Hero.ATK.y);
	}

	// A revive item brings the fallen hero back, flickering until the item heals half the hp, and
	// is spent; each of four does so; the fall after the last ends the run.
	[Fact]
	public void OnlyAReviveItemBringsTheHeroBack () {
		TowerTests.Tower (() => Base64.saveAllItems (new int[] { -1, 7, 7, 7, 7, -1, -1, -1, -1, -1 }));
		CharacterChangeColor color = Hero.GetComponent<CharacterChangeColor> ();
		for (int slot = 1; slot <= 4; slot++) {
			Hero.DeductionHP ((int)Hero.CurrentHP);
			Play.More ("wait 3.5");
			Assert.Equal (3, color.Color_Mode);
			Play.More ("wait 3");
			Assert.Equal (25, Hero.CurrentHP);
			Assert.Equal (-1, Base64.loadAllItems () [slot]);
		}
		Assert.True (Level.CanNext);
		Hero.DeductionHP (25);
		Play.More ("wait 5");
		Assert.Equal (0, Hero.CurrentHP);
		Assert.False (Level.CanNext);
	}
}
