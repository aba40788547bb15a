/*
 * Splits a call-like setting string into a name and comma-separated arguments.
 */
using System.Collections;

namespace Valvador
{
    internal static class Utility
    {
        // "TSWinNum(20)" のような文字列を関数名と引数の配列に分ける。字句解析のみ
        internal static ArrayList GetFuncNameAndArgs(string str, out string func)
        {
            // With no '(' IndexOf gives -1 and Substring throws; "f()" yields one empty argument.
            int open = str.IndexOf('(');
            func = str.Substring(0, open);
            string args = str.Substring(open + 1, str.LastIndexOf(')') - open - 1);
            return new ArrayList(args.Split(','));
        }
    }
}
