/*
 * Runs a purchase screen showing either the money or the gem panel, chosen by the static type.
 * Update checks the quit rectangle first, then each button pair. A hit stores the amount to grant
 * in a static count, sets a pending flag and calls PayListener.instance.Pay with a code and a
 * callback. The callbacks add the count to the balance loaded from PlayerPrefs in Start, save it,
 * and clear the flag whether or not payment succeeded.
 */
using UnityEngine;

public class PayMg : MonoBehaviour {
	//购买付费项，默认付费方式为游戏币
	public static int unlock_level = 1;
	public static int unlock_gun = 1;
	public static int revive = 1;
	public static int recover = 1;
	
	public static int type = 0;//0为money、1为gem 

	public GUITexture quitBtn;
	public Vector2 touchpoint;
	
	//面板对象
	public GameObject gemPanel;
	public GameObject moneyPanel;
	//按钮对象
	public GUITexture[] buyGemBtns;
	public GUITexture[] buyMoneyBtns;
	
	//游戏币面板花费,4种一一对应
	public int[] usedGem;
	public int[] usedMoney;
	//游戏币与游戏币所能兑换的数量,4种一一对应
	public int[] getGem;
	public int[] getMoney;
	
	private Rect quitRect;
	/// <summary>
	/// Sized four, so buyGemBtns may hold at most four buttons, and buyMoneyBtns needs at least as
	/// many as buyGemBtns.
	/// </summary>
	private Rect[] gemRects = new Rect[4];
	private Rect[] moneyRects = new Rect[4];
	
	//用于识别用户身上带了多少钱
	private int money = 0;
	private int gem = 0;
	/// <summary>
	/// Pending flags block a second request of the same kind until its callback runs.
	/// </summary>
	static public bool gem_pay = false;
	static public int gem_count = 0;
	static public bool money_pay = false;
	static public int money_count = 0;

	// Use this for initialization
	void Start () {
		money = PlayerPrefs.GetInt("money");
		gem = PlayerPrefs.GetInt("gem");
		//得到退出按钮	
		quitRect = quitBtn.GetScreenRect();
		//先显示相应的面板
		if(type == 0)
		{
			moneyPanel.transform.active = true;
			gemPanel.transform.active = false;
		}
		else if(type == 1)
		{
			moneyPanel.transform.active = false;
			gemPanel.transform.active = true;
		}
		//得到各项按钮的矩形
		for(int i=0;i < buyGemBtns.Length;i++)
		{
			//gemPanel上的4个按钮矩形
			gemRects[i] = buyGemBtns[i].GetScreenRect();
			//moneyPanel上的4个按钮矩形
			moneyRects[i] = buyMoneyBtns[i].GetScreenRect();
		}
	}
	
	// Update is called once per frame
	void Update () {
		touchpoint = Input.mousePosition;
		if(Input.GetMouseButtonDown(0))
		{
			//退出此场景回到强化界面
			if(isinguirect(quitRect))
			{
				Application.LoadLevel("upgrade");
			}
			else
			{
				//付费的话，必须是付费面板active了才有效
				//is in when btn1 when clicked
				for(int i=0;i<buyGemBtns.Length;i++)
				{
					// A click only counts on the active panel, and the loop stops at the first
					// hit.
					if(isinguirect(gemRects[i]) && gemPanel.active && !gem_pay)
					{
						//记录此付费点数
						gem_pay = true;
						gem_count = getGem[i];
						// Gem buttons 0 to 3 send codes 3 to 6, and money buttons send 7 to 10;
						// for example, the second gem button sends 4.
						int code = 3 + i;
						PayListener.instance.Pay(code, buyGemResult);
						break;	
					}
					//is in when btn2 when clicked
					else if(isinguirect(moneyRects[i]) && moneyPanel.active && !money_pay)
					{
						//记录此付费点数
						money_pay = true;
						money_count = getMoney[i];
						int code = 7 + i;
						PayListener.instance.Pay(code, buyMoneyResult);
						break;
					}
				}//for
			}//else
		}//if
	}//update
	
	//付费回调函数 游戏币付费回调函数
	public void buyGemResult(bool result)
	{
		// On failure the count is kept but the flag still clears, so the next press overwrites it.
		if(result)
		{
			gem += gem_count;
			PlayerPrefs.SetInt("gem",gem);
			gem_count = 0;
		}
		gem_pay = false;
	}
	public void buyGemResult(int index ,bool result)
	{
		if(result)
		{
			gem += gem_count;
			PlayerPrefs.SetInt("gem",gem);
			gem_count = 0;
		}
		gem_pay = false;
	}
	
	//栗子付费回调函数
	public void buyMoneyResult(bool result)
	{
		if(result)
		{
			money += money_count;
			PlayerPrefs.SetInt("money",money);
			money_count = 0;
		}
		money_pay = false;
	}
	
	public void buyMoneyResult(int index ,bool result)
	{
		if(result)
		{
			money += money_count;
			PlayerPrefs.SetInt("money",money);
			money_count = 0;
		}
		money_pay = false;
	}
	
	bool isinguirect(Rect guirect)
    {
        return guirect.Contains(touchpoint);
    }
	
}
