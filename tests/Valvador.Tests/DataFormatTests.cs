/*
 * Pins down the text formats the program reads and writes: CSV line splitting, order-list JSON
 * whose numbers arrive as strings, Tiingo price-history JSON, and the price record's ordering,
 * copying, candle flags and text form.
 */
using System;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using ValvadorTiingo;
using Xunit;

namespace Valvador.Tests
{
	public class DataFormatTests
	{
		[Fact]
		public void CsvLineIsSplitOutsideQuotes()
		{
			Assert.Equal(new[] { "a", "b" }, CSVHandler.SplitCSVString("a,b"));
			// The comma inside quotes stays in the field, the quotes are dropped, and the trailing
			// comma adds a final empty field.
			Assert.Equal(new[] { "a", "b,c", "" }, CSVHandler.SplitCSVString("a,\"b,c\","));
			// Empty input gives null rather than an empty array, while null input throws.
			Assert.Null(CSVHandler.SplitCSVString(""));
			Assert.Throws<ArgumentNullException>(() => CSVHandler.SplitCSVString(null));
		}

		[Fact]
		public void OrderListReadsAndWritesIntegersAsStrings()
		{
			string json = "[{\"sOrderOrderNumber\":\"12345\",\"sOrderIssueCode\":\"7203\",\"sOrderOrderSuryou\":\"100\",\"sOrderOrderPrice\":\"2345.5\",\"sOrderStatus\":\"受付済\"},"
				+ "{\"sOrderOrderNumber\":\"12346\",\"sOrderIssueCode\":\"6758\",\"sOrderOrderSuryou\":\"200\",\"sOrderOrderPrice\":\"0\",\"sOrderStatus\":\"全部約定\"}]";
			AOrderList[] orders = JsonConvert.DeserializeObject<AOrderList[]>(json);
			// The quoted "12345" must land in a long property, and code and quantity in integers,
			// while price and status stay text.
			Assert.Equal(new long[] { 12345, 12346 }, orders.Select(o => o.SOrderOrderNumber));
			Assert.Equal(6758, orders[1].SOrderIssueCode);
			Assert.Equal(200, orders[1].SOrderOrderSuryou);
			Assert.Equal("2345.5", orders[0].SOrderOrderPrice);
			Assert.Equal("全部約定", orders[1].SOrderStatus);

			// Serializing writes the number back in quotes, the same form as the input.
			Assert.Contains("\"sOrderOrderNumber\":\"12345\"", JsonConvert.SerializeObject(orders[0]));
			// A quantity that is not digits must make deserialization fail rather than give zero.
			Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<AOrderList[]>("[{\"sOrderOrderSuryou\":\"百\"}]"));
		}

		[Fact]
		public void TiingoHistoryReadsUtcDatesAndTextPrices()
		{
			string json = "[{\"date\":\"2024-01-02T00:00:00.000Z\",\"close\":185.64,\"high\":188.44,\"low\":183.885,\"open\":187.15,\"volume\":82488674},"
				+ "{\"date\":\"2024-01-03T00:00:00.000Z\",\"close\":184.25,\"high\":185.88,\"low\":183.43,\"open\":184.22,\"volume\":58414460}]";
			TiingoHistoricalJson[] days = TiingoHistoricalJson.FromJson(json);
			Assert.Equal(new DateTimeOffset(2024, 1, 3, 0, 0, 0, TimeSpan.Zero), days[1].Date);
			// The trailing Z must come back as a zero offset, not the local one.
			Assert.Equal(TimeSpan.Zero, days[0].Date.Offset);
			// Numeric JSON values are kept as their text, e.g. 185.64 becomes "185.64".
			Assert.Equal("185.64", days[0].Close);
			Assert.Equal("58414460", days[1].Volume);

			TiingoHistoricalJson[] again = TiingoHistoricalJson.FromJson(days.ToJson());
			Assert.Equal(days[1].Date, again[1].Date);
			Assert.Equal("183.43", again[1].Low);
		}

		[Fact]
		public void PriceRecordSortsByCloseClonesAndTellsItsCandle()
		{
			QV up = new QV { Code = "1001", Date = new DateTime(2024, 1, 5), O = 100, H = 120, L = 95, C = 110, V = 1000 };
			QV down = new QV { O = 110, H = 112, L = 90, C = 95 };
			QV flat = new QV { O = 100, H = 100, L = 100, C = 100 };
			QV cross = new QV { O = 100, H = 105, L = 98, C = 100 };

			ArrayList list = new ArrayList { up, down, flat };
			list.Sort();
			// The expected order follows C: 95, 100, 110.
			Assert.Equal(new[] { down, flat, up }, list.Cast<QV>());

			QV copy = up.Clone();
			copy.C = 1;
			Assert.Equal(110, up.C);

			Assert.True(up.IsPosi && !up.IsNega && !up.IsDouji);
			Assert.True(down.IsNega && !down.IsPosi);
			Assert.True(flat.IsDouji && flat.IsDouji4);
			// cross has O equal to C but H and L apart, so it passes IsDouji and fails IsDouji4;
			// flat, with all four equal, passes both.
			Assert.True(cross.IsDouji && !cross.IsDouji4);
			Assert.Equal("[1001]2024/01/05,,100.00, 95.00, 120.00, 110.00, 1000, 1", up.ToString());
		}
	}
}
