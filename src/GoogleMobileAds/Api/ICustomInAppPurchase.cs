using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Interface for custom in-app purchases that have been detected.
		/// This is used with the ICustomInAppPurchaseProcessor to pass
		/// purchase results back to the GoogleMobileAds library.
		public interface ICustomInAppPurchase
		{
			// Properties

			/// Gets the product identifier of the user's purchase.
			string ProductId { get; }

			// Methods

			/// Record resolution state of a user's custom in-app purchase.
			void RecordResolution (PurchaseResolutionType resolution);
		}

}
