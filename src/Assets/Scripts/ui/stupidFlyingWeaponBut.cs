using UnityEngine;

// A weapon button of the in-game panel: it flies between its hidden and shown places by GuiManager.weaponButFlyRate.
public class stupidFlyingWeaponBut : MonoBehaviour
{
	public Gun myGun;
	public Vector3 hidePos;
	public Vector3 showPos;

	public virtual void Update()
	{
		transform.position = Vector3.Lerp(hidePos, showPos, GuiManager.weaponButFlyRate);
	}
}
