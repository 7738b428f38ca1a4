/*
 * Wraps Unity IAP for the single non-consumable product "upgrade_fort". Awake registers the
 * product and starts initialisation with this component as the listener. OnInitialized stores the
 * controller and extensions, and BuyUpgrade and RestorePurchases do nothing until both are set. A
 * processed purchase marks the game as upgraded and returns to the main menu, and a failure shows
 * an alert and also returns there.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class ControlPurchase : MonoBehaviour, IStoreListener {

	[System.NonSerialized]
	public static ControlPurchase ins;

	public IStoreController controller;
	public IExtensionProvider extensions;

	public virtual void Awake ()
	{
		ins = this;
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		// This ID must match the product defined in the store.
		builder.AddProduct ("upgrade_fort", ProductType.NonConsumable);
		UnityPurchasing.Initialize (this, builder);
	}

	public virtual void BuyUpgrade ()
	{
		if (controller != null && extensions != null) {
			Debug.Log ("purchase start ");
			controller.InitiatePurchase ("upgrade_fort");
		}
	}

	public virtual void OnInitialized (IStoreController controller1, IExtensionProvider extensions1)
	{
		controller = controller1;
		extensions = extensions1;
		Debug.Log ("unity iap inited");
	}

	public virtual void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log ("iap failed: " + error);
	}

	public virtual PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
		// The flag is stored in PlayerPrefs so the upgrade survives restarts. The time scale is
		// reset in case the game was paused during the purchase.
		Settings.ins.isUpgraded = true;
		PlayerPrefs.SetInt ("isUpgraded", 1);
		Time.timeScale = 1;
		NotificationCenter.DefaultCenter().PostNotification(this, "StartFadeOut", "main_menu");
		Debug.Log ("purchase in happened..." + e.purchasedProduct.definition.id);
		// Complete tells IAP that the purchase has been delivered and needs no further processing.
		return PurchaseProcessingResult.Complete;
	}

	public virtual void OnPurchaseFailed (Product i, PurchaseFailureReason p)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "SendAlert", "Upgrade failed...");
		Time.timeScale = 1;
		NotificationCenter.DefaultCenter().PostNotification(this, "StartFadeOut", "main_menu");
		Debug.Log ("purchase error: " + p);
	}

	public virtual void RestorePurchases ()
	{
		// The else belongs to the inner if. When the store is not initialised, nothing is logged.
		if (controller != null && extensions != null) if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log ("RestorePurchases started ...");
			IAppleExtensions apple = extensions.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions(OnTransactionsRestored);
		} else Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
	}

	internal void OnTransactionsRestored(bool result)
	{
		// Any restored purchases arrive through ProcessPurchase. This callback only reports
		// whether the restore finished.
		Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
	}
}
