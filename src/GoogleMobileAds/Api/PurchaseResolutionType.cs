using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Intended for use with ICustomInAppPurchase to specify the result
		/// of a purchase.
		public enum PurchaseResolutionType
		{
			/// <summary>
			/// Failure is 0, so a default PurchaseResolutionType value means Failure.
			/// </summary>
			Failure,
			Success,
			Cancelled,
			InvalidProduct
		}

}
