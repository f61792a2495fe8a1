/*
 * Sells picodollar packs through OpenIAB on Android. Start maps the pack SKUs to the Google store
 * and initialises billing with purchase verification, and BuyPackPicos starts a purchase from a
 * pack number. On a successful purchase, the SKU decides how many picodollars go into
 * MonederoTienda, the purchase is consumed and a localized alert reports the amount. Purchase and
 * consume failures show a localized error alert, and the other events are only logged.
 */
using UnityEngine;

public class OpenIABManager : MonoBehaviour
{
    /// <summary>
    /// Picodollars credited for the matching pack SKU in OnPurchaseSucceededEvent.
    /// </summary>
    const int PACK1PICOS = 800;
    const int PACK2PICOS = 2000;
    const int PACK3PICOS = 3500;
    const int PACK4PICOS = 5000;

    /// <summary>
    /// The same strings serve as the app's product names and, through mapSku, as the Google store
    /// IDs.
    /// </summary>
    public const string SKU_PACK_1 = "beakpack1";
    public const string SKU_PACK_2 = "beakpack2";
    public const string SKU_PACK_3 = "beakpack3";
    public const string SKU_PACK_4 = "beakpack4";

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so a disabled or destroyed object no
    /// longer receives OpenIAB events.
    /// </summary>
    private void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumeSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumeFailedEvent;
    }

    private void OnDisable()
    {
        // Remove all event handlers
        OpenIABEventManager.billingSupportedEvent -= OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumeSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumeFailedEvent;
    }

	// Use this for initialization
	void Start () {	

        //Map your product names to platforms specific id.

        OnePF.OpenIAB.mapSku(SKU_PACK_1, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_PACK_1);
        OnePF.OpenIAB.mapSku(SKU_PACK_2, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_PACK_2);
        OnePF.OpenIAB.mapSku(SKU_PACK_3, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_PACK_3);

        OnePF.Options options = new OnePF.Options();

        options.checkInventory = false;

        // Which store to use when multiple stores installed
        options.prefferedStoreNames = new string[] { OnePF.OpenIAB_Android.STORE_GOOGLE };

        // Stores which are supported
        options.availableStoreNames = new string[] {
           OnePF.OpenIAB_Android.STORE_GOOGLE
        };
        // When several stores are present, the installer store is tried first, then the best
        // match. Only the Google store is listed as available and preferred.
        options.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;

        // Purchases are verified using the public key registered for the Google store below.
        options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_EVERYTHING;

        options.storeKeys.Add(OnePF.OpenIAB_Android.STORE_GOOGLE, "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER");
        
        // Billing becomes usable after init, and the outcome arrives through billingSupportedEvent
        // or billingNotSupportedEvent.
        OnePF.OpenIAB.init(options);
	}

    #region OpenIAB Events

    private void OnBillingSupportedEvent()
    {
        Debug.Log("OnBillingSupportedEvent");
    }

    private void OnBillingNotSupportedEvent(string result)
    {
        Debug.Log("OnBillingNotSupportedEvent" + result);
    }

    private void OnQueryInventorySucceededEvent(OnePF.Inventory inventory)
    {
        Debug.Log("OnQueryInventorySucceededEvent");
    }

    private void OnQueryInventoryFailedEvent(string result)
    {
        Debug.Log("OnQueryInventoryFailedEvent");
    }

    private void OnPurchaseSucceededEvent(OnePF.Purchase purchase)
    {
        Debug.Log("OnPurchaseSucceededEvent" + purchase.Sku);

        // Stays 0 when the SKU matches no pack, so the alert below then reports 0.
        int picoAdded = 0;

        if (purchase.Sku == SKU_PACK_1)
        {
            MonederoTienda.Instance.InsertPicos(PACK1PICOS);
            picoAdded = PACK1PICOS;
        }
        else if (purchase.Sku == SKU_PACK_2)
        {
            MonederoTienda.Instance.InsertPicos(PACK2PICOS);
            picoAdded = PACK2PICOS;
        }
        else if (purchase.Sku == SKU_PACK_3)
        {
            MonederoTienda.Instance.InsertPicos(PACK3PICOS);
            picoAdded = PACK3PICOS;
        }
        else if (purchase.Sku == SKU_PACK_4)
        {
            MonederoTienda.Instance.InsertPicos(PACK4PICOS);
            picoAdded = PACK4PICOS;
        }
        else
            Debug.Log("Error: Compra que no corresponde a ninguna sku.");      

        // Consuming the purchase lets the same pack be bought again. It runs whatever the SKU, and
        // its outcome arrives in OnConsumeSucceededEvent or OnConsumeFailedEvent.
        OnePF.OpenIAB.consumeProduct(purchase);

        string bodyString = DradaniaLocalizator.Instance.GetLocalizedString("shop.successBody");
        string titleString = DradaniaLocalizator.Instance.GetLocalizedString("shop.successTitle");

        // The localized body has a format slot for the amount, for example 2000 for beakpack2.
        string finalMessage = string.Format(bodyString, picoAdded);

        MyAlert.CreateAlert(titleString, finalMessage, null);
    }

    /// <summary>
    /// Shows the localized "shop.completar" message; the error code and text are only logged.
    /// </summary>
    private void OnPurchaseFailedEvent(int number, string error)
    {
        Debug.Log("OnPurchaseFailedEvent" + error);
        MyAlert.CreateAlert("Error", DradaniaLocalizator.Instance.GetLocalizedString("shop.completar"), null);
    }

    private void OnConsumeSucceededEvent(OnePF.Purchase purchase)
    {
        Debug.Log("OnConsumeSucceededEvent");
    }

    private void OnConsumeFailedEvent(string result)
    {
        Debug.Log("OnConsumeFailedEvent");
        MyAlert.CreateAlert("Error", DradaniaLocalizator.Instance.GetLocalizedString("shop.consumir"), null);
    }

    #endregion

    //Entrada del sistema
    public void BuyPackPicos(int packNumber)
    {
        // Pack numbers 1 to 4 map to beakpack1 to beakpack4, each with its own second argument
        // "Pack1" to "Pack4". Any other number is only logged.
        switch (packNumber)
        {
            case 1:
                OnePF.OpenIAB.purchaseProduct(SKU_PACK_1, "Pack1");
                break;

            case 2:
                OnePF.OpenIAB.purchaseProduct(SKU_PACK_2, "Pack2");
                break;

            case 3:
                OnePF.OpenIAB.purchaseProduct(SKU_PACK_3, "Pack3");
                break;

            case 4:
                OnePF.OpenIAB.purchaseProduct(SKU_PACK_4, "Pack4");
                break;

            default:
                Debug.Log("Pack incorrecto");
                break;
        }
    }
}
