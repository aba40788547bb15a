/*
 * Checks that CandidateComparer orders candidates by a rule's one or two priority indicators, and
 * that Position writes its fields as one CSV line with thousand separators and the rule name.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;

namespace Valvador.Tests
{
	public class RankingTests
	{
		static readonly DateTime Today = new DateTime(2024, 3, 5);

		static Quote MakeQuote(string code, DateTime date, double close, double volume)
		{
			Quote q = new Quote { Code = code, Name = "銘柄" + code };
			q.QVs[date] = new QV { Code = code, Date = date, C = close, V = volume };
			return q;
		}

		static string[] Rank(SortedList quotes, Rule rule)
		{
			ArrayList candidates = new ArrayList(quotes.Values);
			// A code with no entry in quotes, so the comparer must place a candidate that
			// Indicator cannot look up.
			candidates.Add(new Quote { Code = "1007" });   // 価格データに無いコード
			candidates.Sort(new CandidateComparer(rule, Today));
			return candidates.Cast<Quote>().Select(q => q.Code).ToArray();
		}

		[Fact]
		public void CandidatesAreOrderedByThePriorityIndicators()
		{
			SortedList quotes = new SortedList();
			foreach (Quote q in new[] {
				MakeQuote("1002", Today, 300, 10),
				MakeQuote("1005", Today, 200, 20),
				MakeQuote("1001", Today, 100, 10),
				MakeQuote("1003", Today, 200, 50),
				MakeQuote("1006", Today.AddDays(-1), 500, 90),   // その日の価格が無い
				MakeQuote("1004", Today, 200, 20) })
			{
				quotes[q.Code] = q;
			}
			Indicator close = new Indicator(quotes, QV.Kabuka.終値);
			Indicator volume = new Indicator(quotes, QV.Kabuka.出来高);

			Rule high = new Rule { priolIndicator = close, priolOrder = Rule.PriolOrder.High, priolIndicator2 = volume, priolOrder2 = Rule.PriolOrder.High };
			// With High the expected order rises by close (100, 200, 300), splits the 200 ties by
			// volume (20, 20, 50) and then by code, and ends with 1006, which has no price on
			// Today, and 1007.
			Assert.Equal(new[] { "1001", "1004", "1005", "1003", "1002", "1006", "1007" }, Rank(quotes, high));

			Rule low = new Rule { priolIndicator = close, priolOrder = Rule.PriolOrder.Low };
			// With Low and no second indicator the closes fall (300, 200, 100), and the three 200s
			// stay in code order.
			Assert.Equal(new[] { "1002", "1003", "1004", "1005", "1001", "1006", "1007" }, Rank(quotes, low));
		}

		[Fact]
		public void PositionIsWrittenAsOneCsvLine()
		{
			SortedList quotes = new SortedList();
			quotes["7203"] = new Quote { Code = "7203", Name = "トヨタ自動車" };
			Position p = new Position(quotes) { Code = "7203", Quantity = 1200, Market = "東証", BD = new DateTime(2024, 3, 5), BP = 2345.6, Memo = "m1", Memo2 = "m2" };
			// 1200 × 2345.6 = 2,814,720; the price is rounded to 2,346, and a missing rule is
			// written as null.
			Assert.Equal("7203,\"1,200\",東証,2024/03/05,トヨタ自動車,\"2,346\",\"2,814,720\",\"m1\",\"m2\",null", p.ToString());

			p.Rule = new Rule { Name = "ルール3" };
			// RuleIndex is expected to be the number at the end of the rule's Name.
			Assert.Equal(3, p.RuleIndex);
			Assert.EndsWith(",\"m2\",ルール3", p.ToString());
		}
	}
}
