#pragma warning disable CS8618

using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;

namespace Valvador
{
    /// <summary>
    /// Each property pairs a C# name with the exact JSON key in JsonProperty, so binding depends
    /// only on the attribute string. The long-typed ones also name ParseStringConverter because
    /// their values are read from JSON strings.
    /// </summary>
    public class AOrderList
    {
        [JsonProperty("sOrderWarningCode")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderWarningCode { get; set;}

        /// <summary>
        /// Text fields like this one have no converter and take the JSON string as given.
        /// </summary>
        [JsonProperty("sOrderWarningText")]
        public string SOrderWarningText { get; set; }

        [JsonProperty("sOrderOrderNumber")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderOrderNumber { get; set; }

        [JsonProperty("sOrderIssueCode")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderIssueCode { get; set; }

        [JsonProperty("sOrderSizyouC")]
        public string SOrderSizyouC { get; set; }

        [JsonProperty("sOrderZyoutoekiKazeiC")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderZyoutoekiKazeiC { get; set; }

        [JsonProperty("sGenkinSinyouKubun")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SGenkinSinyouKubun { get; set; }

        [JsonProperty("sOrderBensaiKubun")]
        public string SOrderBensaiKubun { get; set; }

        [JsonProperty("sOrderBaibaiKubun")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderBaibaiKubun { get; set; }

        [JsonProperty("sOrderOrderSuryou")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderOrderSuryou { get; set; }

        [JsonProperty("sOrderCurrentSuryou")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderCurrentSuryou { get; set; }

        /// <summary>
        /// Kept as a string rather than parsed, so its text passes through without any numeric
        /// conversion.
        /// </summary>
        [JsonProperty("sOrderOrderPrice")]
        public string SOrderOrderPrice { get; set; }

        [JsonProperty("sOrderCondition")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderCondition { get; set; }

        [JsonProperty("sOrderOrderPriceKubun")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderOrderPriceKubun { get; set; }

        [JsonProperty("sOrderGyakusasiOrderType")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderGyakusasiOrderType { get; set; }

        [JsonProperty("sOrderGyakusasiZyouken")]
        public string SOrderGyakusasiZyouken { get; set; }

        [JsonProperty("sOrderGyakusasiKubun")]
        public string SOrderGyakusasiKubun { get; set; }

        [JsonProperty("sOrderGyakusasiPrice")]
        public string SOrderGyakusasiPrice { get; set; }

        [JsonProperty("sOrderTriggerType")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderTriggerType { get; set; }

        [JsonProperty("sOrderTatebiType")]
        public string SOrderTatebiType { get; set; }

        [JsonProperty("sOrderZougen")]
        public string SOrderZougen { get; set; }

        [JsonProperty("sOrderYakuzyouSuryo")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderYakuzyouSuryo { get; set; }

        [JsonProperty("sOrderYakuzyouPrice")]
        public string SOrderYakuzyouPrice { get; set; }

        [JsonProperty("sOrderUtidekiKbn")]
        public string SOrderUtidekiKbn { get; set; }

        [JsonProperty("sOrderSikkouDay")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderSikkouDay { get; set; }

        [JsonProperty("sOrderStatusCode")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderStatusCode { get; set; }

        [JsonProperty("sOrderStatus")]
        public string SOrderStatus { get; set; }

        [JsonProperty("sOrderYakuzyouStatus")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderYakuzyouStatus { get; set; }

        [JsonProperty("sOrderOrderDateTime")]
        public string SOrderOrderDateTime { get; set; }

        [JsonProperty("sOrderOrderExpireDay")]
        public string SOrderOrderExpireDay { get; set; }

        [JsonProperty("sOrderKurikosiOrderFlg")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderKurikosiOrderFlg { get; set; }

        [JsonProperty("sOrderCorrectCancelKahiFlg")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SOrderCorrectCancelKahiFlg { get; set; }

        [JsonProperty("sGaisanDaikin")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long SGaisanDaikin { get; set; }
    }

    /// <summary>
    /// Bridges string-encoded integers and long: reading expects a string token holding an integer,
    /// and writing emits the number as a quoted string.
    /// </summary>
    internal class ParseStringConverter : JsonConverter
    {
        /// <summary>
        /// Consulted when the converter is registered on a serializer; through the JsonConverter
        /// attributes above, it is attached to those properties directly.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public   override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            // A JSON null short-circuits to null without parsing, which fits the long? case
            // accepted by CanConvert.
            if (reader.TokenType == JsonToken.Null) return null;
            var value = serializer.Deserialize<string>(reader);
            long l;
            // Int64.TryParse with default integer style and the current culture accepts e.g.
            // "1024" → 1024 and rejects "abc" or "1.5".
            if (Int64.TryParse(value, out l))
            {
                return l;
            }
            // Unparsable text ends deserialization with this exception instead of substituting
            // zero.
            throw new Exception("Cannot unmarshal type long");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            // Null writes a JSON null, mirroring the read side.
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }
            var value = (long)untypedValue;
            // Writes the number as a string, e.g. 1024 becomes "1024", so the output matches the
            // quoted form ReadJson expects.
            serializer.Serialize(writer, value.ToString());
            return;
        }

        /// <summary>
        /// One shared instance; the converter holds no state, so a single object can serve any
        /// number of properties.
        /// </summary>
        public static readonly ParseStringConverter Singleton = new ParseStringConverter();
    }
}
