using UnityEngine;

// One of the player's guns: owned or not, its ammo and upgrade levels from the save, and firing.
public class Gun : MonoBehaviour
{
	public StandardWeaponData data;
	public int have;
	public Texture hameIcon;
	public Texture selectIcon;
	public int ammo;	//-1 is endless
	public int upgrade1Level;
	public int upgrade2Level;
	public GameObject bulletPrefab;
	public Transform firePoint;
	public float bulletSpeed = 6f;
	public float coolDown;

	public virtual void Awake()
	{
		have = PlayerPrefs.GetInt("gunHave" + data.index);
		ammo = PlayerPrefs.GetInt("gunAmmo" + data.index);
		upgrade1Level = PlayerPrefs.GetInt("gunUpgrade1Level" + data.index);
		upgrade2Level = PlayerPrefs.GetInt("gunUpgrade2Level" + data.index);
	}

	public virtual void Update()
	{
		coolDown -= Time.deltaTime;
	}

	//damage newFirstProp, shots a second newSecondProp
	public virtual bool Fire(Vector3 dir)
	{
		if (coolDown > 0f || ammo == 0 || dir == Vector3.zero)
			return false;
		coolDown = 1f / data.newSecondProp[upgrade2Level];
		if (ammo > 0)
			ammo--;
		dir.z = 0f;
		Bullet bullet = (Bullet)Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent(typeof(Bullet));
		bullet.damage = data.newFirstProp[upgrade1Level];
		bullet.velocity = dir.normalized * bulletSpeed;
		return true;
	}

	public virtual void SaveAmmo()
	{
		PlayerPrefs.SetInt("gunAmmo" + data.index, ammo);
	}
}
