// Stand-in for Prime31's Json helper (Prime31.Json), handing on to System.Text.Json: decode gives objects as
// Dictionary<string, object>, arrays as List<object>, integers as long, other numbers as double, and null for
// text that is not JSON. Also gives the namespace P31 that the scripts import.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static string encode(object obj) { return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), Options); }

		public static object decode(string json)
		{
			try {
				using (var doc = JsonDocument.Parse(json)) return ToObject(doc.RootElement);
			} catch (Exception) {
				return null;
			}
		}

		public static T decodeObject<T>(object json) { return JsonSerializer.Deserialize<T>(json as string ?? encode(json), Options); }

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var d = new Dictionary<string, object>();
				foreach (var p in e.EnumerateObject()) d[p.Name] = ToObject(p.Value);
				return d;
			case JsonValueKind.Array:
				var l = new List<object>();
				foreach (var i in e.EnumerateArray()) l.Add(ToObject(i));
				return l;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: long n; return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}

namespace P31
{
	internal static class NamespaceMarker { }
}
