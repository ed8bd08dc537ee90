using System.Collections.Generic;

namespace InfoDiffusion.Words
{
    /// <summary>
    /// 文件名排序：数字按数值比较，其余字符忽略大小写，如 1.jpg, 2.jpg, 10.jpg
    /// </summary>
    public class FileComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                int c;
                if (IsDigit(x[i]) && IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && IsDigit(x[i])) i++;
                    while (j < y.Length && IsDigit(y[j])) j++;
                    // Leading zeros are dropped, so 007 and 7 tie. A longer digit run is the
                    // larger number, so no integer parse is needed.
                    string a = x.Substring(si, i - si).TrimStart('0');
                    string b = y.Substring(sj, j - sj).TrimStart('0');
                    c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                }
                else
                {
                    // Non-digit characters compare case-insensitively, so b2 and B2 tie.
                    c = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                    i++;
                    j++;
                }
                if (c != 0) return c;
            }
            // After a common prefix the shorter name sorts first. Both names must be non-null.
            return (x.Length - i).CompareTo(y.Length - j);
        }

        private static bool IsDigit(char c)
        {
            return c >= '0' && c <= '9';
        }
    }
}
