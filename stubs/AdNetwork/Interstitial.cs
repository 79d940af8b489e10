// Stand-in of the ad network (not the real network): one interstitial that is requested, shown and
// dropped, each step printed.
using System;

namespace AdNetwork
{
	public class Interstitial
	{
		bool loaded;

		public void Request()
		{
			loaded = true;
			Console.WriteLine("ad: interstitial requested");
		}

		public bool IsLoaded() => loaded;

		public void Show() => Console.WriteLine("ad: interstitial shown");

		public void Destroy()
		{
			loaded = false;
			Console.WriteLine("ad: interstitial dropped");
		}
	}
}
