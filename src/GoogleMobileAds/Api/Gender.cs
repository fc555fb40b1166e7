using UnityEngine;

namespace GoogleMobileAds.Api
{
		/// The user's gender.  Use with AdRequest's Gender property.
		public enum Gender
		{
			/// <summary>
			/// Unknown is 0, so an unset Gender value reads as Unknown.
			/// </summary>
			Unknown,
			Male,
			Female
		}

}
