// Stand-in for NewJSON, the outside JSON helper the Noah callbacks are read with: LitJson parses, objects come back as Hashtable, arrays as ArrayList.
using System.Collections;
using LitJson;

public static class NewJSON
{
	/// <summary>
	/// Numbers come back as int, long or double, as LitJson reads them. Text that is not JSON gives null.
	/// </summary>
	public static object JsonDecode(string json)
	{
		try
		{
			return ToValue(JsonMapper.ToObject(json));
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object ToValue(JsonData data)
	{
		if (data == null) return null;
		if (data.IsObject)
		{
			Hashtable table = new Hashtable();
			foreach (DictionaryEntry entry in (IDictionary)data)
			{
				table[entry.Key] = ToValue((JsonData)entry.Value);
			}
			return table;
		}
		if (data.IsArray)
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < data.Count; i++)
			{
				list.Add(ToValue(data[i]));
			}
			return list;
		}
		if (data.IsString) return (string)data;
		if (data.IsInt) return (int)data;
		if (data.IsLong) return (long)data;
		if (data.IsDouble) return (double)data;
		return (bool)data;
	}
}
