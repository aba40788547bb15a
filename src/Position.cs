/*
 * Holds one trade: its direction, BP, BD, quantity and code, plus price extremes, exit state and
 * the governing rule. ToString looks up the code in the shared sorted list passed to the
 * constructor to get a quote name, and writes one comma-separated row.
 */
using Valvador;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Valvador
{
    class Position
    {
        /// <summary>
        /// 買建:false
        /// 売建:true
        /// </summary>
        internal bool IsShort;
        internal double BP;
        internal System.DateTime BD;
        internal double Quantity;
        internal string Code;
        System.Collections.SortedList _items;
        internal System.DateTime MaxPriceDate;
        internal System.DateTime MinPriceDate;
        /// <summary>
        /// Because of these starting extremes, any real price is above MaxPrice and below MinPrice
        /// until a value is stored.
        /// </summary>
        internal double MaxPrice = double.MinValue;
        internal double MinPrice = double.MaxValue;
        internal string Market;
        internal System.Collections.ArrayList RemindValue = new System.Collections.ArrayList();
        internal int NPCount = 0;
        public string Memo = "";
        public string Memo2 = "";
        Rule _rule;
        internal Rule Rule
        {
            get { return _rule; }
            set
            {
                _rule = value;
                // Strips ルール from the name and parses the rest, so ルール3 gives RuleIndex 3. Other
                // text in the name makes int.Parse throw.
                RuleIndex = int.Parse(_rule.Name.Replace("ルール", ""));
            }
        }
        public object MemoObject;
        internal bool ExitConditionRealized = false;
        internal System.DateTime ExitConditionRealizedDate = DateTime.MaxValue;
        internal double ExitSasi;
        internal bool EnforceExitAtYori;
        internal int RuleIndex = -1;
        internal Position(System.Collections.SortedList items)
        {
            this._items = items;
        }
        public override string ToString()
        {
            // A missing key makes the SortedList return null, and reading q.Name then throws.
            Quote q = (Quote)_items[Code];
            // Numbers get thousands separators and quotes so commas stay inside one field; BP 1200
            // and Quantity 100 give "1,200" and "120,000".
            return Code + "," + "\"" + Quantity.ToString("###,##0") + "\"" + "," + Market + "," + BD.ToString("yyyy/MM/dd") + "," + q.Name + "," + "\"" + BP.ToString("###,##0") + "\"" + "," + "\"" + (BP * Quantity).ToString("###,##0") + "\"" + "," + "\"" + Memo + "\"" + "," + "\"" + Memo2 + "\"" + "," + (this.Rule == null ? "null" : this.Rule.ToString());
        }
    }
}
