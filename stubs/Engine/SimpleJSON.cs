// Stand-in for the SimpleJSON library: JSON.Parse and JSONNode, the parsing handed to System.Text.Json.
// Not the real library.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;
		internal JSONNode (JsonElement e) { element = e; }

		// the member of that name, or null when absent
		public JSONNode this[string key]
		{
			get
			{
				JsonElement v;
				return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out v) ? new JSONNode(v) : null;
			}
		}
		public string Value { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); } }
		public override string ToString () { return element.GetRawText(); }
		public static implicit operator string (JSONNode n) { return n == null ? null : n.Value; }
	}

	public static class JSON
	{
		public static JSONNode Parse (string text) { return new JSONNode(JsonDocument.Parse(text).RootElement.Clone()); }
	}
}
