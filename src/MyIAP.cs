/*
 * Thin UI bridge passing product purchases and restores to the purchase plugin.
 */
using UnityEngine;


public class MyIAP : MonoBehaviour {
    
    public void MyBuyProduct(string prod)
    {
        IAPPlugin.BuyProduct(prod);
    }

    public void Restore()
    {
        IAPPlugin.RestorePurchases();
    }
}
