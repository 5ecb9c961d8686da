/*
 * Tests the three robot types. Spawn swaps in a single-prefab array, sets genDistance, calls
 * GenEnemy, restores the array and runs one frame. Until polls every 0.02 seconds up to a limit
 * and fails if the condition never holds. The tests then check damage, animations, kills, money
 * and effects by name.
 */
using UnityEngine;
using Xunit;

public class RobotTests
{
	static Player Player { get { return GameTests.Player; } }
	static GameManager Manager { get { return GameTests.Manager; } }

	// A robot of that type spawned by the game manager that far ahead of the player, started.
	static T Spawn<T>(Game game, int type, float ahead) where T : Enemy
	{
		GameObject[] prefabs = Manager.enemyPrefabs;
		Manager.enemyPrefabs = new[] { prefabs[type] };
		Manager.genDistance = ahead;
		Manager.GenEnemy();
		Manager.enemyPrefabs = prefabs;
		// The newest object with an Enemy component is taken as the new robot.
		T robot = (T)Host.objects.FindLast(go => go.GetComponent(typeof(Enemy))).GetComponent(typeof(Enemy));
		game.Do("wait 0.02");
		return robot;
	}

	static void Until(Game game, System.Func<bool> done, float seconds)
	{
		// The condition is checked before each wait, so one that already holds costs no frames. A
		// 5-second limit allows about 250 waits.
		for (float t = 0f; t < seconds && !done(); t += 0.02f)
			game.Do("wait 0.02");
		Assert.True(done());
	}

	[Fact]
	public void MeleeBigWalksUpHitsTurnsAndDies()
	{
		Game game = GameTests.Play();
		Melee_Big melee = Spawn<Melee_Big>(game, 0, 1.5f);
		Assert.Equal("walk", melee.myAnims.playing);
		// The melee hit takes 10 or 15 off 100 and slows the player to 0.3 for a while. Moving the
		// player behind the robot turns it to scale -1. 100 damage kills it: layer 16, the death
		// animation, one kill with 50 money, and shake, explosions and scrap.
		Until(game, () => global::Player.shield < 100f, 5f);
		Assert.Equal(1, melee.curAction);
		Assert.Contains(global::Player.shield, new[] { 90f, 85f });
		Assert.Equal(0.3f, Player.capSpeed);
		Assert.True(Player.capTime > 0f);

		Player.transform.position = melee.transform.position + new Vector3(1f, 0f, 0f);
		Until(game, () => !melee.facingLeft, 2f);
		Assert.Equal(-1f, melee.transform.localScale.x);

		melee.StartCoroutine(melee.HitByGun(100f, Vector3.zero));
		Assert.Equal(16, melee.gameObject.layer);
		Assert.Equal("death", melee.myAnims.playing);
		Assert.Equal((1, 50), (Manager.kills, Manager.moneyEarned));
		Assert.True(Manager.shake > 0f);
		Assert.NotNull(Host.Find("explo0"));
		Until(game, () => !melee, 3f);
		Assert.NotNull(Host.Find("explo1"));
		Assert.NotNull(Host.Find("scrap0"));
	}

	[Fact]
	public void MeleeBigReactsToABullet()
	{
		Game game = GameTests.Play();
		Melee_Big melee = Spawn<Melee_Big>(game, 0, 2f);
		// One frame of Keypad6 fires at the robot. The hit takes HP from 40 to 30 and pushes it
		// right, and 0.1 seconds later it walks again.
		game.Do("key Keypad6 1");
		Until(game, () => melee.HP < melee.HPMax, 1f);
		Assert.Equal(30f, melee.HP);
		Assert.Equal("hit", melee.myAnims.playing);
		Assert.True(melee.myBody.velocity.x > 0f);
		game.Do("wait 0.1");
		Assert.Equal("walk", melee.myAnims.playing);
	}

	[Fact]
	public void FlyGunnerHoversShootsAndFallsWhenKilled()
	{
		Game game = GameTests.Play();
		FlyGunner gunner = Spawn<FlyGunner>(game, 1, 1f);
		// A shot takes 8 off the shield, the gunner hovers within allowHeight give or take 0.3,
		// and no second hit lands within a second. Killed, it falls under gravity, then is removed
		// for one kill and 80 money.
		Until(game, () => global::Player.shield < 100f, 10f);
		Assert.Equal(92f, global::Player.shield);
		float height = gunner.transform.position.y - Player.transform.position.y;
		Assert.InRange(height, gunner.allowHeight.x - 0.3f, gunner.allowHeight.y + 0.3f);
		game.Do("wait 1");
		Assert.Equal(92f, global::Player.shield);

		gunner.StartCoroutine(gunner.HitByGun(100f, Vector3.zero));
		Assert.True(gunner.myBody.useGravity);
		Assert.NotNull(Host.Find("explo3"));
		Until(game, () => !gunner, 1.5f);
		Assert.NotNull(Host.Find("explo0"));
		Assert.Equal((1, 80), (Manager.kills, Manager.moneyEarned));
	}

	[Fact]
	public void FlyBombArmsAndExplodesOnThePlayer()
	{
		Game game = GameTests.Play();
		FlyBomb bomb = Spawn<FlyBomb>(game, 2, 1f);
		// The bomb arms on layer 17, then explodes on the player for 20 damage. It counts no kill.
		Until(game, () => bomb.readyToExplo, 3f);
		Assert.Equal(17, bomb.gameObject.layer);
		Until(game, () => !bomb, 10f);
		Assert.Equal(80f, global::Player.shield);
		Assert.NotNull(Host.Find("explo5"));
		Assert.Equal(0, Manager.kills);
	}

	[Fact]
	public void AKilledFlyBombHurtsTheRobotsNearItByDistance()
	{
		Game game = GameTests.Play();
		Melee_Big near = Spawn<Melee_Big>(game, 0, 1.7f);
		Melee_Big far = Spawn<Melee_Big>(game, 0, 3.5f);
		FlyBomb bomb = Spawn<FlyBomb>(game, 2, 1.6f);
		// Shooting the bomb at 1.6 destroys it within a frame. The robot at 1.7 loses part of its
		// HP and is pushed right, the one at 3.5 is untouched, and the bomb counts as one kill.
		bomb.StartCoroutine(bomb.HitByGun(100f, Vector3.zero));
		game.Do("wait 0.02");
		Assert.False(bomb);
		Assert.InRange(near.HP, 20f, 39.9f);
		Assert.Equal(40f, far.HP);
		Assert.True(near.myBody.velocity.x > 0f);
		Assert.Equal(1, Manager.kills);
	}

	[Fact]
	public void EveryRobotFlashesSparksByDamageAndGoesWhenFar()
	{
		Game game = GameTests.Play();
		Melee_Big melee = Spawn<Melee_Big>(game, 0, 3f);
		// 10 damage with a push of (2,0) gives HP 30, x velocity 2, a white flash turning gray
		// after 0.12 seconds, and damage level 1. 15 more raises the level to 2 and makes sparks.
		// Moving the player 10 left removes the robot without a kill.
		melee.StartCoroutine(melee.HitByGun(10f, new Vector3(2f, 0f, 0f)));
		Assert.Equal(30f, melee.HP);
		Assert.Equal(2f, melee.myBody.velocity.x);
		Assert.Equal(Color.white, melee.renderArray[0].material.color);
		Assert.Equal(1, melee.damageLevel);
		game.Do("wait 0.12");
		Assert.Equal(Color.gray, melee.renderArray[0].material.color);
		melee.StartCoroutine(melee.HitByGun(15f, Vector3.zero));
		Assert.Equal(2, melee.damageLevel);
		Until(game, () => Host.Find("spark0"), 2f);

		Player.transform.position = new Vector3(-10f, 0f, 0f);
		game.Do("wait 0.04");
		Assert.False(melee);
		Assert.Equal(0, Manager.kills);
	}

	[Fact]
	public void TheModifiersScaleHpSpeedAndCoolDowns()
	{
		// An HP modifier of 2 doubles the robot's 40 HP to 80. The speed, cool-down and turbo
		// values are checked under a speed modifier of 0.5.
		Game game = GameTests.Play(() => { GlobalData.enemyHPModifer = 2f; GlobalData.enemySpeedModifer = 0.5f; });
		Melee_Big melee = Spawn<Melee_Big>(game, 0, 2f);
		Assert.Equal((80f, 80f, 0.4f), (melee.HPMax, melee.HP, melee.moveSpeed));
		FlyGunner gunner = Spawn<FlyGunner>(game, 1, 2f);
		Assert.Equal(3f, gunner.coolDownTime[0]);
		Assert.Equal(50f, gunner.turboForce);
	}
}
