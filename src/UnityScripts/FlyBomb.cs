/*
 * Flying suicide enemy moved by physics forces. CheckAction lets it run close only while unarmed
 * and follow only once armed. Choosing action 1 starts a countdown in coolDown[0]; when it ends,
 * the bomb swaps its texture frame, moves to layer 17 and sets readyToExplo. An armed bomb that
 * touches the Player explodes on them, while a killed bomb blasts nearby enemies with damage that
 * falls off with distance.
 */
using System;

using UnityEngine;

[Serializable]
public class FlyBomb : Enemy {
    /// <summary>
    /// Static scratch for the blast query, shared by every FlyBomb.
    /// </summary>
    [NonSerialized]
    public static LayerMask enemyMask;
    [NonSerialized]
    public static Collider[] exploEnemys;
    [NonSerialized]
    public static Enemy enemeySpt;

    public float range = 0.300000f;
    public float power = 5;
    public Vector2 allowHeight = new Vector2(0.500000f, 1.000000f);
    public float turboForce = 100;

    public Renderer animRenderer;

    public bool readyToExplo;


    public override void StartMore() {
        turboForce *= GlobalData.enemySpeedModifer;
    }

    public override void DoAction() {
        switch (curAction) {
            // Climbs while below the player, then pushes straight at the player in the XY plane at
            // double force.
            case 0:					//Follow up
                if (myTF.position.y < playerTF.position.y)
                    myBody.AddForce(turboForce * Time.deltaTime * Vector3.up);
                if (facingLeft)
                    playerDis = myTF.position.x - playerTF.position.x;
                else
                    playerDis = playerTF.position.x - myTF.position.x;

                if (!IsInDistance(playerDis, aiDisArray[curAction]))
                    LeaveCurAction();
                else {
                    tempVector3 = playerTF.position - myTF.position;
                    tempVector3.z = 0;
                    myBody.AddForce(turboForce * Time.deltaTime * tempVector3.normalized * 2);
                }
                break;

            case 1:					//Suicide
                // Waits for the countdown started in ChangeToAction, then arms once and returns to
                // selection.
                if (CheckNResetCD(0)) {
                    Vector2 offset = animRenderer.material.mainTextureOffset;
                    offset.x = 0.500000f;
                    animRenderer.material.mainTextureOffset = offset;
                    readyToExplo = true;
                    gameObject.layer = 17; //enemyFast
                    LeaveCurAction();
                }
                break;

            case 2:					//Run close
                // Keeps its height between allowHeight.x and allowHeight.y above the player while
                // it moves along its facing.
                foo = myTF.position.y - playerTF.position.y;
                if (!IsInDistance(foo, allowHeight)) {
                    if (foo < allowHeight.x)
                        myBody.AddForce(turboForce * Time.deltaTime * Vector3.up);
                    else
                        myBody.AddForce(turboForce * Time.deltaTime * Vector3.down);
                }

                if (facingLeft)
                    playerDis = myTF.position.x - playerTF.position.x;
                else
                    playerDis = playerTF.position.x - myTF.position.x;

                if (!IsInDistance(playerDis, aiDisArray[curAction]))
                    LeaveCurAction();
                else {
                    if (facingLeft)
                        myBody.AddForce(turboForce * Time.deltaTime * Vector3.left);
                    else
                        myBody.AddForce(turboForce * Time.deltaTime * Vector3.right);
                }
                break;

            case 3:					//Rotate
                RotateBody();
                LeaveCurAction();
                break;

            case 99:				//Die
                break;
        }

    }

    public override void ChangeToAction(int actionIndex) {
        switch (actionIndex) {
            case 1:
                // Starts the arming countdown that case 1 polls each frame.
                coolDown[0] = coolDownTime[0] / GlobalData.enemySpeedModifer;
                break;

            case 99:
                break;

        }
        haveCurAction = true;
        curAction = actionIndex;
    }


    public void LeaveCurAction() {
        haveCurAction = false;
    }

    public override void Die() {
        if (imAlive) {
            imAlive = false;

            manager.OneDown(myMoney, myTF.position);
            manager.CallExplo(5, myTF.position + new Vector3(0.000000f, 0.000000f, -0.2f), Vector3.zero);

            // Only colliders on enemyMask that are tagged Enemy take blast damage.
            exploEnemys = Physics.OverlapSphere(myTF.position, range, enemyMask);
            if (exploEnemys.Length > 0)
                for (i = 0; i < exploEnemys.Length; i++) {
                    if (exploEnemys[i].tag == "Enemy") {
                        enemeySpt = (Enemy)exploEnemys[i].GetComponent(typeof(Enemy));
                        // Falloff is measured from the nearest point of the other collider's
                        // bounds. With range 0.3 and that point 0.15 away, foo is 0.5, which gives
                        // half of rangeDamage[0] times the attack modifier, plus a push along the
                        // line between the two, scaled by power.
                        foo = 1 - Vector3.Distance(exploEnemys[i].ClosestPointOnBounds(myTF.position), myTF.position) / range;
                        if (foo > 0)
                            StartCoroutine(enemeySpt.HitByGun(foo * rangeDamage[0] * GlobalData.enemyAttackModifer, (enemeySpt.myTF.position - myTF.position) * power));
                    }
                }

            manager.MainCameraShake(shakePower);
            Destroy(gameObject);
        }
    }

    public virtual void OnCollisionEnter(Collision collision) {
        // imAlive is cleared first, so a second contact in the same frame cannot explode again.
        if (readyToExplo && collision.transform.tag == "Player" && imAlive == true) {
            imAlive = false;

            // The bomb's velocity serves as the hit direction, with zero push power.
            player.UnderAttack(rangeDamage[0], myBody.velocity, 0);
            manager.CallExplo(5, myTF.position + new Vector3(0.000000f, 0.000000f, -0.2f), Vector3.zero);

            manager.MainCameraShake(shakePower);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Zone 0 passes only for an armed bomb and zone 2 only for an unarmed one; every other zone is
    /// always allowed.
    /// </summary>
    public override bool CheckAction(int actionIndex) {
        tempBol = true;
        switch (actionIndex) {
            case 0:
                tempBol = readyToExplo;
                break;
            case 2:
                tempBol = !readyToExplo;
                break;
        }
        return tempBol;
    }
}
