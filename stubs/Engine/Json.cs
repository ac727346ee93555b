// Stand-in for the JSON helpers the scripts call, handed on to System.Text.Json: objects come back
// as Hashtable, arrays as ArrayList; text that is not JSON decodes to null.
using System.Collections;
using System.Linq;
using System.Text.Json;

namespace OldPrime31
{
	public static class Json
	{
		public static object jsonDecode(string json)
		{
			try { return Read(JsonDocument.Parse(json).RootElement); }
			catch (JsonException) { return null; }
		}

		static object Read(JsonElement e) => e.ValueKind switch
		{
			JsonValueKind.Object => new Hashtable(e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value))),
			JsonValueKind.Array => new ArrayList(e.EnumerateArray().Select(Read).ToList()),
			JsonValueKind.String => e.GetString(),
			JsonValueKind.Number => e.GetDouble(),
			JsonValueKind.True => true,
			JsonValueKind.False => false,
			_ => null
		};
	}
}

namespace Prime31
{
	public static class Json
	{
		public static string jsonEncode(object obj) => JsonSerializer.Serialize(obj);
	}
}
