/*
 * Reads one price figure for a stock on a day or an earlier bar. It looks the code up in the
 * shared SortedList of Quote, finds the day's position in its date-sorted QVs, steps back, and
 * uses the Kabuka chosen at construction to pick the field.
 */
using System;
using System.Collections;

namespace Valvador
{
	/// <summary>
	/// 価格のインジケータ
	/// </summary>
	internal class Indicator
	{
		/// <summary>
		/// Codeをキーにした Quote の一覧
		/// </summary>
		private SortedList _quotes;

		private QV.Kabuka _kabuka;

		internal Indicator(SortedList quotes, QV.Kabuka kabuka)
		{
			this._quotes = quotes;
			this._kabuka = kabuka;
		}

		/// <summary>
		/// codeの銘柄の、dateからago本前の値。その日の価格が無ければNaN、codeが無ければ例外
		/// </summary>
		internal double CalcValue(DateTime date, string code, int ago, Position position)
		{
			SortedList qvs = ((Quote)this._quotes[code]).QVs;
			// IndexOfKey gives -1 for a missing date, so the index goes negative and NaN is
			// returned; e.g. a date at index 4 with ago 2 reads index 2.
			int index = qvs.IndexOfKey(date) - ago;
			if (index < 0)
			{
				return double.NaN;
			}
			QV qv = (QV)qvs.GetByIndex(index);

			switch (this._kabuka)
			{
				case QV.Kabuka.始値:
					return qv.O;
				case QV.Kabuka.高値:
					return qv.H;
				case QV.Kabuka.安値:
					return qv.L;
				case QV.Kabuka.終値:
					return qv.C;
				case QV.Kabuka.平均足始値:
					return qv.Oave;
				case QV.Kabuka.平均足終値:
					// The mean of the four fields, e.g. 100, 120, 95 and 110 gives 106.25.
					return (qv.O + qv.H + qv.L + qv.C) / 4;
				case QV.Kabuka.出来高:
					return qv.V;
				default:
					return qv.C * qv.V;
			}
		}
	}
}
