// Stand-in for the Amazon In-App Purchasing v2 plugin (com.amazon.device.iap.cpt).
// Every purchase answers FAILED (not paid) through the purchase listener, on the next frame;
// purchase updates answer SUCCESSFUL with no receipts. Only a test's own TestSucceedNext makes one purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace com.amazon.device.iap.cpt
{
	/// <summary>
	/// Each request takes the next number of one static counter, starting at 1, as its id, and its
	/// reply reaches every listener added for that kind of response.
	/// </summary>
	public class RequestOutput { public string RequestId { get; set; } }
	public class ResetInput { public bool Reset { get; set; } }
	public class SkuInput { public string Sku { get; set; } }
	public class NotifyFulfillmentInput { public string ReceiptId { get; set; } public string FulfillmentResult { get; set; } }

	public class PurchaseReceipt
	{
		public string ReceiptId { get; set; }
		public long CancelDate { get; set; }
		public long PurchaseDate { get; set; }
		public string Sku { get; set; }
		public string ProductType { get; set; }
	}

	public class GetPurchaseUpdatesResponse
	{
		public string RequestId { get; set; }
		public List<PurchaseReceipt> Receipts { get; set; }
		public string Status { get; set; }
		public bool HasMore { get; set; }
	}

	public class PurchaseResponse
	{
		public string RequestId { get; set; }
		public PurchaseReceipt PurchaseReceipt { get; set; }
		public string Status { get; set; }
	}

	public interface IAmazonIapV2
	{
		RequestOutput GetPurchaseUpdates(ResetInput input);
		RequestOutput Purchase(SkuInput input);
		RequestOutput NotifyFulfillment(NotifyFulfillmentInput input);
		void AddGetPurchaseUpdatesResponseListener(Action<GetPurchaseUpdatesResponse> listener);
		void AddPurchaseResponseListener(Action<PurchaseResponse> listener);
	}

	public class AmazonIapV2Impl : IAmazonIapV2
	{
		static readonly AmazonIapV2Impl _instance = new AmazonIapV2Impl();
		public static IAmazonIapV2 Instance { get { return _instance; } }

		static string _testSku;
		static int _lastId;
		Action<GetPurchaseUpdatesResponse> _updates;
		Action<PurchaseResponse> _purchases;

		/// <summary>Test-only: the next Purchase of this sku succeeds.</summary>
		public static void TestSucceedNext(string sku) { _testSku = sku; }
		internal static void ResetStandIn() { _testSku = null; }

		static RequestOutput NewRequest() { return new RequestOutput { RequestId = (++_lastId).ToString() }; }

		public RequestOutput GetPurchaseUpdates(ResetInput input)
		{
			var o = NewRequest();
			Engine.Post(() => { if (_updates != null) _updates(new GetPurchaseUpdatesResponse { RequestId = o.RequestId, Receipts = new List<PurchaseReceipt>(), Status = "SUCCESSFUL" }); });
			return o;
		}

		public RequestOutput Purchase(SkuInput input)
		{
			var o = NewRequest();
			bool paid = _testSku != null && input.Sku == _testSku;
			if (paid) _testSku = null;
			var receipt = paid ? new PurchaseReceipt { ReceiptId = "receipt-" + o.RequestId, Sku = input.Sku, ProductType = "CONSUMABLE", PurchaseDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() } : null;
			Engine.Post(() => { if (_purchases != null) _purchases(new PurchaseResponse { RequestId = o.RequestId, PurchaseReceipt = receipt, Status = paid ? "SUCCESSFUL" : "FAILED" }); });
			return o;
		}

		/// <summary>
		/// Reports nothing, unlike the real plugin, which tells the Amazon Appstore that the
		/// receipt was fulfilled; here it only spends a request id.
		/// </summary>
		public RequestOutput NotifyFulfillment(NotifyFulfillmentInput input) { return NewRequest(); }
		public void AddGetPurchaseUpdatesResponseListener(Action<GetPurchaseUpdatesResponse> listener) { _updates += listener; }
		public void AddPurchaseResponseListener(Action<PurchaseResponse> listener) { _purchases += listener; }
	}
}
