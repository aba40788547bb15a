/*
 * Maps Tiingo's daily price JSON array to TiingoHistoricalJson objects and back, using one shared
 * settings object. Price, volume, dividend and split fields stay strings, so any numeric parsing
 * happens where the rows are used.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValvadorTiingo
{
	/// <summary>
	/// Tiingoの日足履歴データ
	/// </summary>
	internal class TiingoHistoricalJson
	{
		/// <summary>
		/// JsonProperty lets Newtonsoft bind these internal properties under their lowercase JSON
		/// names.
		/// </summary>
		[JsonProperty("date")]
		internal DateTimeOffset Date { get; set; }

		[JsonProperty("close")]
		internal string Close { get; set; }

		[JsonProperty("high")]
		internal string High { get; set; }

		[JsonProperty("low")]
		internal string Low { get; set; }

		[JsonProperty("open")]
		internal string Open { get; set; }

		[JsonProperty("volume")]
		internal string Volume { get; set; }

		[JsonProperty("adjClose")]
		internal string AdjClose { get; set; }

		[JsonProperty("adjHigh")]
		internal string AdjHigh { get; set; }

		[JsonProperty("adjLow")]
		internal string AdjLow { get; set; }

		[JsonProperty("adjOpen")]
		internal string AdjOpen { get; set; }

		[JsonProperty("adjVolume")]
		internal string AdjVolume { get; set; }

		[JsonProperty("divCash")]
		internal string DivCash { get; set; }

		[JsonProperty("splitFactor")]
		internal string SplitFactor { get; set; }

		/// <summary>
		/// Returns null for the JSON literal null; malformed text throws a JsonException.
		/// </summary>
		public static TiingoHistoricalJson[] FromJson(string json)
		{
			return JsonConvert.DeserializeObject<TiingoHistoricalJson[]>(json, Converter.Settings);
		}
	}

	internal static class Serialize
	{
		public static string ToJson(this TiingoHistoricalJson[] self)
		{
			return JsonConvert.SerializeObject(self, Converter.Settings);
		}
	}

	internal static class Converter
	{
		/// <summary>
		/// DateParseHandling.None keeps date text raw until the converter fills Date.
		/// AssumeUniversal reads a date with no offset, such as 2020-01-02, as UTC. With
		/// MetadataPropertyHandling.Ignore, properties such as $type are not read specially.
		/// </summary>
		public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
			DateParseHandling = DateParseHandling.None,
			Converters =
			{
				new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
			}
		};
	}
}
