// Stand-in for the store's Android billing plugin (the Java class that LanbeTix.PurchaseAndroid opens through
// AndroidJavaClass): a billing service that answers unpaid. It lists the products it is asked for and reports
// every purchase as cancelled, so no product is ever bought. The start program or a test registers it with
// AndroidJavaObject.RegisterJavaClass(new Billing.BillingManager()).
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
	public class BillingManager
	{
		// Answers go to the game object "Purchase" by SendMessage("Send", json), as the plugin does. The numbers are
		// those of LanbeTix.PurchaseCommand (State 0, Product 2) and PurchaseState (Initialized 1, GotProductList 6,
		// Canceled 9); service state 1 is OK.
		const int CMD_STATE = 0, CMD_PRODUCT = 2;
		const int STATE_INITIALIZED = 1, STATE_GOT_PRODUCT_LIST = 6, STATE_CANCELED = 9;
		const int SERVICE_OK = 1;

		readonly List<string> m_ProductIds = new List<string>();
		int m_ServiceState;

		public static BillingManager CreateInstance() { return new BillingManager(); }

		public void Initialize()
		{
			m_ServiceState = SERVICE_OK;
			SendState(STATE_INITIALIZED);
		}

		public int GetServiceState() { return m_ServiceState; }

		public void ClearProductInfo() { m_ProductIds.Clear(); }

		public void AddProductInfo(string productId) { m_ProductIds.Add(productId); }

		public void RequestProductInfo()
		{
			foreach (string id in m_ProductIds)
				Send("{\"cmd\":" + CMD_PRODUCT + ",\"product\":{\"id\":\"" + id + "\"}}");
			SendState(STATE_GOT_PRODUCT_LIST);
		}

		// Nobody pays here: every purchase ends cancelled.
		public void Payment(string productId, string extraData) { SendState(STATE_CANCELED); }

		static void SendState(int state) { Send("{\"cmd\":" + CMD_STATE + ",\"state\":{\"state\":\"" + state + "\",\"errorcode\":\"0\"}}"); }

		static void Send(string json) { GameObject.Find("Purchase").SendMessage("Send", json); }
	}
}
