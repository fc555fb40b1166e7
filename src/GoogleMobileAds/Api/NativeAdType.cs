using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Native ad types.
		public enum NativeAdType
		{
			/// <summary>
			/// The only member, so its value 0 is also the default.
			/// </summary>
			CustomTemplate
		}

}
