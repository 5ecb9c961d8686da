/*
 * Builds the main game scene from code. Small helpers make tagged prefab templates, child points,
 * sized colliders and TextureControler button looks. Robot gives each enemy type its shared
 * defaults, and Robots tunes the three types. BuildMainGame links GuiManager, Player and
 * GameManager to one another, gives the player ten guns over the Weapons table and lays out the
 * HUD screens. It then hands GameManager its levels, prefabs and a ground. Every Tex and Text call
 * takes the next screen slot, so the order of calls decides where each element first sits.
 */
using UnityEngine;

// The game: the HUD with both control sets, the player and its guns, the game manager with the level data,
// the robots as prefabs with their AI tables, placeholder effects and a ground.
public static partial class Scenes
{
	/// <summary>
	/// The unpushed look is whatever texture the element holds at this moment, and the pushed look
	/// is a fresh blank named after it plus ".pushed"; a texture set on the element later is not
	/// seen by the controller.
	/// </summary>
	static TextureControler Spt(GUITexture t)
	{
		TextureControler c = t.gameObject.AddComponent<TextureControler>();
		c.unPushedTexture = new[] { t.texture };
		c.pushedTexture = new[] { Blank(t.name + ".pushed") };
		return c;
	}

	/// <summary>
	/// The tag is what the game scripts compare: Bullet checks for "Player" and "Enemy", and
	/// GameManager counts objects tagged "Enemy".
	/// </summary>
	static GameObject Prefab(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		Host.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// Child at local (x, y, 0) of its parent; used for fire points, gun roots, explosion, scrap
	/// and damage places and the melee trigger.
	/// </summary>
	static Transform Point(string name, GameObject parent, float x, float y)
	{
		Transform t = new GameObject(name).transform;
		Host.MakePrefab(t.gameObject);
		t.parent = parent.transform;
		t.localPosition = new Vector3(x, y, 0f);
		return t;
	}

	/// <summary>
	/// The collider is width by height by 1 deep; T is returned so callers can set its fields in
	/// the same expression.
	/// </summary>
	static T Body<T>(GameObject go, float width, float height, bool trigger) where T : Component
	{
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(width, height, 1f);
		c.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	static GameObject Bullet(string tag)
	{
		GameObject go = Prefab(tag, tag);
		// lifeTime 1.5 replaces Bullet's default of 3, so at a Gun's bulletSpeed of 6 a shot
		// travels about 9 units before Bullet.Update destroys it.
		Body<Bullet>(go, 0.1f, 0.1f, true).lifeTime = 1.5f;
		return go;
	}

	// What every robot has: body, animation, renderer, explosion and scrap places, and no melee or gun unless given.
	static T Robot<T>(string name, float hp, float width, float height) where T : Enemy
	{
		GameObject go = Prefab(name, "Enemy");
		Rigidbody body = go.AddComponent<Rigidbody>();
		// Gravity is off for every robot, and drag 4 slows any velocity its body is given.
		body.useGravity = false;
		body.drag = 4f;
		T e = Body<T>(go, width, height, false);
		e.myTF = go.transform;
		e.myBody = body;
		e.myAnim = go.transform;
		e.myAnims = go.AddComponent<Animation>();
		e.renderArray = new[] { go.AddComponent<Renderer>() };
		e.HPMax = hp;
		e.myScrapPos = Point("scrapPos", go, 0f, 0f);
		e.myExploPos = new[] { Point("exploPos", go, 0f, 0.1f) };
		// Damage places and direction points come in two pairs, each direction point twice as far
		// out along the same line: (0.1, 0.1) with (0.2, 0.2), and (-0.1, 0) with (-0.2, 0).
		e.damagePos = new[] { Point("damagePos0", go, 0.1f, 0.1f), Point("damagePos1", go, -0.1f, 0f) };
		e.damageDir = new[] { Point("damageDir0", go, 0.2f, 0.2f), Point("damageDir1", go, -0.2f, 0f) };
		e.haveDamageSpark = true;
		// Zero-length tables rather than null, so a type that sets none of these still has them;
		// Robots replaces the ones each type uses.
		e.myMeleeAttackTrigger = new Collider[0];
		e.myAnimMeleeAttackName = new string[0];
		e.myAnimAimingName = new string[0];
		e.myGunFirePoint = new Transform[0];
		e.myGunRoot = new Transform[0];
		e.coolDown = new float[0];
		e.coolDownTime = new float[0];
		e.exploType = new[] { new Vector2(0f, 2f) };
		e.aiActionArray = new[] { 0, 1, 2, 3 };
		return e;
	}

	static GameObject[] Robots()
	{
		Melee_Big melee = Robot<Melee_Big>("Melee_Big", 40f, 0.4f, 0.6f);
		melee.moveSpeed = 0.8f;
		melee.myAnimWalkName = "walk";
		melee.myAnimMeleeAttackName = new[] { "punch", "kick" };
		melee.myAnims["punch"].length = 0.6f;
		melee.haveDeathAnim = true;
		melee.deathAnimName = "death";
		melee.bulletReActionAnimName = "hit";
		// The melee trigger sits at local x -0.3, points back to its robot through
		// MeleeTrigger.myEnemy, and starts disabled.
		GameObject trigger = Point("meleeTrigger", melee.gameObject, -0.3f, 0f).gameObject;
		Body<MeleeTrigger>(trigger, 0.4f, 0.4f, true).myEnemy = melee;
		melee.myMeleeAttackTrigger = new[] { trigger.GetComponent<Collider>() };
		melee.myMeleeAttackTrigger[0].enabled = false;
		// Group, delay and damage tables each have two entries, one for each attack name, punch
		// and kick, with 10 and 15 damage.
		melee.meleeTriggerGroup = new[] { new Vector3(0f, -1f, -1f), new Vector3(0f, -1f, -1f) };
		melee.meleeTriggerDelay = new[] { new Vector2(0f, 0.3f), new Vector2(0f, 0.3f) };
		melee.meleeDamage = new[] { 10f, 15f };
		melee.needCapMove = true;
		melee.capPower = new Vector2(0.3f, 1f);
		melee.aiDisArray = new[] { new Vector2(0.45f, 4f), new Vector2(-0.1f, 0.5f), new Vector2(-4f, -0.1f) };
		melee.genHeight = 0.3f;

		FlyGunner gunner = Robot<FlyGunner>("FlyGunner", 30f, 0.4f, 0.3f);
		gunner.myMoney = 80;
		gunner.myAnimAimingName = new[] { "aim" };
		gunner.myAnimAimingLength = new float[1];
		gunner.myGunRoot = new[] { Point("gunRoot", gunner.gameObject, 0f, 0f) };
		gunner.myGunFirePoint = new[] { Point("firePoint", gunner.gameObject, -0.2f, -0.1f) };
		gunner.rangeDamage = new[] { 8f };
		// Two cool-down slots, timed 1.5 and 0.3 seconds, beside one gun place and one damage
		// entry.
		gunner.coolDown = new float[2];
		gunner.coolDownTime = new[] { 1.5f, 0.3f };
		gunner.haveDeathAnim = true;
		gunner.deathAnimName = "fall";
		gunner.aiDisArray = new[] { new Vector2(0f, 4f), new Vector2(0.5f, 1.2f), new Vector2(0f, 0.5f), new Vector2(-4f, 0f) };
		gunner.genHeight = 1.2f;
		gunner.genHeightOffset = 0.5f;

		FlyBomb bomb = Robot<FlyBomb>("FlyBomb", 10f, 0.25f, 0.25f);
		bomb.myMoney = 30;
		bomb.animRenderer = bomb.renderArray[0];
		bomb.rangeDamage = new[] { 20f };
		bomb.range = 0.8f;
		bomb.coolDown = new float[1];
		bomb.coolDownTime = new[] { 0.5f };
		bomb.haveDamageSpark = false;
		bomb.aiDisArray = new[] { new Vector2(-0.5f, 4f), new Vector2(0f, 1.2f), new Vector2(0f, 4f), new Vector2(-4f, 0f) };
		bomb.genHeight = 0.8f;
		bomb.genHeightOffset = 0.4f;
		// GenEnemy picks from this array uniformly by index, so each of the three types spawns
		// about a third of the time.
		return new[] { melee.gameObject, gunner.gameObject, bomb.gameObject };
	}

	static GameObject[] Effects(string name, int count, bool falls)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			list[i] = Prefab(name + i, "Untagged");
			// Only falling effects get a Rigidbody; CallScrap sets a Rigidbody's velocity, so
			// scrap is built with falls set.
			if (falls)
				list[i].AddComponent<Rigidbody>();
		}
		return list;
	}

	static void BuildMainGame()
	{
		Sound();
		GuiManager g = Add<GuiManager>("GuiManager");
		Player p = Body<Player>(Obj("Player"), 0.3f, 0.5f, false);
		p.tag = "Player";
		GameManager m = Add<GameManager>("GameManager");
		// Player, GuiManager and GameManager each hold the other two, so all six links are set
		// here together.
		g.player = p;
		g.manager = m;
		p.gui = g;
		p.manager = m;
		m.player = p;
		m.gui = g;

		StandardWeaponData[] data = Weapons();
		GameObject playerBullet = Bullet("PlayerBullet");
		// Ten guns, one per Weapons entry; each sits at local (0.2, 0.3) on the player, fires from
		// its own transform, shares the one player bullet prefab, and reads its save entries under
		// data.index, which Weapons sets to i.
		p.guns = new Gun[10];
		for (int i = 0; i < 10; i++)
		{
			Gun gun = Add<Gun>("gun" + i, p);
			gun.transform.localPosition = new Vector3(0.2f, 0.3f, 0f);
			gun.firePoint = gun.transform;
			gun.data = data[i];
			gun.hameIcon = data[i].icon;
			gun.selectIcon = Blank("select" + i);
			gun.bulletPrefab = playerBullet;
			p.guns[i] = gun;
		}
		p.playerStat = Add<PlayerStat>("playerStat");
		p.playerStat.shieldText = p.playerStat.gameObject.AddComponent<GUIText>();
		Place(p.playerStat.shieldText, 56f, 18f);
		g.playerStat = p.playerStat;

		// Both control sets start inactive; set 0 holds the left, right and jump buttons and the
		// fire pads, set 1 the retard_ move pad and buttons.
		g.controlButSets = new[] { Group("controlButSet0", false), Group("controlButSet1", false) };
		Transform set0 = g.controlButSets[0].transform;
		g.leftButGUI = Tex("leftButGUI", set0);
		g.leftButSpt = Spt(g.leftButGUI);
		g.leftButLargerGUI = Tex("leftButLargerGUI", set0);
		g.rightButGUI = Tex("rightButGUI", set0);
		g.rightButSpt = Spt(g.rightButGUI);
		g.rightButLargerGUI = Tex("rightButLargerGUI", set0);
		g.jumpButGUI = Tex("jumpButGUI", set0);
		g.jumpButSpt = Spt(g.jumpButGUI);
		g.firePadGUI = Tex("firePadGUI", set0);
		g.firePadBigGUI = Tex("firePadBigGUI", set0, 56f, 60f);
		// The large pad is 56 by 60 pixels and is moved off the slot grid to (0.875, 0.4), yet it
		// still used up a slot.
		g.firePadBigGUI.transform.position = new Vector3(0.875f, 0.4f, 0f);
		g.changeWeaponButGUI = Tex("changeWeaponButGUI", set0);
		// The icon is set before Spt so the controller's unpushed texture is gun 0's icon; the
		// line after Spt swaps its blank pushed texture for gun 0's select icon.
		g.changeWeaponButGUI.texture = p.guns[0].hameIcon;
		g.changeWeaponButSpt = Spt(g.changeWeaponButGUI);
		g.changeWeaponButSpt.pushedTexture[0] = p.guns[0].selectIcon;
		Transform set1 = g.controlButSets[1].transform;
		g.retard_movePadGUI = Tex("retard_movePadGUI", set1, 56f, 60f);
		g.retard_movePadGUI.transform.position = new Vector3(0.875f, 0.1f, 0f);
		g.retard_fireButGUI = Tex("retard_fireButGUI", set1);
		g.retard_fireButSpt = Spt(g.retard_fireButGUI);
		g.retard_jumpButGUI = Tex("retard_jumpButGUI", set1);
		g.retard_jumpButSpt = Spt(g.retard_jumpButGUI);
		g.retard_changeWeaponButGUI = Tex("retard_changeWeaponButGUI", set1);
		g.retard_changeWeaponButSpt = Spt(g.retard_changeWeaponButGUI);

		g.weaponGroup = Group("weaponGroup", false);
		g.weaponSelectGUI = Texs("weaponSelectGUI", 10, g.weaponGroup.transform);
		g.weaponSelectSpt = new TextureControler[10];
		g.weaponSelectButSpt = new stupidFlyingWeaponBut[10];
		g.weaponSelectIndex = new int[10];
		for (int i = 0; i < 10; i++)
		{
			g.weaponSelectGUI[i].texture = p.guns[i].hameIcon;
			g.weaponSelectSpt[i] = Spt(g.weaponSelectGUI[i]);
			stupidFlyingWeaponBut fly = g.weaponSelectGUI[i].gameObject.AddComponent<stupidFlyingWeaponBut>();
			fly.myGun = p.guns[i];
			// The shown place is the slot place and the hidden place is 1.5 to the right; each
			// button starts hidden, and stupidFlyingWeaponBut lerps between the two by
			// GuiManager.weaponButFlyRate, 0 hidden and 1 shown.
			fly.showPos = fly.transform.position;
			fly.hidePos = fly.showPos + new Vector3(1.5f, 0f, 0f);
			fly.transform.position = fly.hidePos;
			g.weaponSelectButSpt[i] = fly;
			g.weaponSelectIndex[i] = i;
		}

		g.pauseButGUI = Tex("pauseButGUI");
		g.pauseButSpt = Spt(g.pauseButGUI);
		g.pauseGroup = Group("pauseGroup", false);
		g.resumeGUI = Tex("resumeGUI", g.pauseGroup.transform);
		g.resumeSpt = Spt(g.resumeGUI);
		g.exitGUI = Tex("exitGUI", g.pauseGroup.transform);
		g.exitSpt = Spt(g.exitGUI);
		g.exitConfirmGroup = Group("exitConfirmGroup", false);
		g.exitYesGUI = Tex("exitYesGUI", g.exitConfirmGroup.transform);
		g.exitYesSpt = Spt(g.exitYesGUI);
		g.exitNoGUI = Tex("exitNoGUI", g.exitConfirmGroup.transform);
		g.exitNoSpt = Spt(g.exitNoGUI);
		g.ReviveGroup = Group("ReviveGroup", false);
		g.reviveGUI = Tex("reviveGUI", g.ReviveGroup.transform);
		g.reviveSpt = Spt(g.reviveGUI);
		g.returnGUI = Tex("returnGUI", g.ReviveGroup.transform);
		g.returnSpt = Spt(g.returnGUI);
		g.closeGUI = Tex("closeGUI", g.ReviveGroup.transform);
		g.closeSpt = Spt(g.closeGUI);
		g.isBtn = Tex("isBtn");
		g.confirm = Group("confirm", false);
		g.confirm_text = Text("confirm_text", g.confirm.transform);
		g.yesBtn = Tex("yesBtn", g.confirm.transform);
		g.noBtn = Tex("noBtn", g.confirm.transform);
		g.winTitle = Text("winTitle");
		g.winText = Text("winText");
		g.loading = Tex("loading");
		// These screens are switched off after Tex, so they still take slots in the layout.
		g.loading.gameObject.active = false;
		g.loadingWithGem = Tex("loadingWithGem");
		g.loadingWithGem.gameObject.active = false;
		g.helpShower = Tex("helpShower");
		g.helpShower.enabled = false;
		g.helpPage1 = Blanks("helpPage1", 2);
		g.helpPage2 = Blanks("helpPage2", 2);

		m.levelData = Levels();
		m.background = Tex("background");
		// Three backgrounds, one for each level texture type 0 to 2 that Levels gives out.
		m.backgroundTextures = Blanks("background", 3);
		m.cameraTF = Obj("Main Camera").transform;
		m.enemyPrefabs = Robots();
		m.exploPrefabs = Effects("explo", 6, false);
		m.scrapPrefabs = Effects("scrap", 2, true);
		m.damageSparkPrefab = Effects("spark", 1, false)[0];
		// One enemy bullet type, index 0, which GenEnemyBullet's type argument picks.
		m.enemyBulletPrefabs = new[] { Bullet("EnemyBullet") };
		GameObject ground = Obj("Ground");
		ground.tag = "Ground";
		// The ground's collider is 1 unit high and centred at y -0.5, so its top face is at y 0;
		// it is 1000 units wide.
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		ground.AddComponent<Collider>().size = new Vector3(1000f, 1f, 1f);
	}
}
