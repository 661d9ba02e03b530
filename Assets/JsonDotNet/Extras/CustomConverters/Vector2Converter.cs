/*
 * A Json.NET converter used only when writing Vector2. It serializes the value's x and y (not its
 * computed members, whose normalized vector would loop) to a token and, when that token is an
 * object, puts a "Keys" array in front naming the x and y properties it found. CanRead is false,
 * so reading falls back to Json.NET's normal handling.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
    public class Vector2Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Vector2 vector = (Vector2) value;
            JToken tokenized = JToken.FromObject(new { vector.x, vector.y });

            if ( tokenized.Type != JTokenType.Object )
            {
                tokenized.WriteTo(writer);
            }
            else
            {
                JObject o = (JObject) tokenized;
                var keys = o.Properties().Where(p => p.Name == "x" || p.Name == "y")
                    .Select(p => p.Name).ToList();

                // Example: an object holding x and y gets {"Keys":["x","y"],...} ahead of its own
                // properties. Keys follows the object's property order and lists no other names.
                o.AddFirst(new JProperty("Keys", new JArray(keys)));
                o.WriteTo(writer);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof (Vector2);
        }
    }
}
