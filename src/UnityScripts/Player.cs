/*
 * Moves the player's mech each frame and keeps its health. Update counts the speed cap down and
 * runs Control only while GuiManager.controlphase equals Common.FIGHT_STATS. It then adds gravity,
 * damps horizontal velocity and holds the body at or above groundY. Control turns the GuiManager
 * button fields into movement, a jump, a gun change and shots, then clears them. Health is the
 * static shield; UnderAttack lowers it and, at zero, makes the player immune and switches to the
 * revive phase.
 */
using UnityEngine;

// The player's mech: moves, jumps, fires and changes guns by GuiManager's control state, and takes the robots' hits.
public class Player : MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value across scene loads until PlayerInti resets it to maxShield.
	/// </summary>
	public static float shield = 100f;
	public static float maxShield = 100f;
	public bool isGod;
	public GuiManager gui;
	public GameManager manager;
	public PlayerStat playerStat;
	public Gun[] guns;
	public int curGun;
	public float moveSpeed = 1.5f;
	public float jumpSpeed = 4f;
	public float groundY;
	public Vector3 velocity;
	public float capSpeed;
	public float capTime;
	public bool facingRight = true;

	public virtual void Start()
	{
		PlayerInti();
		for (int i = 0; i < guns.Length; i++)
			guns[i].gameObject.active = i == curGun;
	}

	public virtual void Update()
	{
		capTime -= Time.deltaTime;
		if (GuiManager.controlphase == Common.FIGHT_STATS)
			Control();
		//the stand-in engine has no collision response: the player keeps itself on the ground
		velocity.y += Physics.gravity.y * Time.deltaTime;
		// With t = deltaTime * 5, at 0.02 s a frame the horizontal knockback keeps 90% of itself
		// each frame.
		velocity.x = Mathf.Lerp(velocity.x, 0f, Time.deltaTime * 5f);
		Vector3 pos = transform.position + velocity * Time.deltaTime;
		if (pos.y <= groundY)
		{
			pos.y = groundY;
			velocity.y = 0f;
		}
		transform.position = pos;
	}

	public virtual void Control()
	{
		float move = (gui.rightBut != 0 ? 1f : 0f) - (gui.leftBut != 0 ? 1f : 0f);
		if (gui.controlButSetType == 1 && gui.shootDir.x != 0f)
			move = Mathf.Sign(gui.shootDir.x);
		if (move != 0f)
		{
			facingRight = move > 0f;
			transform.position += Vector3.right * move * (capTime > 0f ? capSpeed : moveSpeed) * Time.deltaTime;
		}
		if ((gui.jumpBut == 1 || gui.retard_jumpBut == 1) && transform.position.y <= groundY)
			velocity.y = jumpSpeed;
		if (gui.changeWeaponBut == 1 || gui.retard_changeWeaponBut == 1)
			NextGun();
		if (gui.controlButSetType == 0)
			guns[curGun].Fire(gui.shootDir);
		else if (gui.retard_fireBut != 0)
			guns[curGun].Fire(facingRight ? Vector3.right : Vector3.left);
		//GuiManager clears only the current scheme's buttons; the keyboard sets both
		gui.leftBut = gui.rightBut = gui.jumpBut = gui.changeWeaponBut = 0;
		gui.retard_jumpBut = gui.retard_changeWeaponBut = gui.retard_fireBut = 0;
	}

	public virtual void NextGun()
	{
		for (int i = 1; i < guns.Length; i++)
		{
			// Starts one past curGun and wraps, so the current gun is never picked again: with 3
			// guns and curGun 2 it checks 0, then 1, and if neither has have != 0 nothing changes.
			int next = (curGun + i) % guns.Length;
			if (guns[next].have != 0)
			{
				DontUseCurGun();
				UseThisGun(next);
				return;
			}
		}
	}

	public virtual void UseThisGun(int index)
	{
		curGun = index;
		guns[curGun].gameObject.active = true;
	}

	public virtual void DontUseCurGun()
	{
		guns[curGun].gameObject.active = false;
	}

	public virtual void UnderAttack(float damage, Vector3 dir, float power)
	{
		if (isGod || manager.gameOver)
			return;
		// Clamped at zero, so shield 10 and damage 25 leaves 0.
		shield = Mathf.Max(shield - damage, 0f);
		velocity += dir.normalized * power;
		playerStat.ReNewGUI();
		if (shield <= 0f)
		{
			isGod = true;
			gui.ReviveGroup.SetActiveRecursively(true);
			GuiManager.controlphase = Common.IS_REVIVE_STATS;
		}
	}

	public virtual void CapMoveSpeed(float speed, float seconds)
	{
		capSpeed = speed;
		capTime = seconds;
	}

	public virtual void PlayerInti()
	{
		shield = maxShield;
		playerStat.ReNewGUI();
	}

	public virtual void PlayerDied()
	{
		manager.GameOver(false);
	}
}
