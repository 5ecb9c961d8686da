/*
 * Base behaviour for enemies, run as a per-frame state machine. Start scales HP, speed and
 * cooldowns by the global modifiers, caches animation states and then calls the StartMore hook.
 * Each Update counts timers down and destroys the enemy once it is too far from the player. It
 * then either runs the current action through DoAction or picks a new one in SelectAction by
 * testing the player's distance against zones. Subclasses override DoAction, ChangeToAction,
 * CheckAction, Die and HitMore to give each action its behaviour, and the static player, playerTF
 * and manager must be set before any Update runs.
 */
using System;

using UnityEngine;
using System.Collections;

[Serializable]
public class Enemy : MonoBehaviour {
    [NonSerialized]
    public static Transform playerTF;
    [NonSerialized]
    public static Player player;
    [NonSerialized]
    public static GameManager manager;
    public Transform myTF;
    public Rigidbody myBody;
    public Transform myAnim;

    public float HPMax;
    public float HP;
    public float genHeight;
    public float genHeightOffset;
    public bool useGravity;
    public Transform myScrapPos;
    public float shakePower = 0.200000f;
    public bool imAlive = true;
    public Transform[] myExploPos;
    public int myMoney = 50;

    public float moveSpeed = 0.250000f;
    public bool needUseSpcMoveDir;
    [HideInInspector]
    public Vector3 spcMoveDir;

    public Collider[] myMeleeAttackTrigger;
    /// <summary>
    /// Each component is an index into myMeleeAttackTrigger, or -1 for none, so one attack can
    /// switch on up to three colliders; the floats are cast to int.
    /// </summary>
    public Vector3[] meleeTriggerGroup;
    /// <summary>
    /// Per attack, x is the wait before hits count and y is how long they keep counting.
    /// </summary>
    public Vector2[] meleeTriggerDelay;
    /// <summary>
    /// Hits still allowed in the current window: it is set to 1 when the window opens and drops by
    /// one per hit, so one attack lands at most once.
    /// </summary>
    public int meleeUseful;
    public float[] meleeDamage;
    public float meleePower = 3;

    public Transform[] myGunFirePoint;
    public Transform[] myGunRoot;
    public float[] rangeDamage;
    public float[] coolDown;
    /// <summary>
    /// Refill value for coolDown, scaled once in Start: with coolDownTime 2 and enemySpeedModifer
    /// 2, the slot refills to 1 second.
    /// </summary>
    public float[] coolDownTime;

    public bool needCapMove;
    public Vector2 capPower;

    public bool facingLeft = true;
    /// <summary>
    /// Positive when the player lies in the direction the enemy faces, negative when the player is
    /// behind it.
    /// </summary>
    public float playerDis;
    /// <summary>
    /// Static scratch values shared by every enemy, so they hold data only within a single call.
    /// </summary>
    [NonSerialized]
    public static int i = 0;
    [NonSerialized]
    public static float foo = 0;
    [NonSerialized]
    public static Vector3 tempVector3;
    [NonSerialized]
    public static bool tempBol = false;
    public bool haveCurAction;
    public int curAction;
    /// <summary>
    /// Zone k is an inclusive [x, y] range of playerDis that selects action aiActionArray[k]; when
    /// zones overlap, the earlier one wins.
    /// </summary>
    public Vector2[] aiDisArray;
    public int[] aiActionArray;
    public float selfDestroyDis = 8;
    /// <summary>
    /// Counts down every frame with no floor; subclasses set it as a timer.
    /// </summary>
    public float curActionDelay;

    public Animation myAnims;
    public string myAnimWalkName;

    public AnimationState[] myAnimMeleeAttack;
    public string[] myAnimMeleeAttackName;
    public int meleeType;

    public bool haveContinueAiming;
    public AnimationState[] myAnimAiming;
    public string[] myAnimAimingName;
    public float[] myAnimAimingLength;

    public bool haveDeathAnim;
    public string deathAnimName;
    public string bulletReActionAnimName;

    public Renderer[] renderArray;

    public bool haveDamageSpark;
    /// <summary>
    /// Number of damagePos points that emit sparks, from 0 to damagePos.Length, as set by
    /// CalDamageSpark.
    /// </summary>
    public int damageLevel;
    public float damageSparkTime = 2;
    public float damageSparkTimeCur = 2;
    public Transform[] damagePos;
    public Transform[] damageDir;
    public int damagePosCur;

    public Transform[] exploPos;
    /// <summary>
    /// x is an effect type and y a count, both passed to manager.CallScrap by subclasses.
    /// </summary>
    public Vector2[] exploType;
    public bool[] exploUseVelocity;

    public Vector2[] scrapType;

    public Boolean customBol;

    // Use this for initialization
    public virtual void Start() {
        // The modifiers are applied once here, so HP starts full at the scaled maximum.
        HPMax *= GlobalData.enemyHPModifer;
        HP = HPMax;
        moveSpeed *= GlobalData.enemySpeedModifer;


        if (myAnimMeleeAttackName.Length != 0) {
            myAnimMeleeAttack = new AnimationState[myAnimMeleeAttackName.Length];
            for (i = 0; i < myAnimMeleeAttackName.Length; i++)
                myAnimMeleeAttack[i] = myAnims[myAnimMeleeAttackName[i]];
        }

        // Speed 0 plus Play keeps each aiming clip active at a fixed time for ReadyGun and
        // PointGun to scrub. myAnimAimingLength is written by index and is never resized, so it
        // needs at least as many entries as myAnimAimingName.
        if (myAnimAimingName.Length != 0) {
            myAnimAiming = new AnimationState[myAnimAimingName.Length];
            for (i = 0; i < myAnimAimingName.Length; i++) {
                myAnimAiming[i] = myAnims[myAnimAimingName[i]];
                myAnimAiming[i].speed = 0;
                myAnimAimingLength[i] = myAnimAiming[i].length;
                myAnims.Play(myAnimAimingName[i]);
            }
        }

        if (coolDownTime.Length != 0)
            for (i = 0; i < coolDownTime.Length; i++)
                coolDownTime[i] /= GlobalData.enemySpeedModifer;


        // Runs after the base setup, so subclasses see the scaled values.
        StartMore();
    }

    // Update is called once per frame
    public virtual void Update() {
        curActionDelay -= Time.deltaTime;
        if (coolDown.Length > 0)
            for (i = 0; i < coolDown.Length; i++)
                coolDown[i] -= Time.deltaTime;

        // Destroy takes effect after the current frame's updates, so the action below still runs
        // this frame.
        CheckSelfDestroy();

        // An action chosen here first runs in the next frame's DoAction.
        if (haveCurAction == true)
            DoAction();
        else
            SelectAction();

		// The spark interval shrinks with damage: damageSparkTime 2 and damageLevel 4 give a spark
		// every 0.5 seconds, cycling through positions 0 to 3.
		if (haveDamageSpark && damageLevel > 0){
			damageSparkTimeCur -= Time.deltaTime;
			if (damageSparkTimeCur<0){
				damageSparkTimeCur = damageSparkTime / damageLevel;
				manager.CallDamageSpark(damagePos[damagePosCur].position,damagePos[damagePosCur].position - damageDir[damagePosCur].position);
				damagePosCur +=1;
				if (damagePosCur >= damageLevel)
					damagePosCur = 0;
			}
		}
    }

    //virtual functions
    public virtual void StartMore() { }

    /// <summary>
    /// Takes the first zone in array order that holds playerDis and passes CheckAction; if none
    /// matches, no action is chosen and the scan repeats next frame.
    /// </summary>
    public virtual void SelectAction() {
        CalcDis();
        for (i = 0; i < aiDisArray.Length; i++)
            if (IsInDistance(playerDis, aiDisArray[i]) && CheckAction(i)) {
                ChangeToAction(aiActionArray[i]);
                break;
            }
    }

    public virtual void CalcDis() {
        if (facingLeft)
            playerDis = myTF.position.x - playerTF.position.x;
        else
            playerDis = playerTF.position.x - myTF.position.x;
    }

    public virtual bool CheckAction(int actionIndex) {
        return true;
    }

    public virtual void DoAction() {

    }

    public virtual void ChangeToAction(int index) {
        haveCurAction = true;
        curAction = index;
    }

    /// <summary>
    /// Both ends are inclusive: for zone (0.5, 1.2), 0.5 and 1.2 pass and 1.3 fails, and a zone
    /// with x greater than y never passes.
    /// </summary>
    public virtual bool IsInDistance(float dis, Vector2 zone) {
        return !(dis < zone.x || dis > zone.y);
    }

    /// <summary>
    /// Negating the x scale mirrors the model and its children, and flipping facingLeft flips the
    /// sign of playerDis.
    /// </summary>
    public virtual void RotateBody() {
        facingLeft = !facingLeft;
        Vector3 scale = myTF.localScale;
        scale.x = myTF.localScale.x * -1;
        myTF.localScale = scale;
    }

    /// <summary>
    /// When enabling, switches the group's colliders on and, if alive, opens a hit window: a delay
    /// of (0.3, 0.2) lets hits count from 0.3 to 0.5 seconds after the call. When disabling,
    /// switches the colliders off and closes the window at once.
    /// </summary>
    public virtual IEnumerator EnableMeleeTrigerGroup(int index, bool enable) {
        if (enable) {
            if (meleeTriggerGroup[index].x != -1)
                myMeleeAttackTrigger[(int)meleeTriggerGroup[index].x].enabled = true;
            if (meleeTriggerGroup[index].y != -1)
                myMeleeAttackTrigger[(int)meleeTriggerGroup[index].y].enabled = true;
            if (meleeTriggerGroup[index].z != -1)
                myMeleeAttackTrigger[(int)meleeTriggerGroup[index].z].enabled = true;

            if (imAlive) {
                yield return new WaitForSeconds(meleeTriggerDelay[index].x);
                meleeUseful = 1;
                yield return new WaitForSeconds(meleeTriggerDelay[index].y);
                meleeUseful = 0;
            }
        } else {
            if (meleeTriggerGroup[index].x != -1)
                myMeleeAttackTrigger[(int)meleeTriggerGroup[index].x].enabled = false;
            if (meleeTriggerGroup[index].y != -1)
                myMeleeAttackTrigger[(int)meleeTriggerGroup[index].y].enabled = false;
            if (meleeTriggerGroup[index].z != -1)
                myMeleeAttackTrigger[(int)meleeTriggerGroup[index].z].enabled = false;

            meleeUseful = 0;
        }
    }

    /// <summary>
    /// Spends one hit of the open window to damage the player, pushing left or right by facing with
    /// meleePower, and caps the player's speed with capPower when needCapMove is set.
    /// </summary>
    public virtual void MeleeHitPlayer(int index) {
        if (imAlive == true && meleeUseful > 0) {
            meleeUseful -= 1;
            if (facingLeft == true) {
                player.UnderAttack(meleeDamage[index], Vector3.left, meleePower);

                if (needCapMove == true)
                    player.CapMoveSpeed(capPower.x, capPower.y);

            } else {
                player.UnderAttack(meleeDamage[index], Vector3.right, meleePower);

                if (needCapMove == true)
                    player.CapMoveSpeed(capPower.x, capPower.y);
            }
        }
    }

    /// <summary>
    /// Same as the indexed overload, but uses meleeType, the attack the subclass picked.
    /// </summary>
    public virtual void MeleeHitPlayer() {
        if (imAlive == true && meleeUseful > 0) {
            meleeUseful -= 1;
            if (facingLeft == true) {
                player.UnderAttack(meleeDamage[meleeType], Vector3.left, meleePower);

                if (needCapMove == true)
                    player.CapMoveSpeed(capPower.x, capPower.y);

            } else {
                player.UnderAttack(meleeDamage[meleeType], Vector3.right, meleePower);

                if (needCapMove == true)
                    player.CapMoveSpeed(capPower.x, capPower.y);
            }
        }
    }

    public virtual void enableCollider() {

    }

    /// <summary>
    /// The imAlive guard lets Die run only once. Knockback is divided by mass, so powerdir (2,0,0)
    /// on mass 4 adds 0.5 to x velocity. A surviving enemy's renderers flash white for 0.1 seconds
    /// and then turn gray.
    /// </summary>
    public virtual IEnumerator HitByGun(float damage, Vector3 powerdir) {
        HP -= damage;
        if (HP <= 0 && imAlive)
            Die();
		if (haveDamageSpark)
			CalDamageSpark();

        myBody.velocity += powerdir / myBody.mass;

        HitMore();

        if (imAlive == true && renderArray.Length > 0) {
            for (i = 0; i < renderArray.Length; i++)
                renderArray[i].material.color = Color.white;
            yield return new WaitForSeconds(0.1f);

            for (i = 0; i < renderArray.Length; i++)
                renderArray[i].material.color = Color.gray;
            yield break;

        }

    }

    public virtual void HitMore() {

    }

    public virtual void Die() {
        imAlive = false;
        manager.CallScrap(0, myScrapPos, 4);
        manager.MainCameraShake(shakePower);
        Destroy(gameObject);
    }

    /// <summary>
    /// Uses straight 3D distance rather than playerDis; with selfDestroyDis 8, an enemy more than 8
    /// units from the player is removed.
    /// </summary>
    public virtual void CheckSelfDestroy(){
        foo = Vector3.Distance(myTF.position,playerTF.position);
        if (foo>selfDestroyDis)
            Destroy(gameObject);
    }

    /// <summary>
    /// Half the clip length is the level pose, matching a rate of 0.5 from CalGunRotateRate.
    /// </summary>
    public virtual void ReadyGun(int gunindex) {
        myAnimAiming[gunindex].time = myAnimAimingLength[gunindex] * 0.5f;
        myAnims.CrossFade(myAnimAimingName[gunindex]);
    }

    public virtual void ReadyGun(int gunindex, float gundir) {
        myAnimAiming[gunindex].time = myAnimAimingLength[gunindex] * gundir;
        myAnims.CrossFade(myAnimAimingName[gunindex]);
    }

    public virtual void PointGun(int gunindex) {
        foo = CalGunRotateRate(myGunRoot[gunindex].position);
        myAnimAiming[gunindex].time = myAnimAimingLength[gunindex] * foo;
    }

    public virtual bool CheckCD(int index) {
        return(coolDown[index] > 0 ? false : true);
    }

    public virtual void ResetCD(int index) {
        coolDown[index] = coolDownTime[index];
    }

    /// <summary>
    /// Checks and refills in one step, so it returns true at most once per cooldown period.
    /// </summary>
    public virtual bool CheckNResetCD(int index) {
        if (coolDown[index] <= 0) {
            coolDown[index] = coolDownTime[index];
            return (true);
        }
        return (false);

    }

    /// <summary>
    /// Takes the angle between up and the direction to the player in the XY plane and maps it to
    /// 0..1. A player straight above gives 0, level gives 0.5 and straight below gives 1. The angle
    /// is unsigned, so left and right give the same rate.
    /// </summary>
    public virtual float CalGunRotateRate(Vector3 gunrootpos) {

        tempVector3 = playerTF.position - gunrootpos;
        tempVector3.z = 0;
        foo = Vector3.Angle(Vector3.up, tempVector3);

        return (foo / 180);

    }

    /// <summary>
    /// Sparks grow with lost HP: with 4 damagePos points and HP 70 of 100, 0.3 × 4 = 1.2, which
    /// rounds up to 2. A dead enemy uses all points.
    /// </summary>
    public virtual void CalDamageSpark(){
        if (HP <= 0)
            damageLevel = damagePos.Length;
        else {
            foo = 1 - HP / HPMax;
            damageLevel = (int)(Mathf.Ceil(foo * damagePos.Length));
        }   
    }

}
