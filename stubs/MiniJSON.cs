// Stand-in for MiniJSON: Json.Serialize handed on to System.Text.Json.
namespace MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj); }
	}
}
