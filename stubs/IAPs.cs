// Stand-in for the in-app billing service behind IAPs: every purchase answers unpaid and grants
// nothing.
using UnityEngine;

public class IAPs
{
    public static readonly IAPs Instance = new IAPs();

    public void Purchase_Consumable(string id) { Debug.Log("Billing: consumable " + id + " not paid"); }
    public void Purchase_NonConsumable(string id) { Debug.Log("Billing: non-consumable " + id + " not paid"); }
    public void TestPurchase() { Debug.Log("Billing: test purchase not paid"); }
}
