/*
 * Computes per-date counts over an Invester's History and trade records and caches them in
 * AllValues keyed by date, which ValueString only reads. The abstract base supplies date-to-index
 * lookup, a default fill calling CalcValue for each History date, bucketing of records by date, a
 * duration dialog, and a save format of class name plus Duration. Each subclass counts records
 * over a trailing window of Duration History entries: all records, those with BF above zero, or
 * those with BF at or below zero. Each subclass overrides CalcAllValue to bucket records once, and
 * it must be rerun after History, records or Duration change.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Windows.Forms ;

namespace Valvador
{
    // 時系列の各要素 ：Inverster　⇔　TimeSeries (n個)　⇔ TimeSeriesItem (個別要素)
    internal abstract class TimeSeriesItem   : ICloneable
    {
        internal Invester TheInvester ;   // どの株かを指定するために必要
        public TimeSeriesItem(Invester inv) { TheInvester = inv ; }

        public abstract object Clone() ;  // TradeRulesの　Cloneから呼ばれるコピー生成関数
        protected abstract double CalcValue(System.DateTime date) ; // 指定した日付の各値を計算する関数
        internal abstract string ValueString(System.DateTime date) ;   // 気配値表示する時に呼ばれて、各日付での値を文字列で返す関数
        internal abstract void SetParam() ;  // 個別のパラメータを設定する関数
        internal abstract string ToColumnString();  // 本体欄での一行表示 (個別のパラメータを反映して）


        /// <summary>
        /// Also the window length: counts at History index i cover indices i-Duration+1 through i,
        /// and the first Duration-1 dates get NaN.
        /// </summary>
        protected int Duration = 10 ;  // 期間、移動期間、ＲＳ期間、予想期間、などの期間 共通の定数として取り回す

        internal System.Collections.SortedList AllValues = new System.Collections.SortedList() ;  // 本体下の各値の表示の時に新規に計算した値を使用するが、その値を格納する場所
        internal string Name = "" ;  // TimeSeriesItem の名称 (実装する時には、必ずコンストラクタの中で定義する)
        internal string Description = "" ;   // 一行の説明　(実装するときにはコンストラクタの中で必ず定義する)

        #region 基本のツールたち
        // 日付 ⇔ History内　Indexの変換
        protected int Date2Index(System.DateTime date)
        {
            // IndexOfKey returns -1 for a date not in History; with Duration at least 1, the
            // subclasses' curr + 1 < Duration test then returns NaN.
            return TheInvester.History.IndexOfKey(date) ;
        }

        /// <summary>
        /// Default fill: one CalcValue call per History entry, stored under its Date. Subclasses
        /// override it because their CalcValue scans every record, costing dates times records.
        /// </summary>
        internal virtual void CalcAllValue()
        {
            ClearAllValue() ;
            foreach (Equity item in TheInvester.History.Values)
            {
                this.AllValues[item.Date] = this.CalcValue(item.Date) ;
            }
        }
        internal void ClearAllValue()
        {
            this.AllValues.Clear() ;
        }

        // 各日付でトレードのリストを作って返す （巨大な再利用が可能なプールをイメージ）
        protected System.Collections.SortedList CreateTradesAtDate()
        {
             // 各日付ごとに list 配列に　各日付けでのトレードを加えていく
            System.Collections.SortedList TradesAtDate = new SortedList()  ; // 日付でソート済みなことに注意

            // 各日付用の　トレード用配列を作る
            foreach (Equity e in this.TheInvester.History.Values)
            {
                // Every History date gets an empty list first, so days without trades still occupy
                // a slot in the sorted order.
                TradesAtDate[e.Date] = new System.Collections.ArrayList() ; 
            }

            // 各取引を日付にくわえる
            foreach (TradeRecord tr in this.TheInvester.TRecords)
            {
                ((ArrayList)TradesAtDate[tr.SD]).Add(tr) ;
            }
            // Subclasses walk back from a date's index to sum the previous Duration slots, one
            // slot per History date.
            return TradesAtDate ;
        }

        // 期間を設定するためのダイアログを呼び出す
        protected void SetDuration()
        {
            FormSetDuration f = new FormSetDuration(this.Duration, this.Name) ;
            f.StartPosition = FormStartPosition.CenterParent ;
            f.ShowDialog() ;
            // Cancel leaves Duration and the cache untouched.
            if (f.DialogResult == DialogResult.Cancel)
            {
                f.Dispose() ;
                return ;
            }
            // Any result other than OK or Cancel also leaves everything unchanged.
            if (f.DialogResult == DialogResult.OK)
            {
                int backup = this.Duration ;    // もし期間が変わったら、計算済みの値を破棄する
                this.Duration = f.Duration ;
                if (this.Duration != backup)
                {
                    // Cached values belong to the old window, so they are dropped; ValueString
                    // then returns empty strings until CalcAllValue runs again.
                    this.AllValues.Clear() ;
                }
            }
            f.Dispose() ;
        }
        #endregion

        #region セーブ・ロード用
        // セーブ用の文字列を返す
        internal string ToSaveString()
        {
            // Only Duration is persisted; e.g. a TSWinNum with Duration 5 yields "TSWinNum(5)".
            return this.GetType().Name + "(" + this.Duration.ToString() + ")" ;
        }           

        // セーブ用のデータを解析して、自分のデータを再現する     
        internal void ParseSaveString(string str)
        {
            string func;
            ArrayList args = Utility.GetFuncNameAndArgs(str, out func); // 上記のToSaveStringの構文を解釈する。字句解析のみ。意味解析は行わない
            // Only args[0] is read and func is ignored; a non-integer there makes int.Parse throw
            // before Duration is assigned.
            this.Duration = int.Parse((string)args[0]);
        }

        #endregion
    }


    // トレード数
    internal class TSTradeNum : TimeSeriesItem
    {
        /// <summary>
        /// Name and Description are set here, as the base class expects every subclass to do.
        /// </summary>
        public TSTradeNum(Invester invester) : base(invester) 
        {
            this.Description = "指定期間のトレード数の合計." ;
            this.Name = "期間総トレード数" ;
        }

        internal override string   ToColumnString()
        {
            // For Duration 10 this gives Name followed by "[10]".
            return this.Name + "[" + this.Duration.ToString() + "]";
        }

        public override object Clone()  
        {
            // Only Duration is copied; the clone shares the same Invester and starts with an empty
            // AllValues cache.
            return new TSTradeNum(this.TheInvester) { Duration = Duration } ;      
        }

        internal override void SetParam()
        {
            this.SetDuration() ;
        }

        internal override void CalcAllValue()
        {
            this.AllValues.Clear() ;
            // Bucketing once lets each date sum Duration lists instead of scanning every record
            // again.
            System.Collections.SortedList tradesAtDate    = this.CreateTradesAtDate() ;

            foreach (System.DateTime dt in tradesAtDate.Keys)
            {
                int curr = tradesAtDate.IndexOfKey(dt) ;

                // Too few earlier dates for a full window: e.g. with Duration 3, indices 0 and 1
                // get NaN and index 2 is the first counted.
                if (curr < this.Duration - 1)
                {
                    AllValues[dt] = double.NaN ;
                    continue ;
                }

                int n = 0 ;
                // Sums the list sizes at curr, curr-1, ..., curr-Duration+1; with Duration 3 at
                // index 5 that is indices 5, 4 and 3. A Duration of 0 skips the loop and stores 0.
                for (int i = 0 ; i < this.Duration ; i++)
                {
                    ArrayList aDayTrades         = (ArrayList)tradesAtDate.GetByIndex(curr - i) ;  // 取引のある日
                    n += aDayTrades.Count ;
                }
                AllValues[dt]   = (double)n ;
            }
        }

        protected override double CalcValue(System.DateTime date)
        {
            int curr = Date2Index(date) ;
            // Same window as CalcAllValue, expressed as a date range: NaN until Duration entries
            // exist up to this date.
            if (curr + 1 < Duration)
            {
                return double.NaN ;
            }

            // First date inside the window. Both bounds are inclusive, so with Duration 3 at index
            // 5, records dated from index 3's date through date are counted.
            System.DateTime startDate = ((Equity)this.TheInvester.History.GetByIndex(curr - this.Duration + 1)).Date ;
            int tradeNum   = 0 ;
            foreach (TradeRecord t in this.TheInvester.TRecords)
            {
                if (startDate <= t.SD && t.SD <= date)
                {
                    tradeNum ++ ;
                }
            }
            return tradeNum ;
        }

        // 売買履歴の表示の時に呼ばれるメソッド
        internal override string ValueString(System.DateTime date)
        {
            if (AllValues.ContainsKey(date))
            {
                // The format groups thousands without decimals, e.g. 1234 shows as "1,234"; a NaN
                // entry prints the culture's NaN symbol.
                return ((double)AllValues[date]).ToString("###,##0") ;
            }
            else
            {
                // No cached value for this date, e.g. after a Duration change or before
                // CalcAllValue.
                return "" ;
            }
        }
    }


    // 勝ちトレード数
    internal class TSWinNum : TimeSeriesItem
    {
        public TSWinNum(Invester invester) : base(invester)
        {
            this.Description = "指定期間の勝ちトレード数の合計.損益±０は、負けトレード扱い";
            this.Name = "期間勝トレード数" ;
        }

        internal override string ToColumnString()
        {
            return this.Name + "[" + this.Duration.ToString() + "]";
        }

        public override object Clone()  
        {
            // As in TSTradeNum, only Duration carries over to the copy.
            return new TSWinNum(this.TheInvester) { Duration = Duration } ;      
        }

        internal override void SetParam()
        {
            this.SetDuration() ;
        }

        internal override void CalcAllValue()
        {
            this.AllValues.Clear() ;
            System.Collections.SortedList tradesAtDate    = this.CreateTradesAtDate() ;

            foreach (System.DateTime dt in tradesAtDate.Keys)
            {
                int curr = tradesAtDate.IndexOfKey(dt) ;

                if (curr < this.Duration - 1)
                {
                    AllValues[dt] = double.NaN ;
                    continue ;
                }

                int n = 0 ;
                for (int i = 0 ; i < this.Duration ; i++)
                {
                    ArrayList aDayTrades         = (ArrayList)tradesAtDate.GetByIndex(curr - i) ;  // 取引のある日
                    foreach (TradeRecord t in aDayTrades)
                    {
                        // Strictly above zero; a BF of exactly zero is left to TSLossNum, as the
                        // Description states.
                        if (t.BF > 0)
                        {
                            n ++ ;
                        }
                    }
                }
                AllValues[dt]   = (double)n ;
            }
        }

        protected override double CalcValue(System.DateTime date)
        {
            int curr = Date2Index(date) ;
            if (curr + 1 < Duration)
            {
                return double.NaN ;
            }

            System.DateTime startDate = ((Equity)this.TheInvester.History.GetByIndex(curr - this.Duration + 1)).Date ;
            int tradeNum   = 0 ;
            foreach (TradeRecord t in this.TheInvester.TRecords)
            {
                // Applies the same BF > 0 filter as the bucketed path.
                if (startDate <= t.SD && t.SD <= date && t.BF > 0)
                {
                    tradeNum ++ ;
                }
            }
            return tradeNum ;
        }

        // 売買履歴の表示の時に呼ばれるメソッド
        internal override string ValueString(System.DateTime date)
        {
            if (AllValues.ContainsKey(date))
            {
                return ((double)AllValues[date]).ToString("###,##0") ;
            }
            else
            {
                return "" ;
            }
        }

    }

    // 負けトレード数
    internal class TSLossNum : TimeSeriesItem
    {
        public TSLossNum(Invester invester) : base(invester) 
        {
            this.Description = "指定期間の負けトレード数の合計.損益±０は、負けトレード扱い" ;
            this.Name = "期間負トレード数" ;
        }

        internal override string ToColumnString()
        {
            return this.Name + "[" + this.Duration.ToString() + "]";
        }

        public override object Clone()  
        {
            return new TSLossNum(this.TheInvester) { Duration = Duration } ;      
        }

        internal override void SetParam()
        {
            this.SetDuration() ;
        }

        internal override void CalcAllValue()
        {
            this.AllValues.Clear() ;
            System.Collections.SortedList tradesAtDate    = this.CreateTradesAtDate() ;

            foreach (System.DateTime dt in tradesAtDate.Keys)
            {
                int curr = tradesAtDate.IndexOfKey(dt) ;

                if (curr < this.Duration - 1)
                {
                    AllValues[dt] = double.NaN ;
                    continue ;
                }

                int n = 0 ;
                for (int i = 0 ; i < this.Duration ; i++)
                {
                    ArrayList aDayTrades         = (ArrayList)tradesAtDate.GetByIndex(curr - i) ;  // 取引のある日
                    foreach (TradeRecord t in aDayTrades)
                    {
                        // At or below zero, the complement of TSWinNum's test, so a zero BF counts
                        // here.
                        if (t.BF <= 0)
                        {
                            n ++ ;
                        }
                    }
                }
                AllValues[dt]   = (double)n ;
            }
        }

        protected override double CalcValue(System.DateTime date)
        {
            int curr = Date2Index(date) ;
            if (curr + 1 < Duration)
            {
                return double.NaN ;
            }

            System.DateTime startDate = ((Equity)this.TheInvester.History.GetByIndex(curr - this.Duration + 1)).Date ;
            int tradeNum   = 0 ;
            foreach (TradeRecord t in this.TheInvester.TRecords)
            {
                // Same BF <= 0 filter as the bucketed path.
                if (startDate <= t.SD && t.SD <= date && t.BF <= 0 )
                {
                    tradeNum ++ ;
                }
            }
            return tradeNum ;
        }

        // 売買履歴の表示の時に呼ばれるメソッド
        internal override string ValueString(System.DateTime date)
        {
            if (AllValues.ContainsKey(date))
            {
                // Formatted like the other counts, so the three columns read alike.
                return ((double)AllValues[date]).ToString("###,##0") ;
            }
            else
            {
                // Empty until CalcAllValue fills this date.
                return "" ;
            }
        }
    }
}
