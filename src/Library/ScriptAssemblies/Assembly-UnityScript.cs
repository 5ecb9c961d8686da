/*
 * Unity behaviours for a weapon upgrade screen, plus a small XML save test. WeaponIcon places each
 * icon along a scroll animation by sampling that animation at a time derived from the shared
 * UpgradeManager.iconpos, wrapping around UpgradeManager.iconCount. WeaponPriceChangeLite and
 * WeaponPropChangeLite overwrite the per-level price and property tables of a StandardWeaponData
 * in Start, using linear start-plus-step formulas. XML writes one serialized UserData record ten
 * times into a file under the persistent data path, reads ten lines back into myData, and shows
 * some of them through OnGUI buttons.
 */
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class WeaponIcon : UnityEngine.MonoBehaviour
{
	public UnityEngine.AnimationState myAnimState;
	public int myindex;
	public UnityEngine.GameObject guninfo;
	public UnityEngine.GameObject chield;
	[System.NonSerialized]
	public static float foo;
	public UnityEngine.GUITexture ch_texture;
	public UnityEngine.GUITexture this_texture;

	public WeaponIcon()
	{
	}

	public virtual void Start()
	{
		// Needs an animation clip named "weaponIconScroll" and an assigned chield. Speed 0 stops
		// the clip from advancing, so Update alone sets its time.
		this.myAnimState = this.animation["weaponIconScroll"];
		this.myAnimState.speed = 0;
		this.ch_texture = (UnityEngine.GUITexture)this.chield.GetComponent(typeof(UnityEngine.GUITexture));
		this.this_texture = (UnityEngine.GUITexture)this.GetComponent(typeof(UnityEngine.GUITexture));
	}

	public virtual void Update()
	{
		// Offset of this icon from the scroll position, wrapped once into about [-count/2,
		// count/2]. Example: iconCount 10, iconpos 1, myindex 9 gives -8, which is below -5, so 10
		// is added to give 2; then 2/5 + 0.5 = 0.9, and the clip is sampled at 90% of its length.
		WeaponIcon.foo = UpgradeManager.iconpos - this.myindex;

		if (!(WeaponIcon.foo >= (UpgradeManager.iconCount * -0.5f)))
		{
			WeaponIcon.foo += UpgradeManager.iconCount;
		}
		else
		{
			if (!(WeaponIcon.foo <= (UpgradeManager.iconCount * 0.5f)))
			{
				WeaponIcon.foo -= UpgradeManager.iconCount;
			}
		}

		WeaponIcon.foo /= 5;
		WeaponIcon.foo += 0.5f;

		// Clamping to 0.01..0.99 keeps the sampled time strictly inside the clip. Offsets beyond
		// ±2.45 icons all land on these ends.
		if (!(WeaponIcon.foo >= 0.01f))
		{
			WeaponIcon.foo = 0.01f;
		}
		else
		{
			if (!(WeaponIcon.foo <= 0.99f))
			{
				WeaponIcon.foo = 0.99f;
			}
		}

		this.myAnimState.time = this.myAnimState.length * WeaponIcon.foo;

		// Copies this icon's colour to the child's texture each frame while the child is active.
		// ch_texture must already have been fetched in Start.
		if (this.chield && this.chield.active)
		{
			this.ch_texture.color = this.this_texture.color;
		}
	}

	public virtual void OnMouseDown()
	{
		// guninfo is shown only while the mouse button is held down on this icon.
		if (this.guninfo)
		{
			this.guninfo.transform.active = true;
		}
	}

	public virtual void OnMouseUp()
	{
		if (this.guninfo)
		{
			this.guninfo.transform.active = false;
		}
	}

	public virtual void Main()
	{
	}
}

[System.Serializable]
public class WeaponPriceChangeLite : UnityEngine.MonoBehaviour
{
	public StandardWeaponData changeTarget;
	public UnityEngine.Vector2 startPrice;
	public UnityEngine.Vector2 addPrice;
	/// <summary>
	/// Level index from which a price's x is set to -1. It defaults to 10.
	/// </summary>
	public int fromThisLevelCantUseMoney;
	public int i;

	public WeaponPriceChangeLite()
	{
		this.fromThisLevelCantUseMoney = 10;
	}

	public virtual void Start()
	{
		// Starting at 1 leaves entry 0 as it was. Example: startPrice (100,0) and addPrice (50,0)
		// give (250,0) at index 3. From fromThisLevelCantUseMoney on, only x is replaced by -1,
		// and y keeps its formula value.
		this.i = 1;
		while (this.i < this.changeTarget.firstUpgradePrice.Length)
		{
			this.changeTarget.firstUpgradePrice[this.i] = this.startPrice + (this.addPrice * this.i);

			if (this.i >= this.fromThisLevelCantUseMoney)
			{
				this.changeTarget.firstUpgradePrice[this.i].x = -1;
			}
			this.i++;
		}

		this.i = 1;
		while (this.i < this.changeTarget.secondUpgradePrice.Length)
		{
			this.changeTarget.secondUpgradePrice[this.i] = this.startPrice + (this.addPrice * this.i);

			if (this.i >= this.fromThisLevelCantUseMoney)
			{
				this.changeTarget.secondUpgradePrice[this.i].x = -1;
			}
			this.i++;
		}
	}

	public virtual void Main()
	{
	}
}

[System.Serializable]
public class WeaponPropChangeLite : UnityEngine.MonoBehaviour
{
	public StandardWeaponData changeTarget;
	public float startProp1;
	public float addProp1;
	public float startProp2;
	public float addProp2;
	public string str11;
	public string str12;
	public string str21;
	public string str22;
	public int i;

	public WeaponPropChangeLite()
	{
	}

	public virtual void Start()
	{
		// Starts at 0 and takes its length from the price arrays, so newFirstProp and
		// firstUpgradeInfo must be at least that long. Example: startProp1 1.5 and addProp1 0.5
		// give 2.5 at index 2, and the info text is str11, then 2.5, then str12.
		this.i = 0;
		while (((this.i < this.changeTarget.firstUpgradePrice.Length)))
		{
			this.changeTarget.newFirstProp[this.i] = this.startProp1 + (this.addProp1 * this.i);
			this.changeTarget.firstUpgradeInfo[this.i] = (str11) + (this.changeTarget.newFirstProp[this.i]) + (str12);
			this.i++;
		}

		this.i = 0;
		while (((this.i < this.changeTarget.secondUpgradePrice.Length)))
		{
			this.changeTarget.newSecondProp[this.i] = this.startProp2 + (this.addProp2 * this.i);
			this.changeTarget.secondUpgradeInfo[this.i] = (str21) + (this.changeTarget.newSecondProp[this.i]) + (str22);
			this.i++;
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Four-field record that is serialized to XML as the _iUser member of UserData.
/// </summary>
[System.Serializable]
public class TestData
{
	public string Test1;
	public string Test2;
	public float Test3;
	public int Test4;
}

[System.Serializable]
public class UserData
{
	public TestData _iUser;

	public UserData()
	{
		// A new UserData therefore always has a TestData to fill.
		this._iUser = new TestData();
	}
}

/// <summary>
/// Keeps one reusable UserData (tempData) that is filled, serialized to one line and written ten
/// times. saveState is shown as status text in OnGUI.
/// </summary>
[System.Serializable]
public class XML : UnityEngine.MonoBehaviour
{
	private string saveState;
	private string c1;
	private string c2;
	private float c3;
	private int c4;
	private string _FileLocation;
	private string _FileName;
	private object _data;
	public UserData[] myData;
	private UserData tempData;
	public int i;
	public int ShowData;
	public System.IO.StreamWriter streamWriter;
	public UnityEngine.GUISkin guiSkin;

	public XML()
	{
		this.saveState = "NONE";
		this._FileName = "TestData.xml";
		this.tempData = new UserData();
	}

	public virtual void Awake()
	{
		// Runs before Start, so _FileLocation is set before FirstSave builds the path.
		this._FileLocation = UnityEngine.Application.persistentDataPath;
	}

	public virtual void Start()
	{
		this.FirstSave();
	}

	/// <summary>
	/// Writes placeholder records only when the file does not exist yet. saveState becomes "FSave"
	/// after a write, or "Saved" if the file was already there.
	/// </summary>
	public virtual void FirstSave()
	{
		this.tempData._iUser.Test1 = "?";
		this.tempData._iUser.Test2 = "?";
		this.tempData._iUser.Test3 = 0;
		this.tempData._iUser.Test4 = 0;

		System.IO.FileInfo theSourceFile = new System.IO.FileInfo(((this._FileLocation) + ("/")) + (this._FileName));

		if (!theSourceFile.Exists)
		{
			this.streamWriter = theSourceFile.CreateText();
			this._data = this.SerializeObject(this.tempData);
			this.i = 0;

			// Writes the same serialized text ten times. Load reads exactly ten lines and expects
			// one XML document per line.
			while (((this.i < 10)))
			{
				this.streamWriter.WriteLine(this._data);
				this.i++;
			}

			this.saveState = "FSave";
			this.streamWriter.Close();
		}
		else
		{
			this.saveState = "Saved";
		}
	}

	public virtual void Save(string sc1, string sc2, float sc3, int sc4)
	{
		this.tempData._iUser.Test1 = sc1;
		this.tempData._iUser.Test2 = sc2;
		this.tempData._iUser.Test3 = sc3;
		this.tempData._iUser.Test4 = sc4;

		System.IO.FileInfo theSourceFile = new System.IO.FileInfo(((this._FileLocation) + ("/")) + (this._FileName));
		// CreateText replaces any existing content, so every Save rewrites all ten lines.
		System.IO.StreamWriter writer = theSourceFile.CreateText();
		this._data = this.SerializeObject(this.tempData);
		this.i = 0;

		while (((this.i < 10)))
		{
			writer.WriteLine(this._data);
			this.i++;
		}

		this.saveState = "Saved";
		writer.Close();
	}

	public virtual void Load()
	{
		// myData must already hold at least ten entries, because Load assigns indices 0 to 9
		// without resizing the array.
		System.IO.StreamReader reader = System.IO.File.OpenText(((this._FileLocation) + ("/")) + (this._FileName));
		this.i = 0;

		while (((this.i < 10)))
		{
			this._data = reader.ReadLine();
			this.myData[this.i] = (UserData)this.DeserializeObject((string)this._data);
			this.i++;
		}

		reader.Close();
	}

	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = this.guiSkin;

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f, 160f, 150f, 50f), "save"))
		{
			this.Save("Test1", "测试2", 1.23f, 50);
		}

		if (UnityEngine.GUI.Button(new UnityEngine.Rect(160f, 160f, 150f, 50f), "load"))
		{
			this.Load();
			this.ShowData = 1;
		}

		// The labels read myData entries 0 to 4, which is why ShowData is set to 1 only after
		// Load.
		if (this.ShowData == 1)
		{
			UnityEngine.GUI.Label(new UnityEngine.Rect(10f, 210f, 50f, 25f), this.myData[0]._iUser.Test1);
			UnityEngine.GUI.Label(new UnityEngine.Rect(60f, 210f, 50f, 25f), this.myData[0]._iUser.Test2);
			UnityEngine.GUI.Label(new UnityEngine.Rect(110f, 210f, 50f, 25f), this.myData[0]._iUser.Test3 + string.Empty);
			UnityEngine.GUI.Label(new UnityEngine.Rect(160f, 210f, 50f, 25f), this.myData[0]._iUser.Test4 + string.Empty);
			UnityEngine.GUI.Label(new UnityEngine.Rect(10f, 235f, 50f, 25f), this.myData[1]._iUser.Test1);
			UnityEngine.GUI.Label(new UnityEngine.Rect(60f, 260f, 50f, 25f), this.myData[2]._iUser.Test2);
			UnityEngine.GUI.Label(new UnityEngine.Rect(110f, 285f, 50f, 25f), this.myData[3]._iUser.Test3 + string.Empty);
			UnityEngine.GUI.Label(new UnityEngine.Rect(160f, 310f, 50f, 25f), this.myData[4]._iUser.Test4 + string.Empty);
		}

		UnityEngine.GUI.Label(new UnityEngine.Rect(170f, 170f, 150f, 50f), this.saveState + string.Empty);
	}

	public virtual string UTF8ByteArrayToString(byte[] characters)
	{
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return constructedString;
	}

	public virtual byte[] StringToUTF8ByteArray(string pXmlString)
	{
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}

	public virtual string SerializeObject(object pObject)
	{
		string XmlizedString = null;
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		// The serializer is always built for UserData, whatever the runtime type of pObject.
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UserData));
		System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// BaseStream is the memory stream that was passed to the writer, and its bytes are decoded
		// as UTF-8.
		memoryStream = ((System.IO.MemoryStream)xmlTextWriter.BaseStream);
		XmlizedString = this.UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}

	public virtual object DeserializeObject(string pXmlizedString)
	{
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UserData));
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(this.StringToUTF8ByteArray(pXmlizedString));
		System.Xml.XmlTextReader xmlTextReader = new System.Xml.XmlTextReader(memoryStream);
		// With no resolver, external resources referenced by the XML are not fetched while
		// reading.
		xmlTextReader.XmlResolver = null;
		return xs.Deserialize(xmlTextReader);
	}

	public virtual void Main()
	{
	}
}

[System.Serializable]
public class test : UnityEngine.MonoBehaviour
{
	public string str;

	public test()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
