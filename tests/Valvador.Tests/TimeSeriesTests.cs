/*
 * Checks the windowed trade counters on a five-day history: the counts per window, how the period
 * is saved, loaded and cloned, and how the period dialog changes it. Values sets a period of 3
 * through the save string before computing, and Answer drives the modal dialog from a timer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Valvador.Tests
{
	public class TimeSeriesTests
	{
		static DateTime Day(int d)
		{
			return new DateTime(2024, 1, d);
		}

		// ５日の履歴：１日 勝ち、２日 負けと±０、４日 負け、５日 勝ち
		static Invester MakeInvester()
		{
			Invester inv = new Invester();
			for (int d = 1; d <= 5; d++)
			{
				inv.History[Day(d)] = new Equity { Date = Day(d) };
			}
			inv.TRecords.Add(new TradeRecord { SD = Day(1), BF = 100 });
			inv.TRecords.Add(new TradeRecord { SD = Day(2), BF = -50 });
			inv.TRecords.Add(new TradeRecord { SD = Day(2), BF = 0 });
			inv.TRecords.Add(new TradeRecord { SD = Day(4), BF = -30 });
			inv.TRecords.Add(new TradeRecord { SD = Day(5), BF = 10 });
			return inv;
		}

		static string[] Values(TimeSeriesItem item)
		{
			// For example "TSTradeNum(3)", the same form that ToSaveString produces.
			item.ParseSaveString(item.GetType().Name + "(3)");
			item.CalcAllValue();
			return Enumerable.Range(1, 5).Select(d => item.ValueString(Day(d))).ToArray();
		}

		[Fact]
		public void CountsTradesWinsAndLossesInTheWindow()
		{
			Invester inv = MakeInvester();
			TSTradeNum trades = new TSTradeNum(inv);
			// Trades per day are 1, 2, 0, 1, 1, so three-day sums from day 3 give 3, 3, 2; days 1
			// and 2 have fewer than three days behind them and read NaN.
			Assert.Equal(new[] { "NaN", "NaN", "3", "3", "2" }, Values(trades));
			Assert.Equal(new[] { "NaN", "NaN", "1", "0", "1" }, Values(new TSWinNum(inv)));
			// The zero result on day 2 counts as a loss, giving 2, then 3 (−50, 0, −30), then 1.
			Assert.Equal(new[] { "NaN", "NaN", "2", "3", "1" }, Values(new TSLossNum(inv)));
			Assert.True(double.IsNaN((double)trades.AllValues[Day(2)]));
			Assert.Equal("期間総トレード数[3]", trades.ToColumnString());
		}

		[Fact]
		public void SaveStringAndCloneKeepThePeriod()
		{
			TSWinNum item = new TSWinNum(MakeInvester());
			item.ParseSaveString("TSWinNum(20)");
			Assert.Equal("TSWinNum(20)", item.ToSaveString());

			TSWinNum loaded = new TSWinNum(MakeInvester());
			loaded.ParseSaveString(item.ToSaveString());
			Assert.Equal("期間勝トレード数[20]", loaded.ToColumnString());
			Assert.Equal("TSWinNum(20)", ((TSWinNum)loaded.Clone()).ToSaveString());
		}

		// 開いたダイアログに期間を入れて、OKかキャンセルを押す。ダイアログのタイトルを返す
		static string Answer(TimeSeriesItem item, int period, bool ok)
		{
			string title = null;
			Timer timer = new Timer { Interval = 50 };
			// SetParam blocks in the modal dialog, so the click must come from a Forms Timer,
			// whose ticks run inside the dialog's message loop; polling every 50 ms covers the
			// time before the dialog opens.
			timer.Tick += (sender, e) =>
			{
				FormSetDuration dialog = Application.OpenForms.OfType<FormSetDuration>().FirstOrDefault();
				if (dialog == null)
				{
					return;
				}
				// Stopped first so that only one click is made.
				timer.Stop();
				title = dialog.Text;
				dialog.numericDuration.Value = period;
				((Button)(ok ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
			};
			timer.Start();
			item.SetParam();
			timer.Dispose();
			return title;
		}

		[Fact]
		public void DialogChangesThePeriodOnlyOnOK()
		{
			TSTradeNum item = new TSTradeNum(MakeInvester());
			item.CalcAllValue();

			Assert.Equal("期間総トレード数", Answer(item, 4, true));
			Assert.Equal("期間総トレード数[4]", item.ToColumnString());
			// Changing the period with OK is expected to clear the computed values.
			Assert.Empty(item.AllValues);

			item.CalcAllValue();
			Answer(item, 4, true);
			// OK with an unchanged period keeps the values, and Cancel below changes nothing.
			Assert.Equal(5, item.AllValues.Count);

			Answer(item, 7, false);
			Assert.Equal("期間総トレード数[4]", item.ToColumnString());
			Assert.Equal(5, item.AllValues.Count);
		}
	}
}
