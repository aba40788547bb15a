using System.Windows.Forms;

namespace Valvador
{
    // Cost型クラスの宣言
    class Cost
    {
        internal double Interest;       // 金利
        internal double Tesu;           // 手数料
        internal double TesuConst;      // 定額の場合は１
        /// <summary>
        /// Used instead of Interest when selling a position that was opened by buying.
        /// </summary>
        internal double InterestSell;   // クーリング用の金利 （買で乗った玉売りの場合、金利が違う）
    }
}
