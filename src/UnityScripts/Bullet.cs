using UnityEngine;

// A bullet of either side: it flies straight; an enemy bullet (tag "EnemyBullet") hurts the player, a player bullet hits a robot.
public class Bullet : MonoBehaviour
{
	public float damage;
	public Vector3 velocity;
	public float power = 1f;
	public float lifeTime = 3f;
	public bool hit;

	public virtual void Update()
	{
		transform.position += velocity * Time.deltaTime;
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0f)
			Destroy(gameObject);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (hit)
			return;
		if (tag == "EnemyBullet" && other.tag == "Player")
		{
			((Player)other.GetComponent(typeof(Player))).UnderAttack(damage, velocity, power);
		}
		else if (tag != "EnemyBullet" && other.tag == "Enemy")
		{
			Enemy enemy = (Enemy)other.GetComponent(typeof(Enemy));
			enemy.StartCoroutine(enemy.HitByGun(damage, velocity.normalized * power));
		}
		else
			return;
		hit = true;
		Destroy(gameObject);
	}
}
