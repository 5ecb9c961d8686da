/*
 * Builds the test scene: one object per test script, each given only the fields it reads, such as
 * ten empty save slots for XML, clip lengths for the animation tests, a direction, and a random
 * range of 3 to 8.
 */
using UnityEngine;

// The developer test scene: the XML save and load screen and the test scripts.
public static partial class Scenes
{
	static void BuildTest()
	{
		XML xml = Add<XML>("XML");
		xml.myData = new UserData[10];
		xml.guiSkin = new GUISkin();
		AnimationTest animationTest = Add<AnimationTest>("AnimationTest");
		animationTest.gameObject.AddComponent<Animation>()["test"].length = 2f;
		animationTest.animationTime = 0.75f;
		AnimControl animControl = Add<AnimControl>("AnimControl");
		// Body and arm objects are children of AnimControl, each with its own clip.
		animControl.shentiTF = Obj("shenti", animControl).transform;
		animControl.shentiTF.gameObject.AddComponent<Animation>()["walk"].length = 2f;
		animControl.shentiAnimName = "walk";
		animControl.geboTF = Obj("gebo", animControl).transform;
		animControl.geboTF.gameObject.AddComponent<Animation>()["aim"].length = 0.5f;
		animControl.geboAnimName = "aim";
		Add<DirTest>("DirTest").dir = new Vector3(1f, 1f, 0f);
		RandomTest randomTest = Add<RandomTest>("RandomTest");
		randomTest.min = 3;
		randomTest.max = 8;
		Add<TestRigidbody>("TestRigidbody");
		Add<YieldTest>("YieldTest");
		Add<Array>("Array");
		Add<FireTestTrigger>("FireTestTrigger");
		Add<test>("test");
	}
}
