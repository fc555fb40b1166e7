using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Result of a completed or restored in-app purchase.
		public interface IInAppPurchaseResult
		{
			// Properties

			/// Gets the product identifier of the purchase.
			string ProductId { get; }

			// Methods

			/// Finishes the purchase once the item is delivered.
			void FinishPurchase ();

		}

}
