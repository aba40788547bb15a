/*
 * Holds one security's prices for one date (open, high, low, close, an averaged open, volume, a
 * split/merge ratio and a free-text mark). Records sort by closing price through CompareTo, copy
 * field by field through Clone, classify as up, down or flat candles, and print as a
 * comma-separated line.
 */
using System;
using System.IO.Compression;
using System.Windows.Forms;

namespace Valvador
{
    // 調査用の価格データ
    internal class QV : IComparable
    {
        /// <summary>
        /// ４本値のインデックスクラス
        /// </summary>
        public enum Kabuka
        {
            /// <summary>
            /// Members take the values 0 to 7 in the order listed.
            /// </summary>
            始値,
            高値,
            安値,
            終値,
            平均足始値,
            平均足終値,
            出来高,
            売買代金
        }

        /// <summary>
        /// 株式コード
        /// </summary>
        public string Code;

        /// <summary>
        /// 動的な項目マル、バツ等
        /// </summary>
        public string Mar = "";

        // 日付
        public DateTime Date;

        // 高値
        public double H;

        // 安値
        public double L;

        // 始値
        public double O;

        // 平均足始値
        public double Oave;

        // 終値
        public double C;

        // 出来高
        public double V;

        // 分割・併合値
        public double Ratio = 1;

        // IComparable インターフェイスの実装
        public int CompareTo(object other)
        {
            // Orders by C only: C=100 against C=120 gives -1. The other object must be a non-null
            // QV, or the cast throws. A NaN close compares as equal to anything.
            if (C < ((QV)other).C)
            {
                return -1;
            }
            else if (C > ((QV)other).C)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        // 複製
        public QV Clone()
        {
            return new QV
            {
                C = C,
                H = H,
                L = L,
                O = O,
                Oave = Oave,
                V = V,
                Code = Code,
                Date = Date,
                Ratio = Ratio,
                Mar = Mar
            };
        }

        // 陽/陰線の判定
        public bool IsPosi
        {
            get
            {
                // For non-NaN prices exactly one of IsPosi, IsNega and IsDouji is true; a NaN in O
                // or C makes all three false.
                return C > O;
            }
        }

        public bool IsNega
        {
            get
            {
                return C < O;
            }
        }

        public bool IsDouji
        {
            get
            {
                return O == C;
            }
        }

        public bool IsDouji4
        {
            get
            {
                // True only when all four prices match, e.g. 500, 500, 500, 500.
                if (O == C && O == L && O == H)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public override string ToString()
        {
            // Prices print in the order O, L, H, C, with two decimals and group separators (1234.5
            // becomes "1,234.50"). Volume is rounded to an integer with no separators.
            return "[" + Code + "]" + Date.ToString("yyyy/MM/dd") + "," + Mar + "," + O.ToString("###,##0.00") + ", " + L.ToString("###,##0.00") + ", " + H.ToString("###,##0.00") + ", " + C.ToString("###,##0.00") + ", " + V.ToString("#####0") + ", " + Ratio.ToString();
        }
    }
}
