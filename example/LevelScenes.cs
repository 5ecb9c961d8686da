public static partial class Scenes
{
	static void BuildLevelSelect() { }
	static void BuildUpgrade() { }
	static void BuildPay() { }
	static void BuildOption() { }
	static void BuildMainGame() { }
	static void BuildTest() { }
}
