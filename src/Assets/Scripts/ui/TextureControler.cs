using UnityEngine;

// A HUD button's look: pushed for a number of frames, then unpushed again.
public class TextureControler : MonoBehaviour
{
	public Texture[] unPushedTexture;
	public Texture[] pushedTexture;
	public int pushedFrames;

	public virtual void BePushed()
	{
		BePushed(1);
	}

	public virtual void BePushed(int frames)
	{
		pushedFrames = frames;
		((GUITexture)GetComponent(typeof(GUITexture))).texture = pushedTexture[0];
	}

	public virtual void LateUpdate()
	{
		if (pushedFrames > 0)
		{
			pushedFrames--;
			if (pushedFrames == 0)
				((GUITexture)GetComponent(typeof(GUITexture))).texture = unPushedTexture[0];
		}
	}
}
