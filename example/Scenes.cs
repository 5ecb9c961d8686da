/*
 * Builds one named scene: Build resets the shared layout slot and calls that scene's builder, and
 * the helpers here create objects, components, blank textures, groups and screen-placed GUI
 * elements for the builders in every part of this class.
 */
using System;
using UnityEngine;

// The scenes, built in code with the fewest objects their scripts need, plain sample data and blank placeholders.
// A GUI element is named after the field that holds it and has its own place on the 480x320 screen.
public static partial class Scenes
{
	/// <summary>
	/// Every name here has a case in Build; "menu" builds nothing.
	/// </summary>
	public static readonly string[] names = { "start", "menu", "levelselect", "upgrade", "pay", "option", "maingame", "test" };

	/// <summary>
	/// Next layout slot; Place reads and advances it, Build resets it.
	/// </summary>
	static int slot;

	public static void Build(string name)
	{
		slot = 0;
		switch (name)
		{
			case "start": BuildStart(); break;
			case "menu": break;
			case "levelselect": BuildLevelSelect(); break;
			case "upgrade": BuildUpgrade(); break;
			case "pay": BuildPay(); break;
			case "option": BuildOption(); break;
			case "maingame": BuildMainGame(); break;
			case "test": BuildTest(); break;
			// Any other name throws instead of leaving an empty scene.
			default: throw new ArgumentException("no scene " + name);
		}
	}

	static GameObject Obj(string name, Component parent = null)
	{
		GameObject go = new GameObject(name);
		// Unity's null test on the component; without a parent the object stays at the root.
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, Component parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// The next free place: seven columns of 60x20 pixels, from the top of the screen down.
	static void Place(GUIElement e, float width, float height)
	{
		// Worked for slot 9 on a 480x320 screen: column 9 % 7 = 2 gives x = 120 / 480 = 0.25, row
		// 9 / 7 = 1 gives y = 280 / 320 = 0.875.
		e.transform.position = new Vector3(slot % 7 * 60f / Screen.width, (300f - slot / 7 * 20f) / Screen.height, 0f);
		e.pixelInset = new Rect(0f, 0f, width, height);
		slot++;
	}

	static GUITexture Tex(string name, Component parent = null, float width = 56f, float height = 18f)
	{
		GUITexture t = Add<GUITexture>(name, parent);
		t.texture = Blank(name);
		Place(t, width, height);
		return t;
	}

	static GUIText Text(string name, Component parent = null, string text = "")
	{
		GUIText t = Add<GUIText>(name, parent);
		t.text = text;
		Place(t, 56f, 18f);
		return t;
	}

	static GUITexture[] Texs(string name, int count, Component parent = null)
	{
		GUITexture[] list = new GUITexture[count];
		for (int i = 0; i < count; i++)
			list[i] = Tex(name + "[" + i + "]", parent);
		return list;
	}

	static Texture Blank(string name)
	{
		return new Texture(name);
	}

	static Texture[] Blanks(string name, int count)
	{
		Texture[] list = new Texture[count];
		for (int i = 0; i < count; i++)
			list[i] = Blank(name + "[" + i + "]");
		return list;
	}

	static GameObject Group(string name, bool active)
	{
		GameObject go = new GameObject(name);
		// Groups are never parented and start in the given state.
		go.active = active;
		return go;
	}

	static void BuildStart()
	{
		ChangeScene s = Add<ChangeScene>("ChangeScene");
		// Ten starting ammo counts, one per gun; the -1 for gun 0 is the value Gun's ammo field
		// marks as endless.
		s.intiAmmo = new int[] { -1, 300, 200, 150, 120, 100, 80, 60, 40, 20 };
		s.thankYouText = "Thank you for playing!";
		GameObject langSelectGroup = Group("langSelectGroup", true);
		s.langSelectGroup = langSelectGroup;
		s.englishBut = Tex("englishBut", langSelectGroup.transform);
		s.chineseBut = Tex("chineseBut", langSelectGroup.transform);
		GameObject welcomeGroup = Group("welcomeGroup", false);
		s.welcomeGroup = welcomeGroup;
		Text("welcomeText", welcomeGroup.transform, s.thankYouText).gameObject.active = false;
	}
}
