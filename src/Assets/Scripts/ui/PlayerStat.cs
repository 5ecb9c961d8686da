using UnityEngine;

// The shield shown on the HUD.
public class PlayerStat : MonoBehaviour
{
	public GUIText shieldText;

	public virtual void Start()
	{
		ReNewGUI();
	}

	public virtual void ReNewGUI()
	{
		shieldText.text = (int)Player.shield + "/" + (int)Player.maxShield;
	}
}
