using UnityEngine;

// On each collider in Enemy.myMeleeAttackTrigger: touching the player lands its enemy's melee hit.
public class MeleeTrigger : MonoBehaviour
{
	public Enemy myEnemy;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
			myEnemy.MeleeHitPlayer();
	}
}
