/*
 * Wraps in-app buying for Google Play and Amazon behind static state. Init takes the Google IAB
 * path when _publicKey is non-empty and the Amazon path otherwise, and wires store events to the
 * handlers below. Init keeps its callback in _initResultCallback until the store answers, and
 * BuyItem keeps its callback in _purchaseResultCallback until a result, failure or consume handler
 * calls and clears it. Each method refuses a new call while its stored callback is still set.
 * Handlers recover an item's position in _items from a product id with Array.FindIndex, and Google
 * prices go out through productPricesReceived.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// In-app purchase wrapper for Google Play and Amazon stores.
/// </summary>
public class AM_Purchase
{
	private static bool _wasInit = false;					//	whether the purchase system was initialized.
	
	public static event Action<string[]> productPricesReceived;	//	did we receive the product prices. array in same order as list of items supplied to Init. Array might be blank strings (undefined) so you should fall back to using `sku` in this case.
	
	protected static string[] _items;						//	the items passed to Init
	/// <summary>
	/// When set, consumePurchaseSucceededEvent passes a purchased item to this delegate and reports
	/// its bool answer instead of reporting success directly.
	/// </summary>
	protected static Action<object, Action<bool>> _validationPurchase;			//	validation for items
	/// <summary>
	/// A non-empty key selects the Google path in both Init and BuyItem; null or empty selects
	/// Amazon.
	/// </summary>
	protected static string _publicKey;	
	private static bool _initCallbackWasAdded = false;
	private static Action<bool> _initResultCallback;		//	delegate to call back to with result of initialization attempt.
	private static Action<bool, int> _purchaseResultCallback;	//	delegate to report back success or failure when an item is bought.
	private static bool[] _wasBought = null;                //  which items were already bought
	/// <summary>
	/// SKU of the last BuyItem request; failure handlers use it to find the item because Google
	/// failure events carry no product id and an Amazon failure may have no receipt.
	/// </summary>
	private static string _itemId = string.Empty;
	
	#region Common calls
	
	//////////////////////////////////////////////////
	// Common calls
	//////////////////////////////////////////////////
	
	/// <summary>
	/// Updates the response listener.
	/// </summary>
	/// <param name="args">Arguments.</param>
	private static void UpdatesResponseListener(com.amazon.device.iap.cpt.GetPurchaseUpdatesResponse args) 
	{  
		// Answers the GetPurchaseUpdates request that Init sends on the Amazon path, so it also
		// completes Amazon initialization: SUCCESSFUL marks the system initialized and notifies
		// every returned receipt as FULFILLED, and any other status leaves it uninitialized.
		UnityEngine.Debug.LogError("UpdatesResponseListener");
		
		var requestId = args.RequestId;
		var  receipts = args.Receipts;
		var status = args.Status;
		var hasMore = args.HasMore;
		
		UnityEngine.Debug.LogError(" UpdatesResponseListener "+status);
		if (status == "SUCCESSFUL") 
		{
			_wasInit = true;
			foreach (var purchaseReceipt in receipts)
			{
				var receiptId = purchaseReceipt.ReceiptId;
				var cancelDate = purchaseReceipt.CancelDate;
				var purchaseDate = purchaseReceipt.PurchaseDate;
				var sku = purchaseReceipt.Sku;
				var productType = purchaseReceipt.ProductType;
				
				var iap = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
				com.amazon.device.iap.cpt.NotifyFulfillmentInput notifdi = new com.amazon.device.iap.cpt.NotifyFulfillmentInput();
				notifdi.ReceiptId = receiptId;
				notifdi.FulfillmentResult = "FULFILLED";
				com.amazon.device.iap.cpt.RequestOutput notifer = iap.NotifyFulfillment (notifdi);
			}
		}
		else
		{
			_wasInit = false;
		}
		
		if (_initResultCallback != null) {
			_initResultCallback(_wasInit);
		}
		
		// Clearing the callback lets Init run again after a failure; after a success Init returns
		// WAS_INIT instead.
		_initResultCallback = null;
	}

	/// <summary>
	/// Purchases the response listener.
	/// </summary>
	/// <param name="args">Arguments.</param>
	private static void PurchaseResponseListener(com.amazon.device.iap.cpt.PurchaseResponse args)
	{
		// Handles the answer to the Amazon Purchase call made by BuyItem, then clears the purchase
		// callback so BuyItem can be called again.
		UnityEngine.Debug.LogError("PurchaseResponseListener");
		
		var requestId = args.RequestId;
		string receiptId = string.Empty;
		string sku = string.Empty;
		// The receipt can be absent, so receiptId and sku stay empty unless it exists.
		if (args.PurchaseReceipt != null)
		{
			receiptId = args.PurchaseReceipt.ReceiptId;
			var cancelDate = args.PurchaseReceipt.CancelDate;
			var purchaseDate = args.PurchaseReceipt.PurchaseDate;
			sku = args.PurchaseReceipt.Sku;
			var productType = args.PurchaseReceipt.ProductType;
		}
		
		var status = args.Status;
		if (status != "SUCCESSFUL")
		{
			var iap = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
			// On failure the SKU comes from _itemId rather than the receipt; an id not found in
			// _items gives index -1.
			int index = System.Array.FindIndex(_items, element => element == _itemId);
			if (_purchaseResultCallback != null) {
				_purchaseResultCallback (false, index);
			}
		}
		else
		{
			// On success the index comes from the receipt's SKU, and the receipt is notified as
			// FULFILLED before the caller is told.
			int index = System.Array.FindIndex(_items, element => element == sku);
			
			var action = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
			com.amazon.device.iap.cpt.NotifyFulfillmentInput input = new com.amazon.device.iap.cpt.NotifyFulfillmentInput();
			input.ReceiptId = receiptId;
			input.FulfillmentResult = "FULFILLED";
			action.NotifyFulfillment (input);
			
			if (_purchaseResultCallback != null) {
				_purchaseResultCallback (true, index);
			}
		}
		
		_purchaseResultCallback = null;
	}

	#endregion
	
	#region public methods

	/// <summary>
	/// Init the specified callback and (re)start the transaction queue. Uses Google IAB when a public key is set, otherwise the Amazon store (UpdatesResponseListener and PurchaseResponseListener).
	/// </summary>
	/// <param name="callback">Callback.</param>
	//	(re)initialize the AM_Purchase. supply callback to be informed of result.
	public static AM_INIT_ERROR Init(Action<bool> callback)
	{
		if (_wasInit)
		{
			UnityEngine.Debug.Log("AM_Purchase: Has been initializated.");
			
			return AM_INIT_ERROR.WAS_INIT;
		}
		
		// A stored init callback means an earlier Init has not been answered yet.
		if (_initResultCallback != null)
		{
			UnityEngine.Debug.Log("AM_Purchase: Cannot call Init until previous call has returned success or failure.");
			
			return AM_INIT_ERROR.INITIALIZING;
		}
		
		_initResultCallback += callback;
		
		// _wasBought is sized from _items here, so _items must be set before Init runs.
		_wasBought = new bool[_items.Length];
		if (!string.IsNullOrEmpty (_publicKey)) 
		{
			// On the Google path the callback fires only from the inventory handlers or
			// billingNotSupportedEvent, after billing is confirmed and the inventory query has
			// answered.
			GoogleIABManager.billingSupportedEvent += delegate {
				_wasInit = true;
				GoogleIABManager.queryInventorySucceededEvent +=
				delegate(List<GooglePurchase> googlePurchase, List<GoogleSkuInfo> googleSkuInfo) 
				{
					for(int i = 0; i < googlePurchase.Count; i++)
					{
						int p = System.Array.FindIndex(_items, element => element == googlePurchase[i].productId);
						if (p > 0)
						{
							_wasBought[p] = true;
						}
					}
					
					// prices stays parallel to _items; items absent from the inventory keep a null
					// entry.
					string[] prices = new string[_items.Length];
					foreach (var invInfo in googleSkuInfo)
					{
						for(int i = 0; i < _items.Length; i++)
						{
							if (_items[i] == invInfo.productId)
							{
								// Non-breaking spaces become plain spaces; a price containing $ or
								// € is kept whole, and any other is cut to its first number, so
								// "75,00 abc" becomes "75,00".
								var price = invInfo.price.Replace('\u00A0', ' ');
								if (price.IndexOf("$") >= 0 || price.IndexOf("€") >= 0)
								{
									prices[i] = price;
								}
								else
								{
									prices[i] = new System.Text.RegularExpressions.Regex(@"[0-9]+([\.,][0-9]+)?", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Match(price).Value;
								}
							}
						}
					}
					
					if (productPricesReceived != null) {
						productPricesReceived(prices);
					}
					
					if (_initResultCallback != null)
					{
						_initResultCallback(_wasInit);
					}
					
					_initResultCallback = null;
				};
				
				// billingSupportedEvent has already set _wasInit to true, so a failed inventory
				// query still reports true to the caller, just without prices.
				GoogleIABManager.queryInventoryFailedEvent += 
				delegate(string error) 
				{
					if (_initResultCallback != null)
					{
						_initResultCallback(_wasInit);
					}
					
					_initResultCallback = null;
				};
				
				GoogleIAB.queryInventory (_items);
			};
			
			GoogleIABManager.billingNotSupportedEvent += delegate(string error) 
			{
				_wasInit = false;
				if (_initResultCallback != null)
				{
					_initResultCallback(_wasInit);
				}
				
				_initResultCallback = null;
			};
			
			// The purchase and consume handlers are attached before init so that they catch every
			// later purchase event.
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			
			GoogleIAB.setAutoVerifySignatures (true);
			GoogleIAB.init (_publicKey);
		} 
		else
		{
			UnityEngine.Debug.LogError("Start amazon inapp");
			com.amazon.device.iap.cpt.IAmazonIapV2 iap = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
			com.amazon.device.iap.cpt.ResetInput resetInput = new com.amazon.device.iap.cpt.ResetInput();
			resetInput.Reset = true;
			
			// The answer to this request arrives at UpdatesResponseListener, which finishes Amazon
			// initialization.
			com.amazon.device.iap.cpt.RequestOutput requester = iap.GetPurchaseUpdates (resetInput);
			string newRequestId = requester.RequestId;
			
			iap.AddGetPurchaseUpdatesResponseListener(UpdatesResponseListener);
			iap.AddPurchaseResponseListener(PurchaseResponseListener);
		}
		// OK means initialization has started; the outcome arrives later through the callback.
		return AM_INIT_ERROR.OK;
	}

	/// <summary>
	///  Send request on start purchase and set delagate handel outher event and 
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="item">Item.</param>
	/// <param name="callback">Callback.</param>
	//	purchase an item. 
	public static AM_BUY_ERROR BuyItem(int item, Action<bool, int> callback)
	{
		// Only one purchase can be pending; the callback is cleared by whichever handler reports
		// the result.
		if (_purchaseResultCallback != null) 
		{
			UnityEngine.Debug.LogError("AM_Purchase: Cannot call BuyItem until previous call has returned success or failure.");
			return AM_BUY_ERROR.NOT_PREVIOUS_COMPLETE;
		}
		
		if (callback == null)
		{
			UnityEngine.Debug.LogError("AM_Purchase: No callback supplied to BuyItem.");
			return AM_BUY_ERROR.NO_CALLBACK;
		}
		
		// Blocks purchases before Init (no item list) and while an Init is still pending and has not yet succeeded.
		if (_items == null || _initResultCallback != null && !_wasInit)
		{
			UnityEngine.Debug.LogError("AM_Purchase: Wasn't initializated.");
			return AM_BUY_ERROR.WASNT_INIT;
		}
		
		// The callback is stored before the store call so that any handler the call raises can
		// find it.
		_purchaseResultCallback += callback;
		
		// item must be a valid index into _items.
		string target = _items [item];
		if (!string.IsNullOrEmpty (_publicKey)) 
		{
			GoogleIAB.purchaseProduct (target);
		}
		else
		{
			com.amazon.device.iap.cpt.IAmazonIapV2 iap = com.amazon.device.iap.cpt.AmazonIapV2Impl.Instance;
			com.amazon.device.iap.cpt.SkuInput si = new com.amazon.device.iap.cpt.SkuInput();
			si.Sku = target;
			
			com.amazon.device.iap.cpt.RequestOutput requester = iap.Purchase (si);
			string newRequestId = requester.RequestId;
		}
		
		// Recorded for the failure handlers, which locate the item from this id.
		_itemId = target;
		
		return AM_BUY_ERROR.OK;
	}

	#endregion

	/// <summary>
	/// Purchases the succeeded event.
	/// </summary>
	/// <param name="purchase">Purchase.</param>
	private static void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Items at index below 7 or from 11 to 20 are consumed first, and the caller hears only
		// from the consume handlers; any other item is reported at once. Index 12 is consumed,
		// while index 8 reports success when its state is Purchased. An unknown id gives -1 and
		// also takes the consume branch.
		Debug.Log( "purchaseSucceededEvent: " + purchase.productId);
		
		int index = System.Array.FindIndex (_items, element => element == purchase.productId);
		
		if (index < 7 || (index >= 11 && index < 21))
		{
			GoogleIAB.consumeProduct (purchase.productId);
		}
		else
		{
			if (_purchaseResultCallback != null)
			{
				_purchaseResultCallback (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased, index);
			}
			
			_purchaseResultCallback = null;
		}
	}
	
	
	private static void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "<<<purchaseCompleteAwaitingVerificationEvent\n" + purchaseData + "\n" + signature + "\n>>>purchaseCompleteAwaitingVerificationEvent");
	}
	
	
	/// <summary>
	/// Uses the same index ranges with the item from _itemId: items in those ranges attempt a
	/// consume and are reported by the consume handlers, and other items report failure with index
	/// -1.
	/// </summary>
	private static void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );

		int index = System.Array.FindIndex (_items, element => element == _itemId);
		
		if (index < 7 || (index >= 11 && index < 21))
		{
			GoogleIAB.consumeProduct (_itemId);
		}
		else
		{
			if (_purchaseResultCallback != null)
			{
				_purchaseResultCallback (false, -1);
			}
			
			_purchaseResultCallback = null;
		}
	}
	
	
	private static void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId);
		
		int index = System.Array.FindIndex (_items, element => element == purchase.productId);

		if (_purchaseResultCallback != null) 
		{
			// Without a validator, or when the purchase is not in the Purchased state, the result
			// is reported at once; otherwise the validator's answer is reported, and BuyItem stays
			// blocked until that answer arrives.
			if (_validationPurchase == null || purchase.purchaseState != GooglePurchase.GooglePurchaseState.Purchased)
			{
				_purchaseResultCallback (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased, index);
				_purchaseResultCallback = null;
			}
			else
			{
				_validationPurchase(purchase, result => {
					_purchaseResultCallback(result, index);
					_purchaseResultCallback = null;
				});
			}
		}
	}
	
	
	private static void consumePurchaseFailedEvent( string error )
	{
		// Reports failure with index -1 because the event gives no product id.
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		
		if (_purchaseResultCallback != null)
		{
			_purchaseResultCallback(false, -1);
		}
		
		_purchaseResultCallback = null;
	}

	/// <summary>
	/// The enum's integer value indexes _wasBought directly; that array is sized in Init and its
	/// flags are set only by the Google inventory query.
	/// </summary>
	public static bool WasBought(APvDZ_ITEM item)
	{
		return _wasBought [(int)item];
	}
}
