// Stand-in for the carrier billing SDK: billing is not here, so every payment answers unpaid.
// Only a test's own call may set answerForTests to make it answer paid.
using UnityEngine;

public class PayListener
{
	public delegate void OnPayResult(bool result);

	public static PayListener instance = new PayListener();

	public bool answerForTests;

	public virtual void Pay(int code, OnPayResult callback)
	{
		MonoBehaviour.print("Billing: pay point " + code + (answerForTests ? " paid" : " unpaid"));
		callback(answerForTests);
	}
}
