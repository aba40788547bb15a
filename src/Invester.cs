using System.Collections;

namespace Valvador
{
    // 一銘柄のバックテスト結果
    internal class Invester
    {
        internal SortedList History = new SortedList();   // 日付をキーにした Equity の履歴
        internal ArrayList TRecords = new ArrayList();    // TradeRecord の一覧
    }

    // 履歴の一点
    internal class Equity
    {
        internal System.DateTime Date;
    }

    // 一回のトレード
    internal class TradeRecord
    {
        internal System.DateTime SD;   // トレードの日付 (History の日付のいずれか)
        internal double BF;            // 損益
    }
}
