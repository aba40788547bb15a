/*
 * Splits one comma-separated line into its fields. A comma inside double quotes does not split,
 * and one pair of enclosing quotes is stripped from each field. A trailing comma is appended when
 * missing so that the loop's split branch also emits the final field.
 */
using System;
using System.Collections;

namespace Valvador
{
    internal class CSVHandler
    {
        public CSVHandler()
        {
        }

        /// <summary>
        /// Example: a,"b,c",d becomes a,"b,c",d, and yields a, b,c and d.
        /// </summary>
        public static string[] SplitCSVString(string str)
        {
            if (str == null)
            {
                throw new ArgumentNullException("str");
            }
            else if (str.Length == 0)
            {
                // Empty input gives null rather than an empty array.
                return null;
            }

            // 末尾の文字が「,」でない場合
            bool endsWithComma = str[str.Length - 1] == ',';
            // When the line already ends with a comma, the loop emits only the fields before it,
            // so the empty last field is added after the loop.
            if (!endsWithComma)
            {
                // 末尾に「,」を追加する
                str = str.Insert(str.Length, ",");
            }

            int strStartIndex = 0;
            int strLength = str.Length;
            int cutWordStartIndex = 0;
            char ch = '\0';
            // The quote state is toggled by every double quote, so a comma is treated as a
            // separator only after an even number of quotes.
            bool inQuotes = false;

            //カット文字列保存用
            ArrayList arrayList = new ArrayList();

            // 文字列の最初から最後まで
            for (; strStartIndex < strLength; strStartIndex++)
            {
                // 指定位置の文字を抜き出す
                ch = str[strStartIndex];

                // ダブルクォーテーションの外の「,」で分割する
                if (inQuotes == false && ch == ',')
                {
                    // 区切り位置までの文字列を抜き出す
                    string oneWord = str.Substring(cutWordStartIndex, strStartIndex - cutWordStartIndex);
                    // Only one outer pair is removed, and quotes inside the field are kept as they
                    // are.
                    if (oneWord.StartsWith("\"") && oneWord.EndsWith("\""))
                    {
                        // 前後に「"」が存在する場合には前後の余計な文字を除去する
                        oneWord = oneWord.Substring(1, oneWord.Length - 2);
                    }
                    // 配列に文字列を追加
                    arrayList.Add(oneWord);

                    // 次の検索開始位置をセット
                    cutWordStartIndex = strStartIndex + 1;
                }
                else if (ch == '"')
                {
                    // 文字列が「"」ならinQuotesを逆にする
                    inQuotes = !inQuotes;
                }
            }

            // 元の行の最後の文字が「,」の場合は、空の文字を加える。
            if (endsWithComma)
            {
                // Example: a,b, gives a, b and then this empty field, three fields in all.
                arrayList.Add("");
            }

            // 配列をstring[]に変換して返す
            return (string[])arrayList.ToArray(typeof(string));
        }
    }
}
