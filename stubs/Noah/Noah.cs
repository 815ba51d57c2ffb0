// Stand-in for the Noah ad and offer-wall SDK: it connects to nothing, shows no banner and reports no offer.
using UnityEngine;

namespace NoahUnity
{
	public class Noah
	{
		public enum ResultState
		{
			RESULT_SUCCEED,
			RESULT_CONNECTED,
			RESULT_DISCONNLCTED,
			RESULT_STOCK,
			RESULT_OUT,
			RESULT_SHORTAGE,
			RESULT_OVER,
			RESULT_DEBUG,
			RESULT_SHOP_IN_CLOSED,
			RESULT_OFFERWALL_IN_CLOSED,
			RESULT_BANNER_IN_CLOSED,
		}

		public enum BannerSize { SIZE_RES }
		public enum BannerEffect { EFFECT_NONE }

		private static readonly Noah s_Instance = new Noah();
		public static Noah Instance { get { return s_Instance; } }

		private bool m_DebugMode;
		private string m_Guid;
		private BannerEffect m_BannerEffect;

		/// <summary>Maps a result code from a callback's JSON onto ResultState (code = position).</summary>
		public static ResultState ConvertResultState(int result)
		{
			return (ResultState)result;
		}

		/// <summary>There is no ad service to reach, so no connection is ever made.</summary>
		public void Connect(string consumer_key, string secret_key, string action_id) { }
		public void Close() { }
		public void Suspend() { }
		public void Resume() { }
		public void Commit(string action_id) { }
		public bool IsConnecting() { return false; }
		public bool GetOfferFlag() { return false; }

		public void SetDebugMode(bool flag) { m_DebugMode = flag; }
		public void SetGUID(string guid) { m_Guid = guid; }
		public void SetBannerEffect(BannerEffect effect) { m_BannerEffect = effect; }

		/// <summary>No banner is ever shown, so it takes no room on screen.</summary>
		public Vector2 GetBannerSize(BannerSize size) { return Vector2.zero; }
		public void ShowBannerView(BannerSize size, float x, float y) { }
		public void CloseBanner() { }
	}

	/// <summary>The callbacks the SDK sends to its handler object, each with a JSON argument.</summary>
	public interface NoahHandlerInterface
	{
		void OnCommit(string arg);
		void OnConnect(string arg);
		void OnDelete(string arg);
		void OnGetPoint(string arg);
		void OnGUID(string arg);
		void OnPurchased(string arg);
		void OnUsedPoint(string arg);
		void OnBannerView(string arg);
		void OnReview(string arg);
		void OnRewardView(string arg);
		void OnOffer(string arg);
		void OnShop(string arg);
		void NoahBannerWallViewControllerDidFnish(string arg);
		void NoahOfferViewControllerDidDisappear(string arg);
	}
}
