// Stand-in for the store billing service: every purchase answers unpaid, and none completes.
using UnityEngine;

public class Purchaser
{
    public static readonly Purchaser Instance = new Purchaser();

    public void BuyProductID(int productIndex)
    {
        Debug.Log("Purchase " + AdsManager.Instance.productIds[productIndex].id + ": unpaid");
    }
}
