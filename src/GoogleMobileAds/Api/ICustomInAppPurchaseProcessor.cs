using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Processor to receive in-app purchase events from products sold
		/// outside of the Android Marketplace.
		public interface ICustomInAppPurchaseProcessor
		{
			// Methods

			/// Callback for when the app receives an in-app purchase event.
			void ProcessInAppPurchase (ICustomInAppPurchase purchase);
		}

}
