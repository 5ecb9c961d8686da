/*
 * Flying shooter moved by physics forces. While alive, it keeps its height within a band above the
 * player and aims gun 0 at the player every frame. Its distance zones come from shootRange, so it
 * approaches when far, shoots when in range and backs off when too close. On death it falls under
 * gravity, setting off explosions on a cooldown, and it is removed either when it hits Ground or
 * when its death timer runs out.
 */
using System;

using UnityEngine;

[Serializable]
public class FlyGunner : Enemy {
    public Vector2 allowHeight = new Vector2(0.500000f, 1.000000f);
    public Vector2 shootRange = new Vector2(0.500000f, 1.200000f);
    public float turboForce = 100;

    public override void StartMore() {
        turboForce *= GlobalData.enemySpeedModifer;
        // Randomised per enemy: allowHeight (0.5, 1.0) times 2 becomes (1.0, 2.0).
        allowHeight *= UnityEngine.Random.Range(1.8f, 2.2f);

        // Rewrites the zones from shootRange: zone 0 starts at shootRange.y, zone 1 is shootRange
        // itself and zone 2 ends at shootRange.x. The outer bounds keep their inspector values.
        // With (0.5, 1.2), a distance of 2 approaches, 0.8 shoots and 0.3 backs away.
        aiDisArray[0].x = shootRange.y;
        aiDisArray[1].y = shootRange.y;
        aiDisArray[1].x = shootRange.x;
        aiDisArray[2].y = shootRange.x;
    }

    public override void DoAction() {
        // Height keeping and aiming stop once dead, which leaves the body to gravity.
        if (imAlive) {
            foo = myTF.position.y - playerTF.position.y;
            if (!IsInDistance(foo, allowHeight)) {
                if (foo < allowHeight.x)
                    myBody.AddForce(turboForce * Time.deltaTime * Vector3.up);
                else
                    myBody.AddForce(turboForce * Time.deltaTime * Vector3.down);
            }


            PointGun(0);
        }

        switch (curAction) {
            case 0:					//Follow up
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

            case 1:					//Shoot
                // Fires whenever cooldown slot 0 is ready while the player stays in the shooting
                // zone.
                if (CheckNResetCD(0))
                    manager.GenEnemyBullet(0, myGunFirePoint[0], myGunRoot[0], rangeDamage[0], 2, 0);

                if (facingLeft)
                    playerDis = myTF.position.x - playerTF.position.x;
                else
                    playerDis = playerTF.position.x - myTF.position.x;

                if (!IsInDistance(playerDis, aiDisArray[curAction]))
                    LeaveCurAction();

                break;

            case 2:					//Run close
                if (facingLeft)
                    playerDis = myTF.position.x - playerTF.position.x;
                else
                    playerDis = playerTF.position.x - myTF.position.x;

                if (!IsInDistance(playerDis, aiDisArray[curAction]))
                    LeaveCurAction();
                else {
                    // Pushes away from the player, against its facing.
                    if (facingLeft)
                        myBody.AddForce(turboForce * Time.deltaTime * Vector3.right);
                    else
                        myBody.AddForce(turboForce * Time.deltaTime * Vector3.left);
                }
                break;

            case 3:					//Rotate
                RotateBody();
                LeaveCurAction();
                break;

            case 99:				//Die
                // coolDown[1] paces repeated explosions during the fall, so coolDown needs at
                // least two slots.
                if (CheckNResetCD(1))
                    manager.CallExplo(4, myTF.position, Vector3.zero);
                if (curActionDelay <= 0) {
                    Destroy(gameObject);
                }
                break;
        }

    }

    public override void ChangeToAction(int actionIndex) {
        switch (actionIndex) {
            case 1:
                coolDown[0] = coolDownTime[0] / GlobalData.enemySpeedModifer;
                break;

            case 99:
                gameObject.layer = 16;		//special enemy
                // Gravity on and no drag make the body drop. Without a death animation the delay
                // is 0, so the next DoAction destroys it.
                myBody.useGravity = true;
                myBody.drag = 0;
                curActionDelay = UnityEngine.Random.Range(2f, 3f);
                if (haveDeathAnim)
                    myAnims.CrossFade(deathAnimName);
                else
                    curActionDelay = 0;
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
            // Marks the fall, so the next Ground contact finishes the enemy.
            customBol = true;
            ChangeToAction(99);
            manager.MainCameraShake(shakePower);
            manager.CallExplo(3, myTF.position + new Vector3(0.000000f, 0.000000f, -0.2f), Vector3.zero);
        }
    }

    public virtual void OnCollisionEnter(Collision collision) {
        // Clearing customBol makes the crash run once; it spawns scrap for each exploType entry,
        // then explodes at myExploPos[0].
        if (customBol && collision.transform.tag == "Ground") {
            customBol = false;

            for (i = 0; i < exploType.Length; i++)
                manager.CallScrap((int)exploType[i].x, myScrapPos, (int)exploType[i].y);
            manager.CallExplo(0, myExploPos[0].position, Vector3.zero);
            manager.MainCameraShake(shakePower);
            Destroy(gameObject);
        }
    }
}
