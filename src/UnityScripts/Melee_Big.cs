/*
 * Ground melee enemy that moves its transform directly rather than through physics. It walks
 * toward the player, and its melee action plays a random attack clip whose hit window comes from
 * EnableMeleeTrigerGroup. Being shot while walking makes it flinch briefly. On death it spawns
 * scrap and an explosion, plays its death clip and explodes again after a delay before it is
 * destroyed.
 */
using System;

using UnityEngine;

[Serializable]
public class Melee_Big : Enemy {

    public float meleeRange;
    public float bulletReAction;

    public override void DoAction() {
        switch (curAction) {
            case 0:					//Follow up
                if (facingLeft)
                    playerDis = myTF.position.x - playerTF.position.x;
                else
                    playerDis = playerTF.position.x - myTF.position.x;

                if (!IsInDistance(playerDis, aiDisArray[curAction]))
                    LeaveCurAction();
                else {
                    // At moveSpeed 0.25 and 60 frames per second, each frame advances about 0.004
                    // units, along x or along spcMoveDir when needUseSpcMoveDir is set.
                    if (facingLeft)
                        if (needUseSpcMoveDir)
                            myTF.position = myTF.position - moveSpeed * spcMoveDir * Time.deltaTime;
                        else {
                            Vector3 pos = myTF.position;
                            pos.x = myTF.position.x - moveSpeed * Time.deltaTime;
                            myTF.position = pos;
                        }
                    else
                        if (needUseSpcMoveDir)
                            myTF.position = myTF.position + moveSpeed * spcMoveDir * Time.deltaTime;
                        else {
                            Vector3 pos = myTF.position;
                            pos.x = myTF.position.x + moveSpeed * Time.deltaTime;
                            myTF.position = pos;
                        }

                    // Flinch timer set by HitMore; when it runs out, the walk clip resumes at the
                    // speed modifier.
                    if (bulletReAction>0){
                        bulletReAction -= Time.deltaTime;
                        if (bulletReAction<=0){
                            myAnims.CrossFade(myAnimWalkName);
                            myAnims[myAnimWalkName].speed = GlobalData.enemySpeedModifer;
                        }

                    }
                }
                break;

            case 1:					//Melee
                // curActionDelay holds the attack clip's length, so the action ends when the clip
                // does.
                if (curActionDelay < 0)
                    LeaveCurAction();
                    
                break;

            case 2:					//Rotate
                RotateBody();
                LeaveCurAction();
                break;

            case 99:				//Die
                // After the death delay, spawns a second scrap burst and explosion 1, then removes
                // the enemy.
                if (curActionDelay <= 0) {
                    manager.CallExplo(1, myExploPos[0].position, Vector3.zero);
                    for (i = 0; i < exploType.Length; i++)
                        manager.CallScrap((int)exploType[i].x, myExploPos[0], (int)exploType[i].y);
                    manager.MainCameraShake(shakePower);
                    Destroy(gameObject);
                }
                break;
        }

    }

    public override void ChangeToAction(int actionIndex) {
        switch (actionIndex) {
            case 0:
                myAnims.CrossFade(myAnimWalkName, 0.1f);
                myAnims[myAnimWalkName].speed = GlobalData.enemySpeedModifer;
                // Clears any pending flinch.
                bulletReAction = 0;
                break;
            case 1:
                // A single random index picks the clip, the meleeDamage entry and the trigger
                // group together.
                meleeType = UnityEngine.Random.Range(0, myAnimMeleeAttack.Length);
                curActionDelay = myAnimMeleeAttack[meleeType].length;
                myAnimMeleeAttack[meleeType].time = 0;
                myAnims.CrossFade(myAnimMeleeAttackName[meleeType]);
                StartCoroutine(EnableMeleeTrigerGroup(meleeType, true));
                break;
            case 99:
                gameObject.layer = 16;		//special enemy
                if (haveDeathAnim) {
                    // The delay lasts 1.5 to 1.8 times the death clip, so the final explosion
                    // comes after the animation.
                    curActionDelay = myAnims[deathAnimName].length * UnityEngine.Random.Range(1.5f, 1.8f);
                    myAnims.CrossFade(deathAnimName);
                }
                else
                    curActionDelay = 0;
                break;

        }
        haveCurAction = true;
        curAction = actionIndex;
    }


    public void LeaveCurAction() {
        switch (curAction) {
            case 1:
                // Leaving the melee action switches its trigger group off and closes the hit
                // window.
                StartCoroutine(EnableMeleeTrigerGroup(meleeType, false));
                break;
        }
        haveCurAction = false;
    }

    public override void HitMore() {
        // Reacts only while walking. The flinch clip starts only when no flinch is running, and
        // each hit resets the timer to 0.03 seconds.
        if (curAction == 0) {
            if (bulletReAction <= 0)
                myAnims.CrossFade(bulletReActionAnimName, 0.03f);
            bulletReAction = 0.03f;
        }
    }

    public override void Die() {
        if (imAlive) {
            imAlive = false;
            // Scrap and explosion 0 happen now, and the final explosion waits in DoAction case 99.
            manager.OneDown(myMoney, myTF.position);
            for (i = 0; i < exploType.Length; i++)
                manager.CallScrap((int)exploType[i].x, myExploPos[0], (int)exploType[i].y);
            manager.MainCameraShake(shakePower);
            manager.CallExplo(0, myExploPos[0].position, Vector3.zero);
            ChangeToAction(99);
        }
    }

}
