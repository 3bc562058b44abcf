// Stand-in for the SimpleJSON library (not its code), over System.Text.Json: only the members the
// project calls. A missing key gives a node that compares equal to null; a JSON null reads "null".
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private readonly JsonElement? _element;

		private JSONNode (JsonElement? element) { _element = element; }

		public static JSONNode Parse (string json) { return new JSONNode (JsonDocument.Parse (json).RootElement.Clone ()); }

		private JsonValueKind kind { get { return _element.HasValue ? _element.Value.ValueKind : JsonValueKind.Undefined; } }

		public JSONNode this[string key] {
			// A missing key gives a fresh node that equals null, like SimpleJSON's lazy node, but
			// unlike it nothing can be assigned through it.
			get { return new JSONNode (kind == JsonValueKind.Object && _element.Value.TryGetProperty (key, out JsonElement e) ? e : (JsonElement?)null); }
		}

		public string Value {
			get {
				switch (kind) {
				case JsonValueKind.String: return _element.Value.GetString ();
				case JsonValueKind.Undefined: return "";
				case JsonValueKind.Object:
				case JsonValueKind.Array: return "";
				default: return _element.Value.GetRawText ();
				}
			}
		}

		public int AsInt { get { int.TryParse (Value, out int v); return v; } }
		public float AsFloat { get { float.TryParse (Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v); return v; } }

		public IEnumerable<JSONNode> Childs {
			get {
				if (kind == JsonValueKind.Array)
					return _element.Value.EnumerateArray ().Select (e => new JSONNode (e)).ToList ();
				if (kind == JsonValueKind.Object)
					return _element.Value.EnumerateObject ().Select (p => new JSONNode (p.Value)).ToList ();
				return new JSONNode[0];
			}
		}

		public override string ToString () { return _element.HasValue ? _element.Value.GetRawText () : ""; }

		public static bool operator == (JSONNode a, object b)
		{
			if (b == null)
				return a is null || a.kind == JsonValueKind.Undefined;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (JSONNode a, object b) { return !(a == b); }
		public override bool Equals (object o) { return this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }
	}
}
