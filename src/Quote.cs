using System.Collections;

namespace Valvador
{
	/// <summary>
	/// 一銘柄
	/// </summary>
	internal class Quote
	{
		internal string Code;

		internal string Name;

		/// <summary>
		/// 日付をキーにした QV の価格データ
		/// </summary>
		internal SortedList QVs = new SortedList();
	}
}
