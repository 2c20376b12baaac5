// Stand-in for the UnityScript runtime: its growable Array, late-bound calls and built-in parseInt.
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang
{
    /// <summary>A list of any values that grows when an index past its end is set.</summary>
    public class Array
    {
        readonly List<object> items;

        public Array() => items = new List<object>();
        public Array(int length) => items = new List<object>(new object[length]);
        public Array(params object[] items) => this.items = items.ToList();

        public int length
        {
            get => items.Count;
            set { while (items.Count < value) items.Add(null); if (items.Count > value) items.RemoveRange(value, items.Count - value); }
        }

        public object this[int index]
        {
            get => items[index];
            set { if (index >= items.Count) length = index + 1; items[index] = value; }
        }
    }

    public static class UnityRuntimeServices
    {
        /// <summary>Calls the named method of target with args.</summary>
        public static object Invoke(object target, string name, object[] args, System.Type scriptBaseType) =>
            target.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value);
    }
}
