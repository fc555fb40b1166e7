// Stand-in for the Android share sheet: prints what would be shared.
using System;

public static class AndroidSocialGate {
	public static void StartShareIntent (string caption, string message, string subject) {
		Console.WriteLine ("share: " + caption);
		Console.WriteLine (message);
	}
}
