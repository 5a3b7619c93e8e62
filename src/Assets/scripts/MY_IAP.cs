/*
 * Tracks whether the single non-consumable product has been bought, and turns ads off once it has.
 * Check compares the product ID stored in PlayerPrefs with the current one and initialises the
 * store only when they differ. Get_Products must finish before BUY acts; its callback also
 * restores a matching purchase found among items already bought. A purchase or restore goes
 * through Save_Purchase, which stores the ID, sets the flag and hides ads. Delete_Purchase
 * reverses all three.
 */
using UnityEngine;
using Prime31;

public class MY_IAP : MonoBehaviour {

    public static bool iap_purchased = false;

    public static void Check()
    {        
        // A stored match sets the flag without contacting the store.
        if (PlayerPrefs.GetString("google_purchase", string.Empty) == client_ID.Get_GoogleProductID()) iap_purchased = true;

        if (iap_purchased) werbung.Show_Ads(false);
        else
        {
            if (quiz_main.DEBUG_ON) Debug.Log("not purchased - Init_Store()");
            Init_Store();
        }

        if (quiz_main.DEBUG_ON) Debug.Log("MY_IAP.Check() " + iap_purchased);
    }

    public static void Init_Store()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("Init_Store() " + client_ID.Get_GoogleKey());
        IAP.init (client_ID.Get_GoogleKey());
    }

    public static void Restore_BUY()
    {
        if (quiz_main.DEBUG_ON) Debug.Log("Restore BUY()");
    }

    /// <summary>
    /// Set by the Get_Products callback; until then BUY returns at once.
    /// </summary>
    public static bool received_product_list;

    public static void Get_Products()
    {
        received_product_list = false;

        string[] sku_apple = { client_ID.Get_AppleProductID() };
        string[] sku_google = { client_ID.Get_GoogleProductID() };

        IAP.requestProductData(sku_apple, sku_google, productList =>
        {

            if (quiz_main.DEBUG_ON) Debug.Log("Product list received");
            if (quiz_main.DEBUG_ON) Utils.logObject(productList);

            foreach (var purchase in IAP.androidPurchasedItems)
            {
                if (quiz_main.DEBUG_ON) Debug.Log(purchase.productId.ToString());

                // Save_Purchase sets the flag, so later matching items trigger no second save or
                // message.
                if (!iap_purchased)
                if (purchase.productId.ToString() == client_ID.Get_GoogleProductID()) 
                {
                    Save_Purchase();
                    AMSG.Make(LANG._LOCA("lang_item_restore_purchased"), Color.green, 2f);
                }
            }

            received_product_list = true;
        });
    }

    public static void BUY()
    {
        if (!received_product_list) return;

        if (iap_purchased) 
        {
            AMSG.Make(LANG._LOCA("lang_already_purchased"), Color.red, 2f);
            return;
        }

        var productId = client_ID.Get_GoogleProductID();

        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            if (quiz_main.DEBUG_ON) Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            // On failure the error text and product ID are shown.
            if (!didSucceed) AMSG.Make(error + " " + productId, Color.red, 2f);
            else 
            {
                AMSG.Make(LANG._LOCA("lang_item_purchased"), Color.green, 2f);
                Save_Purchase();
            }
        });
    }

    public static void Save_Purchase()
    {
        PlayerPrefs.SetString("google_purchase", client_ID.Get_GoogleProductID());
        iap_purchased = true;
        werbung.Show_Ads(false);
    }

    /// <summary>
    /// Clears the flag and the stored ID, and shows ads again.
    /// </summary>
    public static void Delete_Purchase()
    {
        iap_purchased = false;
        PlayerPrefs.SetString("google_purchase", string.Empty);
        werbung.Show_Ads(true);
    }
}
