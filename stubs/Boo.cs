// Stand-in for UnityScript's runtime, Boo.Lang.Runtime.RuntimeServices: the two helpers the decompiled scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string a, string b) => a + b;
        public static string op_Addition(string a, object b) => a + Text(b);
        public static string op_Addition(object a, string b) => Text(a) + b;

        public static bool EqualityOperator(object a, object b) =>
            a == null || b == null ? a == b : a.Equals(b) || (IsNumber(a) && IsNumber(b) && Convert.ToDouble(a) == Convert.ToDouble(b));

        static bool IsNumber(object o) => o is int || o is float || o is double || o is long;

        // The runtime that the game was built for wrote a float with 7 significant digits and a double with 15.
        static string Text(object o) => o is float f ? f.ToString("G7") : o is double d ? d.ToString("G15") : o?.ToString();
    }
}
