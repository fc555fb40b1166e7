using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Default processor to receive in-app purchase events from products
		/// which are sold through the Android Marketplace.
		public interface IDefaultInAppPurchaseProcessor
		{
			// Properties

			/// Android public key for validating in-app purchases.
			string AndroidPublicKey { get; }

			// Methods

			/// Callback for when the app receives an in-app purchase event.
			void ProcessCompletedInAppPurchase (IInAppPurchaseResult result);

			/// Checks whether a purchase of the given product is valid.
			bool IsValidPurchase (string sku);
		}

}
