// Stand-in for the Steam client library (not Valve's code): Steam is a sign-in service, so achievements
// are only recorded here for the host to read.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		internal static readonly List<string> achievements = new List<string>();
		public static bool SetAchievement(string name) { if (!achievements.Contains(name)) achievements.Add(name); return true; }
		public static bool StoreStats() { return true; }
	}
}
