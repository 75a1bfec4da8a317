// Stand-in for UnityScript's Array (UnityScript.Lang.Array): a growable list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : List<object>
    {
        public Array() { }
        public Array(params object[] items) : base(items) { }
        /// <summary>
        /// Read-only here; UnityScript's Array length can also be set.
        /// </summary>
        public int length { get { return Count; } }
        public void push(object value) { Add(value); }
    }
}
