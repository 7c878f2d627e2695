/*
 * Drives Google Play in-app billing for the game. Button notifications start either a purchase or
 * a restore, and both begin with a store inventory query. The inventory callback then decides
 * whether to buy, grant an item already owned, or consume leftovers. The shared productID and
 * isRestore fields carry each request from the button handler into the asynchronous
 * GoogleIABManager callbacks, so a new request overwrites the previous one. Rewards are applied to
 * PGS.PlayerProgress in purchaseSucceeded, which then saves preferences and closes the progress
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Engine = IxlaVel.Gaming.Engine;

public class GoogleInApps : MonoBehaviour {

	/// <summary>
	/// Product requested by the last PurchaseItem call; set to null whenever a request is dropped
	/// for lack of connectivity.
	/// </summary>
	string productID;
	/// <summary>
	/// True from a RestorePurchase call until its inventory result is handled; it selects the
	/// branch in queryInventorySucceededEvent and suppresses the per-item popups in
	/// purchaseSucceeded.
	/// </summary>
	bool isRestore;

	
    static Dictionary<string, int> bt;
    
    /// <summary>
    /// Comma-terminated list of items that are kept rather than consumed; membership is tested with
    /// Contains(id + ","), so the last entry needs its trailing comma to match, and the comma stops
    /// an ID from matching only the start of a longer listed ID.
    /// </summary>
    string nonConsuableProducts = "com.cmtescape.noadsnew,com.cmtescape.annakornanew,com.cmtescape.brukecavenew,com.cmtescape.lilyhooknew,com.cmtescape.combopacknew,";
	
    void Awake()
    {
		// Subscribes this component to the two named notifications, whose names equal the handler
		// methods RestorePurchase and PurchaseItem below.
		NotificationCentre.AddObserver(this,"RestorePurchase");
		NotificationCentre.AddObserver(this,"PurchaseItem");
        isRestore = false;
    }
	
	/// <summary>
	/// Paired with OnDisable so billing callbacks reach this component only while it is enabled;
	/// each handler must be removed exactly as it was added or a stale delegate stays attached.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impoprtant events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	

    public void RestorePurchase(Engine.ButtonEventArgs args)
    {

        // Without a connection the request is dropped: the progress dialog is closed, productID is
        // cleared and no query is sent.
        if (Engine.GameEngine.IsInternetConnection() == false)
        {
            EtceteraAndroid.hideProgressDialog();
            productID = null;
            return;
        }
        
		isRestore = true;
		
		// Restore starts with an inventory query over every ID in PGS.InAppIDS; the outcome
		// arrives in queryInventorySucceededEvent or queryInventoryFailedEvent.
		GoogleIAB.queryInventory(PGS.InAppIDS);
    }

    void PurchaseItem(Engine.ButtonEventArgs args)
    {
		MyDebug.Log ("PurchaseItem Called:" + args.Data + "  " + args.Container.name);

        if (Engine.GameEngine.IsInternetConnection() == false)
        {
            EtceteraAndroid.hideProgressDialog();
            productID = null;
            return;
        }
        
		// args.Data carries the store product ID of the pressed button; the purchase itself waits
		// for the inventory result, so an owned non-consumable can be granted without buying it
		// again.
		productID = args.Data;
		isRestore = false;
		
		GoogleIAB.queryInventory(PGS.InAppIDS);

    }

    void purchaseSucceeded(string data)
    {
        // Reports the success to FuseAPI under the Store event, with the product ID used both as a
        // value and as a key; the shared data is cleared first so only this purchase is reported.
        PGS.FuseAPIData.Clear();
        PGS.FuseAPIData.Add("Successfull",data);
        PGS.FuseAPIData.Add(data,"Successfull");
        FuseAPI.RegisterEvent("Store", PGS.FuseAPIData);
        
		// Anything outside the non-consumable list is consumed so it can be bought again;
		// consumption starts before the reward is applied, and its outcome is only logged.
		if(!nonConsuableProducts.Contains(data+","))
		{
			GoogleIAB.consumeProduct(data);
		}

        MyDebug.Log("MainMenu - purchased product: " + data);

        // Each case applies its reward to PGS.PlayerProgress; an unrecognised ID gets no reward,
        // but preferences are still saved below.
        switch (data)
        {
		case "com.cmtescape.noadsnew":
				// During a restore the congratulation popup is skipped, so restoring several items
				// shows only the single summary message.
				if(!isRestore)
				{
							NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\nAds has been removed successfully"));
				}
                PGS.PlayerProgress.IsShowAds = false;
            
                // Buying a single item can complete the set; when GS.CheckAllPackage returns true,
                // the combo flag is set too.
                if (GS.CheckAllPackage())
                    PGS.PlayerProgress.PurchasedCombo = true;

                break;

		case "com.cmtescape.annakornanew":
			if(!isRestore)
			{
	                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\nDesert Safari unlocked successfully"));
			}

                PGS.PlayerProgress.AnnaPurchased = true;
                PGS.PlayerProgress.AnnaUnlocked = true;

                if (GS.CheckAllPackage())
                    PGS.PlayerProgress.PurchasedCombo = true;

                break;
		
		case "com.cmtescape.brukecavenew":
			if(!isRestore)
			{
	                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\nJungle Run unlocked successfully"));
			}

                PGS.PlayerProgress.BrukePurchased = true;
                PGS.PlayerProgress.BrukeUnlocked = true;

                if (GS.CheckAllPackage())
                    PGS.PlayerProgress.PurchasedCombo = true;

                break;
		
		case "com.cmtescape.lilyhooknew":
			if(!isRestore)
			{
	                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\nCity Escape unlocked successfully"));
			}

                PGS.PlayerProgress.LilyPurchased = true;
                PGS.PlayerProgress.LilyUnlocked = true;

                if (GS.CheckAllPackage())
                    PGS.PlayerProgress.PurchasedCombo = true;

                break;
		
		// The combo case sets every purchase and unlock flag and turns ads off itself, so it needs
		// no completeness check.
		case "com.cmtescape.combopacknew":
			if(!isRestore)
			{
	                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\nAll enviornments unlocked successfully"));
			}

                PGS.PlayerProgress.PurchasedCombo = true;
                PGS.PlayerProgress.IsShowAds = false;

                PGS.PlayerProgress.BrukePurchased = true;
                PGS.PlayerProgress.BrukeUnlocked = true;

                PGS.PlayerProgress.AnnaPurchased = true;
                PGS.PlayerProgress.AnnaUnlocked = true;

                PGS.PlayerProgress.LilyPurchased = true;
                PGS.PlayerProgress.LilyUnlocked = true;
                break;

            // Coin packs always show their popup; both inventory branches consume owned
            // consumables without passing them here, so coins are only added through
            // purchaseSucceededEvent.
            case "com.cmtescape.coinpack1":
                 
                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\n5000 Coins purchased successfully"));
                PGS.PlayerProgress.Coins += 5000;
                break;

            case "com.cmtescape.coinpack2":
                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                   "Congratulation!\n\n10000 Coins purchased successfully"));
                PGS.PlayerProgress.Coins += 10000;
                break;

            case "com.cmtescape.coinpack3":
                NotificationCentre.PostNotification(new Engine.Notification(this, "InAppPurchaseSuccess",
                                                    "Congratulation!\n\n20000 Coins purchased successfully"));
                PGS.PlayerProgress.Coins += 20000;
                break;
        }

        // Saving happens once after the switch, for every product including unrecognised ones.
        PGS.SavePlayerPreferences();
		EtceteraAndroid.hideProgressDialog();

    }
	
	#region Google Pay.

	void billingSupportedEvent()
	{
		MyDebug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		MyDebug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	// Either purchase the product or consume it based on our global flag
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// Handles the inventory result in cases chosen by isRestore and whether anything is owned;
		// the progress dialog is closed first in every case.
		MyDebug.Log( "Query Inventory Success" );
		EtceteraAndroid.hideProgressDialog();
		MyDebug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}",
			purchases != null ? purchases.Count : 0, skus != null ? skus.Count : 0 ) );
		
		// A null list is treated as a failed query: the user is told, and neither a purchase nor a
		// restore goes ahead.
		if( purchases == null || skus == null )
		{
			NotificationCentre.PostNotification(new Engine.Notification(this, "InAppOtherMessage",
                                                    "Sorry!\n\nNot able to retrive purchse list from Google, please try after some time."));
			
			return;
		}
		
		
		// Nothing owned and not restoring: buy the requested product straight away.
		if(purchases.Count <= 0 && isRestore == false)
		{
				GoogleIAB.purchaseProduct(productID);
		}
		else if(purchases.Count > 0 && isRestore == false)
		{
			// Owned consumables are consumed so they do not block a new purchase; if the requested
			// product is an owned non-consumable, it is granted and the method returns without
			// buying. For example, requesting an owned item from the list grants it here, while
			// requesting a coin pack consumes any leftover packs and then buys.
			for(int i=0;i < purchases.Count;i++)
			{
				if(nonConsuableProducts.Contains(purchases[i].productId + ",") == false)
				{
					GoogleIAB.consumeProduct(purchases[i].productId);
				}
				else
				{
					if(productID == purchases[i].productId)
					{
						purchaseSucceeded(purchases[i].productId);
						return;
					}
				}
			}
			
			// Reached only when the requested product is not among the owned non-consumables.
			GoogleIAB.purchaseProduct(productID);
		}
		else if(isRestore == true && purchases.Count > 0)
		{
			// Restore grants each owned non-consumable through purchaseSucceeded, which still sees
			// isRestore as true and therefore shows no per-item popup; all other owned items are
			// consumed.
			for(int i=0;i < purchases.Count;i++)
			{
				if(nonConsuableProducts.Contains(purchases[i].productId + ",") == false)
				{
					GoogleIAB.consumeProduct(purchases[i].productId);
				}
				else
				{
					purchaseSucceeded(purchases[i].productId);
				}
			}

            NotificationCentre.PostNotification(new Engine.Notification(this, "InAppOtherMessage",
                                                    "Congratulation!\n\nAll your purchased items\nare available now"));
			// Cleared only after the summary, so later purchase callbacks show their own popups
			// again.
			isRestore = false;
		
		}
		else if(purchases.Count <= 0 && isRestore == true)
		{
			MyDebug.Log("Nothing to Restore");
            NotificationCentre.PostNotification(new Engine.Notification(this, "InAppOtherMessage",
                                                    "Sorry!\n\nThere are nothing to Restore"));
			isRestore = false;
		}
		
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		MyDebug.Log( "queryInventoryFailedEvent: " + error );

		// If the query fails during a purchase, the purchase is still attempted without the
		// owned-item check; a failed restore only shows a message.
		if(isRestore == false)
		{
			GoogleIAB.purchaseProduct(productID);
		}
		else
		{
            NotificationCentre.PostNotification(new Engine.Notification(this, "InAppOtherMessage",
                                                    "Sorry!\n\nRestore Failed, Try after some time..."));
		}
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		MyDebug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
        EtceteraAndroid.hideProgressDialog();
		// Uses the same grant path as the inventory handler, keyed by the product ID in the
		// callback.
		purchaseSucceeded(purchase.productId);
	}
	
	void purchaseFailedEvent( string error, int errorCode )
	{
        MyDebug.Log("MainMenu - purchase failed with error: " + error);

        // The report uses productID, which holds the last requested product rather than anything
        // taken from the error.
        NotificationCentre.PostNotification(new Engine.Notification(this, "InAppOtherMessage",
                                                    "Sorry!\n\nPurchase has been failed!\nTry Again..."));
        PGS.FuseAPIData.Clear();
        PGS.FuseAPIData.Add("Failed", productID);
        PGS.FuseAPIData.Add(productID, "Failed");
        FuseAPI.RegisterEvent("Store", PGS.FuseAPIData);

	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		MyDebug.Log( "consumePurchaseSucceededEvent: " + purchase.productId );

	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		MyDebug.Log( "consumePurchaseFailedEvent: " + error );
	}
	
	#endregion
}
