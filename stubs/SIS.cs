// Stand-in for the Simple IAP System store (SIS): DBManager keeps the coin balance and the
// purchases in PlayerPrefs; the billing answers unpaid, so a buy raises purchaseFailedEvent, and
// only a test's own call (IAPManager.billingAnswersPaid) makes a buy succeed. ShopManager shows the
// message that it is given.
using System;
using UnityEngine;

namespace SIS
{
    public class IAPObject { }

    public static class DBManager
    {
        public static int GetFunds(string currency) => PlayerPrefs.GetInt("SIS-Funds-" + currency);

        public static void SetFunds(string currency, int amount)
        {
            PlayerPrefs.SetInt("SIS-Funds-" + currency, amount);
            PlayerPrefs.Save();
        }

        public static void IncreaseFunds(string currency, int amount) => SetFunds(currency, GetFunds(currency) + amount);

        public static bool isPurchased(string productId) => PlayerPrefs.GetInt("SIS-Purchased-" + productId) == 1;

        internal static void SetPurchase(string productId)
        {
            PlayerPrefs.SetInt("SIS-Purchased-" + productId, 1);
            PlayerPrefs.Save();
        }
    }

    public static class IAPManager
    {
        public static bool isDebug;
        public static event Action<string> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        /// <summary>Set by a test only: the billing then answers paid.</summary>
        public static bool billingAnswersPaid;

        public static void PurchaseProduct(string productId)
        {
            Debug.Log("Billing: buy " + productId);
            if (!billingAnswersPaid)
            {
                purchaseFailedEvent?.Invoke("PaymentDeclined");
                return;
            }
            DBManager.SetPurchase(productId);
            purchaseSucceededEvent?.Invoke(productId);
        }
    }

    public class ShopManager : MonoBehaviour
    {
        static ShopManager instance;
        public static event Action<string> itemSelectedEvent;
        public static event Action<string> itemDeselectedEvent;
        /// <summary>The message that the shop shows.</summary>
        public string message = string.Empty;

        void Awake() { instance = this; }

        public static ShopManager GetInstance() => instance;

        public static void ShowMessage(string text)
        {
            instance.message = text;
            Debug.Log("Shop: " + text);
        }
    }
}
