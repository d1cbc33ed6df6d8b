using UnityEngine;
using System.Text.RegularExpressions;
using SimpleSQL;

namespace SIS
{
    // This script listens for In App purchasing events and reacts to returned results. Use as a reference for how you can respond to
    // In App Purchasing events made through the IAPManager class.
    public class IAPListener : MonoBehaviour
    {
        void OnEnable()
        {
            // Subscribe to the successful purchase event. This event happens when a purchase is successfully verfied and executed
            IAPManager.purchaseSucceededEvent += HandleSuccessfulPurchase;
            // Subscribe to the failed purchase event. This event happens when a purchase fails. Receives the error message as a string
            IAPManager.purchaseFailedEvent += HandleFailedPurchase;
            // Subscribe to the shop item selected event. This event occures when an item is selected in the shop like a skin item.
            ShopManager.itemSelectedEvent += HandleSelectedItem;
            // Subscribe to the shop item deselected event. This event occures when an item is deselected in the shop like a skin item.
            ShopManager.itemDeselectedEvent += HandleDeselectedItem;
        }

        /// <summary>
        /// Each removal must match a subscription in OnEnable; a leftover static handler would run
        /// again after re-enabling, granting a purchase twice.
        /// </summary>
        void OnDisable()
        {
            // Always unsubscribe from events on disable to prevent memory leaks
            IAPManager.purchaseSucceededEvent -= HandleSuccessfulPurchase;
            IAPManager.purchaseFailedEvent -= HandleFailedPurchase;
            ShopManager.itemSelectedEvent -= HandleSelectedItem;
            ShopManager.itemDeselectedEvent -= HandleDeselectedItem;
        }

        /// <summary>
        /// The count persists in PlayerPrefs; a missing key starts it at 1.
        /// </summary>
        public void IncrementPurchaseCount()
        {
            if (PlayerPrefs.HasKey("PurchaseCount"))
            {
                int purchaseCount = PlayerPrefs.GetInt("PurchaseCount");
                purchaseCount++;
                PlayerPrefs.SetInt("PurchaseCount", purchaseCount);
            }

            else
            {
                PlayerPrefs.SetInt("PurchaseCount", 1);
            }
        }

        /// <summary>
        /// Returns 0 when no purchase has been recorded yet.
        /// </summary>
        public int GetPurchaseCount()
        {
            if (!PlayerPrefs.HasKey("PurchaseCount"))
            {
                return 0;
            }

            else
            {
                return PlayerPrefs.GetInt("PurchaseCount");
            }
        }
        // Handle the success events here. Called after a purchase has been confirmed and processed. Receives a string with the product id
        // of the purchased item.
        public void HandleSuccessfulPurchase(string id)
        {
            // You can do what you need to here. Just showing the debug log for testing purposes
            if (IAPManager.isDebug)
            {
                Debug.Log("IAPListener reports: HandleSuccessfulPurchase: " + id);
            }

            // The flag is set before logging, so the event is logged once per PlayerPrefs store.
            string firstPurchaseCheck = "FirstPurchase";

            if (!PlayerPrefs.HasKey(firstPurchaseCheck))
            {
                PlayerPrefs.SetInt(firstPurchaseCheck, 1);
                KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Progress - First Purchase", new System.Collections.Generic.Dictionary<string, string>
                {
                     { "Origin", "STORE_PANEL" }
                 });
            }

            // Every confirmed id counts here, including the ad removal and ids the switch does not
            // handle.
            IncrementPurchaseCount();

            // The count was already incremented, so this matches exactly on the fourth purchase (3
            // becomes 4); the flag stops a repeat.
            if (GetPurchaseCount() == 4)
            {
                if (!PlayerPrefs.HasKey("af_4plus_purchaser"))
                {
                    AppsFlyer.trackRichEvent("af_4plus_purchaser", new System.Collections.Generic.Dictionary<string, string>());
                    PlayerPrefs.SetInt("af_4plus_purchaser", 1);
                }
            }

            // Requires an active object named "UIManager" in the loaded scene.
            UIManager uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();


            // Unmatched ids grant nothing but still play the sound and refresh the coin text.
            switch (id)
            {
                case "com.telvanex.apollo14.coinsp1":
                    DBManager.IncreaseFunds("coins", 250);

                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Progress - Purchase Coins", new System.Collections.Generic.Dictionary<string, string>
                {
                     { "Origin", "STORE_PANEL" }
                 });

                    break;
                case "com.telvanex.apollo14.coinsp2":
                    DBManager.IncreaseFunds("coins", 800);

                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Progress - Purchase Coins", new System.Collections.Generic.Dictionary<string, string>
                {
                     { "Origin", "STORE_PANEL" }
                 });

                    break;
                case "com.telvanex.apollo14.coinsp3":
                    DBManager.IncreaseFunds("coins", 3000);

                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Progress - Purchase Coins", new System.Collections.Generic.Dictionary<string, string>
                {
                     { "Origin", "STORE_PANEL" }
                 });

                    break;
                case "com.telvanex.apollo14.coinsp4":
                    DBManager.IncreaseFunds("coins", 9000);

                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Progress - Purchase Coins", new System.Collections.Generic.Dictionary<string, string>
                {
                     { "Origin", "STORE_PANEL" }
                 });

                    break;
                case "com.telvanex.apollo14.coinsp5":
                    DBManager.IncreaseFunds("coins", 21000);

                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("Progress - Purchase Coins", new System.Collections.Generic.Dictionary<string, string>
                {
                     { "Origin", "STORE_PANEL" }
                 });

                    // Sent only for the largest coin pack, once per PlayerPrefs store.
                    if (!PlayerPrefs.HasKey("af_whale"))
                    {
                        AppsFlyer.trackRichEvent("af_whale", new System.Collections.Generic.Dictionary<string, string>());
                        PlayerPrefs.SetInt("af_whale", 1);
                    }
                    break;
                // This id grants no coins; it removes the banner and hides the ads setting check.
                case "com.telvanex.apollo14.coinsp6":
                    uiManager.RestorePurchasesBlank.SetActive(true);
                    uiManager.AdManager.bannerView.Destroy();
                    uiManager.TurnOffAdsSettingCheck.GetComponent<CanvasGroup>().alpha = 0;
                    break;
            }

            // soundClips must hold at least 14 entries for index 13.
            uiManager.SoundManagerTwo.source.PlayOneShot(uiManager.SoundManagerTwo.soundClips[13]);

            TMPro.TextMeshProUGUI coinText = GameObject.Find("CoinText").GetComponent<TMPro.TextMeshProUGUI>();

            // Above 99,999 the text gains a digit, for example "100,000", so the font shrinks from
            // 36 to 30.
            if (DBManager.GetFunds("coins") > 99999)
            {
                coinText.fontSize = 30;
            }
            else
            {
                coinText.fontSize = 36;
            }
            // Reads the funds again so the display includes the amount just granted.
            coinText.SetText(string.Format("{0:n0}", DBManager.GetFunds("coins")));
        }

        private void ShowMessage(string text)
        {
        }


        // Shows the error message of a failed purchase in the shop
        void HandleFailedPurchase(string error)
        {
            // Without a shop instance the error is dropped and nothing is shown.
            if (ShopManager.GetInstance())
            {
                ShopManager.ShowMessage(SplitCamelCase(error));
            };
        }

        /// <summary>
        /// A space goes only before a capital that follows a lowercase letter: "PurchaseFailed"
        /// becomes "Purchase Failed", "IAPError" stays unchanged.
        /// </summary>
        public string SplitCamelCase(string input)
        {
            return Regex.Replace(input, "(?<=[a-z])([A-Z])", " $1", RegexOptions.Compiled);
        }

        // You can do what you need to here. Just showing the debug log for testing purposes
        void HandleSelectedItem(string id)
        {
            // Selections are only logged when IAP debugging is on.
            if (IAPManager.isDebug)
            {
                Debug.Log("Selected: " + id);
            }
        }

        // You can do what you need to here. Just showing the debug log for testing purposes
        void HandleDeselectedItem(string id)
        {
            if (IAPManager.isDebug)
            {
                Debug.Log("Deselected: " + id);
            }
        }
    }
}
