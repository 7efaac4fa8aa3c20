// Stand-in for the JSONObject library: a JSON tree with keys kept in order. Parsing is handed to
// System.Text.Json; print() writes one line of JSON that parses back to the same tree.
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public ArrayList list = new ArrayList();
	public ArrayList keys = new ArrayList();
	public string str;
	public float n;
	public bool b;

	public JSONObject() { }

	public JSONObject(Type t) { type = t; }

	public JSONObject(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			Read(doc.RootElement);
		}
	}

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject())
			{
				JSONObject child = new JSONObject();
				child.Read(p.Value);
				keys.Add(p.Name);
				list.Add(child);
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement item in e.EnumerateArray())
			{
				JSONObject child = new JSONObject();
				child.Read(item);
				list.Add(child);
			}
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			str = e.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			n = (float)e.GetDouble();
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			b = e.GetBoolean();
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	public void AddField(string name, JSONObject obj)
	{
		if (Type.NULL == type) type = Type.OBJECT;
		keys.Add(name);
		list.Add(null == obj ? new JSONObject(Type.NULL) : obj);
	}

	// A null string is JSON null.
	public void AddField(string name, string val)
	{
		JSONObject obj = new JSONObject(null == val ? Type.NULL : Type.STRING);
		obj.str = val;
		AddField(name, obj);
	}

	public void AddField(string name, bool val)
	{
		JSONObject obj = new JSONObject(Type.BOOL);
		obj.b = val;
		AddField(name, obj);
	}

	public void AddField(string name, float val)
	{
		JSONObject obj = new JSONObject(Type.NUMBER);
		obj.n = val;
		AddField(name, obj);
	}

	public void AddField(string name, int val) { AddField(name, (float)val); }

	public string print()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb)
	{
		switch (type)
		{
		case Type.OBJECT:
			sb.Append('{');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) sb.Append(',');
				sb.Append(Quote((string)keys[i])).Append(':');
				((JSONObject)list[i]).Print(sb);
			}
			sb.Append('}');
			break;
		case Type.ARRAY:
			sb.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) sb.Append(',');
				((JSONObject)list[i]).Print(sb);
			}
			sb.Append(']');
			break;
		case Type.STRING:
			sb.Append(Quote(str));
			break;
		case Type.NUMBER:
			sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
			break;
		case Type.BOOL:
			sb.Append(b ? "true" : "false");
			break;
		default:
			sb.Append("null");
			break;
		}
	}

	static string Quote(string s)
	{
		return JsonSerializer.Serialize(s, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}
}
