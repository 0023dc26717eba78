// Stand-in for the Procurios public JSON parser (JSON.cs, namespace Procurios.Public, which the
// program imports as System.Procurios.Public). It is not served by a registry, so this class
// hands the parsing on to Newtonsoft.Json and returns the shapes the Procurios parser returns:
// objects as Hashtable, arrays as ArrayList, numbers as double, plus string, bool and null.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Procurios.Public
{
    public class JSON
    {
        /// <summary>
        /// Parses the JSON string into a value. success is false when the text is not JSON
        /// (null is then returned).
        /// </summary>
        public static object JsonDecode(string json, ref bool success)
        {
            success = false;
            if (json == null)
                return null;
            try
            {
                JToken token = JToken.Parse(json);
                success = true;
                return ToValue(token);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Hashtable table = new Hashtable();
                    foreach (JProperty p in ((JObject)token).Properties())
                        table[p.Name] = ToValue(p.Value);
                    return table;
                case JTokenType.Array:
                    ArrayList list = new ArrayList();
                    foreach (JToken t in (JArray)token)
                        list.Add(ToValue(t));
                    return list;
                case JTokenType.Integer:
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }
    }
}
