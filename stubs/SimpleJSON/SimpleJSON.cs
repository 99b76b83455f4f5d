// Stand-in for the SimpleJSON library: a JSON tree with the members the game calls. A missing key
// gives a node that == null and reads as ""/0/false, with an empty AsArray/AsObject; foreach over
// an array gives nodes, over an object KeyValuePair<string, JSONNode>; ToString() is compact JSON.
// The parsing itself is System.Text.Json's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace SimpleJSON {
  public static class JSON {
    public static JSONNode Parse(string aJSON) {
      return JSONNode.Parse(aJSON);
    }
  }

  public abstract class JSONNode : IEnumerable {
    public virtual JSONNode this[string aKey] { get { return new JSONMissing(); } set { } }
    public virtual JSONNode this[int aIndex] { get { return new JSONMissing(); } set { } }
    public virtual int Count { get { return 0; } }
    public virtual string Value { get { return ""; } set { } }

    public virtual int AsInt {
      // A number with a fraction, such as "2.9", falls back to the float here and truncates to 2,
      // where SimpleJSON's AsInt gives 0 for any text that does not parse as an int.
      get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : (int)AsFloat; }
    }

    public virtual float AsFloat {
      get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0; }
    }

    public virtual bool AsBool {
      get { return bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value); }
    }

    public virtual JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(); } }
    public virtual JSONClass AsObject { get { return this as JSONClass ?? new JSONClass(); } }

    public virtual void Add(string aKey, JSONNode aItem) {
    }

    public virtual void Add(JSONNode aItem) {
      Add("", aItem);
    }

    public virtual IEnumerator GetEnumerator() {
      yield break;
    }

    internal abstract void Write(StringBuilder builder);

    public override string ToString() {
      StringBuilder builder = new StringBuilder();
      Write(builder);
      return builder.ToString();
    }

    public static implicit operator JSONNode(string s) {
      return new JSONData(s);
    }

    public static implicit operator string(JSONNode d) {
      return d == null ? null : d.Value;
    }

    public static bool operator ==(JSONNode a, object b) {
      bool aNull = ReferenceEquals(a, null) || a is JSONMissing;
      if (b == null || b is JSONMissing) {
        return aNull;
      }
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(JSONNode a, object b) {
      return !(a == b);
    }

    public override bool Equals(object obj) {
      return this == obj;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    /// <summary>The tree of the text, or null when the text is empty.</summary>
    public static JSONNode Parse(string aJSON) {
      if (string.IsNullOrWhiteSpace(aJSON)) {
        return null;
      }
      using (JsonDocument document = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip })) {
        return From(document.RootElement);
      }
    }

    private static JSONNode From(JsonElement element) {
      switch (element.ValueKind) {
        case JsonValueKind.Object:
          JSONClass obj = new JSONClass();
          foreach (JsonProperty property in element.EnumerateObject()) {
            obj.Add(property.Name, From(property.Value));
          }
          return obj;
        case JsonValueKind.Array:
          JSONArray array = new JSONArray();
          foreach (JsonElement item in element.EnumerateArray()) {
            array.Add(From(item));
          }
          return array;
        case JsonValueKind.String:
          return new JSONData(element.GetString());
        case JsonValueKind.Number:
          return new JSONData(element.GetRawText(), true);
        case JsonValueKind.True:
          return new JSONData("true", true);
        case JsonValueKind.False:
          return new JSONData("false", true);
        default:
          return new JSONData("null", true);
      }
    }

    internal static void Quote(StringBuilder builder, string text) {
      builder.Append(JsonSerializer.Serialize(text ?? ""));
    }
  }

  public class JSONArray : JSONNode {
    private readonly List<JSONNode> list = new List<JSONNode>();

    public override JSONNode this[int aIndex] {
      get { return aIndex < 0 || aIndex >= list.Count ? new JSONMissing() : list[aIndex]; }
      set {
        if (aIndex < 0 || aIndex >= list.Count) {
          list.Add(value);
        }
        else {
          list[aIndex] = value;
        }
      }
    }

    public override JSONNode this[string aKey] { get { return new JSONMissing(); } set { list.Add(value); } }
    public override int Count { get { return list.Count; } }

    public override void Add(string aKey, JSONNode aItem) {
      list.Add(aItem);
    }

    public override IEnumerator GetEnumerator() {
      return list.GetEnumerator();
    }

    internal override void Write(StringBuilder builder) {
      builder.Append('[');
      for (int i = 0; i < list.Count; ++i) {
        if (i > 0) {
          builder.Append(',');
        }
        list[i].Write(builder);
      }
      builder.Append(']');
    }
  }

  public class JSONClass : JSONNode {
    private readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

    public override JSONNode this[string aKey] {
      get { return dict.TryGetValue(aKey, out JSONNode node) ? node : new JSONMissing(); }
      set { dict[aKey] = value; }
    }

    /// <summary>
    /// This indexer has no setter, so assigning by index on an object does nothing here, while
    /// SimpleJSON replaces the value at that position.
    /// </summary>
    public override JSONNode this[int aIndex] {
      get { return aIndex < 0 || aIndex >= dict.Count ? new JSONMissing() : dict.ElementAt(aIndex).Value; }
    }

    public override int Count { get { return dict.Count; } }
    public Dictionary<string, JSONNode> GetDict { get { return dict; } }

    public override void Add(string aKey, JSONNode aItem) {
      // Only a null key gets a fresh GUID here; SimpleJSON gives one to an empty key too. So
      // Add(item) on an object, which passes "", keeps just the last item, under the key "".
      dict[aKey ?? Guid.NewGuid().ToString()] = aItem;
    }

    public override IEnumerator GetEnumerator() {
      return dict.ToList().GetEnumerator();
    }

    internal override void Write(StringBuilder builder) {
      builder.Append('{');
      bool first = true;
      foreach (KeyValuePair<string, JSONNode> pair in dict) {
        if (!first) {
          builder.Append(',');
        }
        first = false;
        Quote(builder, pair.Key);
        builder.Append(':');
        pair.Value.Write(builder);
      }
      builder.Append('}');
    }
  }

  public class JSONData : JSONNode {
    private string data;
    private readonly bool literal;

    public JSONData(string aData) {
      data = aData;
    }

    internal JSONData(string aData, bool literal) {
      data = aData;
      this.literal = literal;
    }

    public override string Value { get { return data; } set { data = value; } }

    internal override void Write(StringBuilder builder) {
      // Numbers, true, false and null are written bare here, while SimpleJSON's JSONData writes
      // every value in quotes.
      if (literal) {
        builder.Append(data);
      }
      else {
        Quote(builder, data);
      }
    }
  }

  /// <summary>What a missing key or index gives: equal to null, read as empty.</summary>
  internal class JSONMissing : JSONNode {
    internal override void Write(StringBuilder builder) {
    }
  }
}
