namespace Valvador
{
	/// <summary>
	/// 売買ルール
	/// </summary>
	internal class Rule
	{
		/// <summary>
		/// 優先順位の並び順
		/// </summary>
		internal enum PriolOrder
		{
			High,
			Low
		}

		/// <summary>
		/// "ルール" と番号（例: ルール3）
		/// </summary>
		internal string Name;

		/// <summary>
		/// 注文候補の優先順位を決めるインジケータ（２番目はnullでもよい）
		/// </summary>
		internal Indicator priolIndicator;
		internal PriolOrder priolOrder;
		internal Indicator priolIndicator2;
		internal PriolOrder priolOrder2;

		public override string ToString()
		{
			return this.Name;
		}
	}
}
