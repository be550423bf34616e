using System;
using System.Collections.Generic;
using System.Linq;

namespace WordsBrowser.Extensions
{
  public static class CollectionUtils
  {
    /// <summary>
    /// Removes the element with the specified key from the System.Collections.Generic.Dictionary&lt;TKey, TValue&gt;
    ///
    ///Returns bool value whatever the key exists or not.
    ///This method copied from Dictionary.Remove with
    ///extending return value check.
    /// </summary>
    /// <typeparam name="K"></typeparam>
    /// <typeparam name="V"></typeparam>
    /// <param name="dic"></param>
    /// <param name="key"></param>
    /// <returns>Returns bool value whatever the key exists or not</returns>
    public static Boolean RemoveWithCheck<K, V>(this Dictionary<K, V> dic, K key)
    {
      V val;
      var ex = dic.TryGetValue(key, out val);
      if (ex)
        dic.Remove(key);

      return ex;
    }
  }
}
