// Stand-in for the Boo.Lang runtime that code converted from UnityScript calls: late-bound slices,
// truth values, string addition and property sets, done by reflection.

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Sets target[args[0..^1]] = args[^1]; an empty name means the indexer.</summary>
        public static void SetSlice(object target, string name, object[] args)
        {
            var property = target.GetType().GetProperty(name == string.Empty ? "Item" : name);
            property.SetValue(target, args[^1], args[..^1]);
        }

        public static bool ToBool(object value) => value is bool b ? b : value != null;

        public static string op_Addition(int lhs, string rhs) => lhs + rhs;

        public static void SetProperty(object target, string name, object value) =>
            target.GetType().GetProperty(name).SetValue(target, value);
    }
}
