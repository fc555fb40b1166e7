using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// Where to place the banner view on the screen.
		public enum AdPosition
		{
			/// <summary>
			/// Implicit values run 0 to 6 in this order, so reordering renumbers them.
			/// </summary>
			Top,
			Bottom,
			TopLeft,
			TopRight,
			BottomLeft,
			BottomRight,
			Center
		}

}
