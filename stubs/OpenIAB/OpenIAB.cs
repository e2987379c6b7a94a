// Stand-in for the OpenIAB billing plug-in (OnePF): not the plug-in's code, and it takes no
// payment. init reports billing as supported; a purchase is answered on a later frame by the
// OpenIABEventManager in the scene, always unpaid (purchaseFailedEvent, code 1: cancelled). Only
// the tests (InternalsVisibleTo) can set another answer, through OpenIAB.testAnswer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace OnePF
{
    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public enum OptionsVerifyMode { VERIFY_SKIP }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public SearchStrategy storeSearchStrategy;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys;
    }

    public class Inventory { }

    public class Purchase
    {
        public string Sku { get; internal set; }

        public override string ToString() { return "Purchase " + Sku; }
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public static class OpenIAB
    {
        // For the tests alone: the answer to the next purchase, used once; 0 pays it, another
        // value fails it with that code. Unset, the purchase ends unpaid.
        internal static int? testAnswer;

        static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();

        public static void mapSku(string sku, string storeName, string storeSku) { storeSkus[sku] = storeSku; }

        public static void init(Options options) { OpenIABEventManager.BillingSupported(); }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            int? answer = storeSkus.ContainsKey(sku) ? testAnswer : 4;
            testAnswer = null;
            OpenIABEventManager manager = UnityEngine.Object.FindObjectOfType<OpenIABEventManager>();
            manager.StartCoroutine(manager.Answer(sku, answer));
        }
    }

    // On an object of the scene, as the plug-in's own manager is.
    public class OpenIABEventManager : MonoBehaviour
    {
        // The plug-in raises all eight; the stand-in only those of the calls that the game makes.
#pragma warning disable CS0067
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

        internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

        internal IEnumerator Answer(string sku, int? answer)
        {
            yield return null;
            if (answer == 0)
            {
                if (purchaseSucceededEvent != null) purchaseSucceededEvent(new Purchase { Sku = sku });
            }
            else if (purchaseFailedEvent != null)
            {
                purchaseFailedEvent(answer ?? 1, answer == null ? "Purchase cancelled: the billing stand-in takes no payment" : "Store answered " + answer + " for " + sku);
            }
        }
    }
}
