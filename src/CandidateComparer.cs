/*
 * Orders candidate quotes for a Rule on a fixed date. It compares the value of rule.priolIndicator
 * first, then priolIndicator2 when that is set and the first comparison ties, then Code. Indicator
 * values are recomputed on every comparison, so sorting costs as much as the indicator calls it
 * makes.
 */
using System;
using System.Collections;

namespace Valvador
{
	/// <summary>
	/// Orderの候補をソートするクラス
	/// </summary>
	internal class CandidateComparer : IComparer
	{
		private Rule _rule;

		private DateTime _date;

		internal CandidateComparer(Rule rule, DateTime date)
		{
			this._rule = rule;
			this._date = date;
		}

		/// <summary>
		/// xがyよりも大なり：１　等しい:0 小なり:-1
		/// </summary>
		private int CompareQuote(Quote quote1, Quote quote2, Indicator priolIndicator, Rule.PriolOrder priolOrder)
		{
			/// EXCEPTION対応 ///
			double valueX;
			try
			{
				// NaN or an exception becomes MaxValue under High and MinValue otherwise. In both
				// cases the quote compares as greater, so an ascending sort puts it last.
				valueX = priolIndicator.CalcValue(this._date, quote1.Code, 0, null);

				if (double.IsNaN(valueX))
				{
					if (priolOrder == Rule.PriolOrder.High)
						valueX = Double.MaxValue;
					else
						valueX = Double.MinValue;
				}
			}
			catch
			{
				if (priolOrder == Rule.PriolOrder.High)
					valueX = Double.MaxValue;
				else
					valueX = Double.MinValue;
			}

			/// EXCEPTION対応 ///
			double valueY;

			try
			{
				valueY = priolIndicator.CalcValue(this._date, quote2.Code, 0, null);

				if (double.IsNaN(valueY))
				{
					if (priolOrder == Rule.PriolOrder.High)
						valueY = Double.MaxValue;
					else
						valueY = Double.MinValue;
				}
			}
			catch
			{
				if (priolOrder == Rule.PriolOrder.High)
					valueY = Double.MaxValue;
				else
					valueY = Double.MinValue;
			}

			// High keeps the natural order and any other priolOrder reverses it; values 5 and 3
			// give 1 under High and -1 otherwise.
			if (valueX > valueY)
			{
				if (priolOrder == Rule.PriolOrder.High)
					return 1;
				else
					return -1;

			}
			else if (valueX < valueY)
			{
				if (priolOrder == Rule.PriolOrder.High)
					return -1;
				else
					return 1;
			}

			return 0;

		}

		public int Compare(object quote1, object quote2)
		{

			int result = this.CompareQuote((Quote)quote1, (Quote)quote2, this._rule.priolIndicator, this._rule.priolOrder);

			if (result == 0 && _rule.priolIndicator2 != null)
			{
				result = this.CompareQuote((Quote)quote1, (Quote)quote2, this._rule.priolIndicator2, this._rule.priolOrder2);
			}


			// The final Code comparison keeps the order the same on every run when indicator
			// values tie.
			if (result == 0)
				return ((Quote)quote1).Code.CompareTo(((Quote)quote2).Code);
			else
				return result;

		}
	}
}
