// Stand-in for Boo's RuntimeServices (Boo.Lang.Runtime), the dynamic helpers UnityScript-converted code calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static bool IsNumber(object o)
        {
            return o is int || o is float || o is double || o is long || o is short || o is byte || o is uint || o is ulong || o is decimal || o is sbyte || o is ushort;
        }

        public static bool EqualityOperator(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
            if (a is string || b is string) return a is string && b is string && (string) a == (string) b;
            return ReferenceEquals(a, b) || a.Equals(b);
        }

        public static float UnboxSingle(object o) { return Convert.ToSingle(o is string ? float.Parse((string) o, CultureInfo.InvariantCulture) : o); }
        public static int UnboxInt32(object o) { return Convert.ToInt32(o is float || o is double ? Math.Truncate(Convert.ToDouble(o)) : o); }

        public static object Coerce(object o, Type type)
        {
            if (type == typeof(string)) return o == null ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
            if (o == null || type.IsInstanceOfType(o)) return o;
            return Convert.ChangeType(o, type, CultureInfo.InvariantCulture);
        }

        public static bool ToBool(object o)
        {
            if (o == null) return false;
            if (o is bool) return (bool) o;
            if (IsNumber(o)) return Convert.ToDouble(o) != 0;
            if (o is string) return ((string) o).Length > 0;
            return true;
        }

        public static string op_Addition(string a, object b) { return a + Convert.ToString(b, CultureInfo.InvariantCulture); }
    }
}
