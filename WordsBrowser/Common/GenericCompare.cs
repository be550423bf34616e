/*
 * Equality comparer that compares objects by a key taken from the supplied selector. Equality uses
 * the key's Equals, and the hash uses the key's GetHashCode, with 0 for a null key.
 */
using System;
using System.Collections.Generic;

namespace WordsBrowser.Common
{
	public class GenericCompare<T> : IEqualityComparer<T> where T : class
	{
		private Func<T, object> _expr { get; set; }
		public GenericCompare(Func<T, object> expr)
		{
			this._expr = expr;
		}
		public bool Equals(T x, T y)
		{
			var first = _expr.Invoke(x);
			var sec = _expr.Invoke(y);
			if (first != null && first.Equals(sec))
				return true;
			else
				return false;
		}

		public int GetHashCode(T obj)
		{
			var key = _expr.Invoke(obj);
			return key == null ? 0 : key.GetHashCode();
		}
	}
}
