// Replacement for JsonFx's JsonWriter, handing on to Newtonsoft.Json: writes an object's public fields
// and properties (arrays, lists and dictionaries as JSON arrays and objects) on one line.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
