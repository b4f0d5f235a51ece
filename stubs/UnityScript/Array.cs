// Replacement for the UnityScript runtime, which no registry serves: UnityScript's
// dynamic Array with the members that src/ calls (ListOfUpgrades).
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		private readonly List<object> items;

		public Array(object[] values) { items = new List<object>(values); }

		public void Add(object value) { items.Add(value); }

		/// <summary>Sorts in place, ascending, with the items' own comparison.</summary>
		public void Sort() { items.Sort(Comparer<object>.Default); }

		/// <summary>Removes and returns the last item.</summary>
		public object Pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public object this[int index]
		{
			get { return items[index]; }
		}
	}
}
