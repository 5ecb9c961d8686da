/*
 * Runs a level of the main game. Awake shares this manager and the player with every Enemy through
 * static fields. Update spawns robots on a timer and ends the game once GoalReached holds, while
 * LateUpdate keeps the camera on the player and decays screen shake. OneDown, the effect methods,
 * MainCameraShake and GenEnemyBullet serve other scripts, and GameOver runs once, saving
 * occupation, money and each gun's ammo before showing the result.
 */
using UnityEngine;

// Plays GlobalData.curLevel in GlobalData.curMode: spawns the robots, counts kills and money, calls effects, and ends the game.
public class GameManager : MonoBehaviour
{
	public Player player;
	public GuiManager gui;
	public LevelDiffData[] levelData;
	public GUITexture background;
	public Texture[] backgroundTextures;
	public GameObject[] enemyPrefabs;
	public GameObject[] exploPrefabs;
	public GameObject[] scrapPrefabs;
	public GameObject damageSparkPrefab;
	public GameObject[] enemyBulletPrefabs;
	public Transform cameraTF;
	public float genInterval = 3f;
	public float genTimer = 1f;
	public float genDistance = 2.5f;
	public int maxEnemies = 4;
	public int kills;
	public int moneyEarned;
	public float playTime;
	public float startX;
	public float shake;
	public bool gameOver;
	public string[] winTitle = new string[] { "VICTORY", "胜利" };
	public string[] loseTitle = new string[] { "DEFEATED", "失败" };
	public string[] resultText = new string[] { "Kills: {0}\nMoney: +{1}\nOccupy: {2}%", "击毁: {0}\n金币: +{1}\n占领度: {2}%" };

	void Awake()
	{
		Enemy.manager = this;
		Enemy.player = player;
		Enemy.playerTF = player.transform;
		FlyBomb.enemyMask = -1;
	}

	public virtual void Start()
	{
		background.texture = backgroundTextures[GlobalData.levelTextureType];
		// Distance mode measures from here.
		startX = player.transform.position.x;
	}

	public virtual void Update()
	{
		// Nothing spawns and no clock runs after the end or during the revive phase.
		if (gameOver || GuiManager.controlphase == Common.IS_REVIVE_STATS)
			return;
		playTime += Time.deltaTime;
		genTimer -= Time.deltaTime;
		if (genTimer <= 0f)
		{
			// With the defaults the first spawn check comes after 1 s, then every 3 s, and a robot
			// is added only while fewer than 4 objects carry the Enemy tag.
			genTimer = genInterval;
			if (GameObject.FindGameObjectsWithTag("Enemy").Length < maxEnemies)
				GenEnemy();
		}
		if (GoalReached())
			GameOver(true);
	}

	public virtual void LateUpdate()
	{
		// Shake fades by about 1 - 5 * deltaTime per frame, roughly 0.92 at 60 fps; the camera
		// tracks the player's x at height 1, both jittered by the shake.
		shake = Mathf.Lerp(shake, 0f, Time.deltaTime * 5f);
		cameraTF.position = new Vector3(player.transform.position.x + Random.Range(-shake, shake), 1f + Random.Range(-shake, shake), -10f);
	}

	public virtual void GenEnemy()
	{
		GameObject prefab = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)];
		Enemy data = (Enemy)prefab.GetComponent(typeof(Enemy));
		// Worked: player at x 3 and a FlyGunner give x 5.5 and a height of groundY + 1.2 to 1.7.
		Vector3 pos = new Vector3(player.transform.position.x + genDistance, player.groundY + data.genHeight + Random.Range(0f, data.genHeightOffset), 0f);
		Instantiate(prefab, pos, Quaternion.identity);
	}

	//mode 0 kills, 1 distance, 2 seconds; survival (99) has no goal
	public virtual bool GoalReached()
	{
		if (GlobalData.curMode == 0)
			return kills >= levelData[GlobalData.curLevel].killModeTotal;
		if (GlobalData.curMode == 1)
			return player.transform.position.x - startX >= levelData[GlobalData.curLevel].runModeTotal;
		if (GlobalData.curMode == 2)
			return playTime >= levelData[GlobalData.curLevel].survModeTotal;
		return false;
	}

	public virtual void GameOver(bool won)
	{
		if (gameOver)
			return;
		gameOver = true;
		int occupy = PlayerPrefs.GetInt("occupyLevel" + GlobalData.curLevel);
		if (won && occupy < 100)
		{
			// Each win adds 34, capped at 100: 0, 34, 68, then 100 on the third win, which also
			// records the area as taken.
			occupy = System.Math.Min(occupy + 34, 100);
			PlayerPrefs.SetInt("occupyLevel" + GlobalData.curLevel, occupy);
			if (occupy == 100)
			{
				PlayerPrefs.SetInt("lastGameTaveoverAnArea", 1);
				PlayerPrefs.SetInt("lastGameTaveoverAreaNum", GlobalData.curLevel);
			}
		}
		// Money is banked on a loss too.
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + moneyEarned);
		for (int i = 0; i < player.guns.Length; i++)
			player.guns[i].SaveAmmo();
		// Title and result text are picked by GlobalData.langType and filled with kills, money and
		// occupation.
		gui.DisplayWinText((won ? winTitle : loseTitle)[GlobalData.langType], string.Format(resultText[GlobalData.langType], kills, moneyEarned, occupy));
		GuiManager.controlphase = 21;
	}

	public virtual void OneDown(int money, Vector3 pos)
	{
		kills++;
		moneyEarned += money;
	}

	public virtual void CallExplo(int type, Vector3 pos, Vector3 dir)
	{
		// Effects remove themselves: explosions after 1 s, scrap after 2 s, sparks after 0.5 s.
		Destroy(Instantiate(exploPrefabs[type], pos, Quaternion.identity), 1f);
	}

	public virtual void CallScrap(int type, Transform pos, int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject scrap = Instantiate(scrapPrefabs[type], pos.position, Quaternion.identity);
			((Rigidbody)scrap.GetComponent(typeof(Rigidbody))).velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(1f, 3f), 0f);
			Destroy(scrap, 2f);
		}
	}

	public virtual void CallDamageSpark(Vector3 pos, Vector3 dir)
	{
		Destroy(Instantiate(damageSparkPrefab, pos, Quaternion.identity), 0.5f);
	}

	public virtual void MainCameraShake(float power)
	{
		// A weaker shake never cuts short a stronger one.
		shake = Mathf.Max(shake, power);
	}

	//aimed from the gun's root toward the player, as PointGun aims
	public virtual void GenEnemyBullet(int type, Transform firePoint, Transform gunRoot, float damage, float speed, float spread)
	{
		Vector3 dir = player.transform.position - gunRoot.position;
		dir.z = 0f;
		// The spread is added after normalizing and the sum is normalized again, so every bullet
		// moves at exactly speed; damage is scaled by GlobalData.enemyAttackModifer.
		dir = dir.normalized + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0f);
		Bullet bullet = (Bullet)Instantiate(enemyBulletPrefabs[type], firePoint.position, Quaternion.identity).GetComponent(typeof(Bullet));
		bullet.damage = damage * GlobalData.enemyAttackModifer;
		bullet.velocity = dir.normalized * speed;
	}
}
