// Replacement for JsonFx's JsonReader, handing on to Newtonsoft.Json: reads JSON into classes with
// public fields, arrays (also jagged), lists, Dictionary<string,T> and bare values. Lenient like the
// game expects: unknown members are ignored, numbers convert between integer and floating point
// (1.0 into an int), quoted numbers are read as numbers, null into a number gives 0. Empty, blank or
// "null" text gives null (default(T) for value types).
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			MissingMemberHandling = MissingMemberHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			Converters = { new NumberConverter() },
		};

		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrWhiteSpace(value)) return default(T);
			return JsonConvert.DeserializeObject<T>(value, settings);
		}

		// Reads int, long, float and double from any number or numeric string; null gives 0.
		class NumberConverter : JsonConverter
		{
			public override bool CanWrite { get { return false; } }

			public override bool CanConvert(Type t)
			{
				return t == typeof(int) || t == typeof(long) || t == typeof(float) || t == typeof(double);
			}

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type t, object existing, JsonSerializer serializer)
			{
				object v = reader.Value;
				if (reader.TokenType == JsonToken.Null || (v is string && ((string)v).Trim() == "")) v = 0;
				else if (v is string) v = decimal.Parse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture);
				else if (!(v is IConvertible)) throw new JsonSerializationException("Expected a number at " + reader.Path);
				return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}
}
