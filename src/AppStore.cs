/*
 * Wraps Google Play in-app billing for one ad-removal product and keeps an ads-allowed flag in
 * PlayerPrefs. SetupStore queries inventory and arms a 30-second timer, and Update then calls
 * GoogleIAB.init. Store results come back as pipe-separated strings through StoreResponse and
 * ParseResponse, which update the State bit flags and the product list and notify storeListener.
 * RestorePurchases turns the cached restore list into those same strings. The static AdsAllowed
 * and SetAdsPurchased methods store purchase status as a pair of PlayerPrefs integers whose
 * difference encodes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Callbacks raised by AppStore, mostly from ParseResponse or directly from Buy.
/// </summary>
public interface IStoreListener
{
  void ErrorOccured (AppStore.Message errorKey);
  void PurchaseSuccess (string itemId, bool restored, bool restoringAll);
  void PurchaseFailed (string itemId, string error);
  void ProductListAcquired (List<AppStore.StoreItem> items);
  void StatusReport (AppStore.Message status);
  void RestoreFinished (string error);
}

/// <summary>
/// No-op listener used as the default so AppStore can call storeListener without a null check.
/// </summary>
public class DummyStoreListener : IStoreListener
{
  public void ErrorOccured (AppStore.Message errorKey) {}
  public void PurchaseSuccess (string itemId, bool restored, bool restoringAll) {}
  public void PurchaseFailed (string itemId, string error) {}
  public void ProductListAcquired (List<AppStore.StoreItem> items) {}
  public void StatusReport (AppStore.Message status) {}
  public void RestoreFinished (string error) {}
}

public class AppStore : MonoBehaviour
{
  public enum Message {NOT_INITIALIZED, NO_ITEM, NO_INTERNET};
  /// <summary>
  /// Bit flags combined with |= and cleared with &amp;= ~, so several can be set at once, for
  /// example INITIALIZED together with NO_CONNECTION.
  /// </summary>
  public enum State {NONE = 0, REQUESTING_PRODUCTS = 1, INITIALIZING = 1 << 1, INITIALIZED = 1 << 2, NO_PRODUCTS = 1 << 3, NO_CONNECTION = 1 << 4};
  public class StoreItem
  {
    public string id;
    public bool available;
    public string price;
    public StoreItem (string newid){
      id = newid;
      available = false;
      // "--" doubles as the "price unknown" text, which GetLocalizedPriceForItem also returns for
      // unknown ids.
      price = "--";
    }
  }
  public string androidLicenseKey;

  public static AppStore instance {get; private set;}
  /// <summary>
  /// The two halves of the stored ads flag; SetAdsPurchased sets setB to setA plus 139 when
  /// purchased and setA plus 108 when not.
  /// </summary>
  private static int setA = 139, setB = 0;

  /// <summary>
  /// Every registered product id, whether or not the store has confirmed it.
  /// </summary>
  List<StoreItem> appStoreItems = new List<StoreItem>();

  State state;

  float initTimer;

  /// <summary>
  /// Only items the store reported in a productList response; it is cleared in SetupStore.
  /// </summary>
  public List<StoreItem> availableStoreItems = new List<StoreItem>();
  public IStoreListener storeListener = new DummyStoreListener ();

  /// <summary>
  /// True from RestorePurchases until a "restore" response arrives, and passed on as restoringAll
  /// for restored purchases.
  /// </summary>
  bool restoringProducts;

  void Awake (){
    instance = this;
    DontDestroyOnLoad (gameObject);
    state = State.NONE;
    restoringProducts = false;
    // Must happen before SetupStore, because AddProductId ignores ids once initializing or
    // initialized.
    AddProductId("com.welmelix.grannytap.removeads");
    setA = PlayerPrefs.GetInt("aset",0);
    setB = PlayerPrefs.GetInt("bset",0);

    // A zero "aset" means no pair has been saved yet, so a not-purchased pair is written.
    if(setA ==0)
    {
      SetAdsPurchased(false);
    }
  }

  void Start (){
  }

  public void AndroidStoreInit (){
    GoogleIAB.init(androidLicenseKey);
  }

  void Update (){
    // Init on desktop works but is obviously instant. Init on mobile needs some time until we know if we have a connection etc
    if ( ( state & State.INITIALIZING ) == State.INITIALIZING ){
      initTimer -= Time.deltaTime;

      if ( initTimer < 0.0f ){
        state &= ~State.INITIALIZING;
        AndroidStoreInit ();
      }
    }
  }

  public string GetLocalizedPriceForItem (string itemid)
  {
    StoreItem item = GetItemById (itemid);
    if (item == null){
      return "--";
    }

    return item.price;
  }

  public void SetupStore ()
  {
    // Calls after the first one do nothing until ParseResponse or the timer clears INITIALIZING,
    // and later calls do nothing while INITIALIZED is set.
    if ( ( state & State.INITIALIZING ) != 0 || ( state & State.INITIALIZED ) != 0 )
      return;

    availableStoreItems.Clear ();

    // On other platforms no flag is set, so Buy reports NOT_INITIALIZED there, outside the editor.
    if ( Application.platform == RuntimePlatform.Android )
    {
      AndroidGetProductList ();
      state |= State.INITIALIZING;
      initTimer = 30.0f;
    }
  }

  void AndroidGetProductList (){
    string[] tempArray = { "com.welmelix.grannytap.removeads" };
    GoogleIAB.queryInventory(tempArray);
  }

  StoreItem GetItemById (string itemid)
  {
    // Linear search by exact id; the first match wins and null means the id is not registered.
    foreach ( StoreItem item in appStoreItems ){
      if ( item.id == itemid )
        return item;
    }
    return null;
  }

  public void AddProductId (string productId)
  {
    if ( ( state & State.INITIALIZING ) == State.INITIALIZING || ( state & State.INITIALIZED ) == State.INITIALIZED )
      return;

    appStoreItems.Add (new StoreItem(productId));
  }

  public void Alert (string title, string message){
  }

  public void Buy (string itemid){
    // In the editor every Buy succeeds at once, whatever the store state or item.
    if (Application.isEditor) { // Don't start iap on editor because it'll cash errors all the time
      // Instant success on editor
      storeListener.PurchaseSuccess( itemid, false, false );
      return;
    }

    // With no connection the request is dropped without notifying the listener.
    if ( (state & State.NO_CONNECTION) == State.NO_CONNECTION )
      return;

    if ( (state & State.INITIALIZED) != State.INITIALIZED ){
      storeListener.StatusReport (Message.NOT_INITIALIZED);
      return;
    }

    StoreItem item = GetItemById (itemid);
    // available is only set when the id appeared in a productList response.
    if ( item == null || !item.available ){
      storeListener.StatusReport (Message.NO_ITEM);
      return;
    }

    if ( Application.platform == RuntimePlatform.Android )
      AndroidBuyItemWithIdentifier (itemid);
  }

  void AndroidBuyItemWithIdentifier (string itemid){
    GoogleIAB.purchaseProduct(itemid);
  }

  public void RestorePurchases (){
    restoringProducts = true;

    if ( Application.platform == RuntimePlatform.Android )
      AndroidRestoreProducts();
  }

  /// <summary>
  /// Builds the same response strings the store would send: one "purchase|restored|id" for each
  /// entry in the Purchased state, then "restore|success". An empty list gives "restore|fail".
  /// </summary>
  void AndroidRestoreProducts (){
    Debug.Log("Restore List Count >> "+GoogleIABEventListener.instance.RestoreList.Count);
  if(GoogleIABEventListener.instance.RestoreList.Count>0)
  {
            List<GooglePurchase> purchasesList = GoogleIABEventListener.instance.RestoreList;
            Debug.Log("purchases list '" + purchasesList + "' BROJ ELEM >> "+purchasesList.Count);
            foreach(GooglePurchase gp in purchasesList)
            {
                
                if(gp.purchaseState ==  GooglePurchase.GooglePurchaseState.Purchased)
                {
                    StoreResponse("purchase|restored|" + gp.productId);
                    Debug.Log("restored : "+gp.productId);
                }
            
            }
      StoreResponse("restore|success");
      Dialog.Show ("Restorte finish success");
  }
  else
  {
     StoreResponse("restore|fail");
     Dialog.Show ("Restorte finish fail");
  }
  

  }

  
  
  public void StoreResponse (string response){
    Debug.Log( "<> Ustore <> response: " + response);
    ParseResponse (response);
  }

  /// <summary>
  /// Parse the information that is passed from the store to unity
  /// </summary>
  /// <param name="response"></param>
  void ParseResponse (string response){
    // For example, "status|productList|x:0.99:id1;" splits into status, productList and the item
    // list. String.Split always returns at least one element, so every response marks the store
    // initialized.
    string[] statusCode = response.Split( '|' );
    
    if ( statusCode.Length > 0 ){
      state |= State.INITIALIZED;
        state &= ~State.INITIALIZING;
      if ( statusCode[0] == "status" ){
        if ( statusCode[1] == "productList" ){
          // Each entry is colon-separated: field 1 is the price and field 2 the product id. Empty
          // entries, such as the one after a trailing ';', are skipped.
          string[] items = statusCode[2].Split(';');
          foreach ( string item in items ){
            if ( item.Length == 0 ){
              continue;
            }else{
              string[] s = item.Split(':');
              StoreItem a = null;
              foreach ( StoreItem ab in appStoreItems )
              {
                if (ab.id == s[2]){
                  a = ab;
                  break;
                }
              }
              // Ids that were never registered with AddProductId are ignored.
              if ( a != null ){
                a.available = true;
                a.price = s[1];
                availableStoreItems.Add (a);
              }
            }
          }
          storeListener.ProductListAcquired( availableStoreItems );
        }
        else if ( statusCode[1] == "no internet" ){
          state |= State.NO_CONNECTION;
          storeListener.StatusReport (Message.NO_INTERNET);
        }
      }
      else if ( statusCode[0] == "purchase" ){
        if( statusCode[1] == "fail"){
          storeListener.PurchaseFailed (statusCode[2], statusCode[3]);
        }else if( statusCode[1] == "success" ){
          storeListener.PurchaseSuccess (statusCode[2], false, false);
        }else if( statusCode[1] == "restored" ){
          // restoringProducts tells the listener whether this restore came from RestorePurchases.
          storeListener.PurchaseSuccess( statusCode[2], true, restoringProducts);
        }
      }else if ( statusCode[0] == "restore" ){
        restoringProducts = false;
        if ( statusCode[1] == "fail"){
          storeListener.RestoreFinished ("failed");
        }else if ( statusCode[1] == "success" ){
          storeListener.RestoreFinished (string.Empty);
        }
      }
    }
  }
 
  public static bool AdsAllowed()
  {
    // The defaults apply only when no pair was saved; the stored pair normally exists after Awake.
    setA = PlayerPrefs.GetInt("aset", 139);
    setB = PlayerPrefs.GetInt("bset", Random.Range(5,10000));
    // Ads stay on unless the stored pair differs by exactly 139. For example, 500 and 639 turn ads
    // off, and 500 and 608 leave them on.
    if((setB - setA) != 139)
    {
      return true;
    }
    return false;
  }

  public static void SetAdsPurchased(bool purchased = true)
  {
    // A fresh random base on each call means the stored numbers change while only their difference
    // carries the status.
    setA = Random.Range(1, 100000);
    if (purchased)
    {
      setB = setA + 139;
    }
    else
    {
      setB = setA + 108;
    }
    PlayerPrefs.SetInt("aset", setA);
    PlayerPrefs.SetInt("bset",setB);

  }

  /// <summary>
  /// Only webLink is opened; appLink is ignored.
  /// </summary>
  public static void OpenFB(string appLink, string webLink)
  {
      Application.OpenURL(webLink);
  }

}
