// Stand-in for UnityScript.Lang.Array, UnityScript's growable list of objects, with the members
// that the converted scripts call. No registry serves it.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public Array()
		{
		}

		public Array(IEnumerable items)
		{
			foreach (var item in items) Add(item);
		}

		public int length
		{
			get { return Count; }
		}

		public int Push(object value)
		{
			Add(value);
			return Count;
		}

		// A plain array of the given element type, holding the same items in order.
		public System.Array ToBuiltin(Type type)
		{
			var builtin = System.Array.CreateInstance(type, Count);
			CopyTo(builtin);
			return builtin;
		}
	}
}
