// Stand-in for VoxelBusters.Utility's JSONUtility and GetPrintableString (billing stand-in; purchases answer unpaid).
namespace VoxelBusters.Utility {
	public static class JSONUtility {
		public static object FromJSON(string inputJSONString) => MiniJSON.Json.Deserialize(inputJSONString);
	}

	public static class StringExtensions {
		public static string GetPrintableString(this string str) => str ?? "<null>";
	}
}
