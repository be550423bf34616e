using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Models;

namespace WordsBrowser.Extensions
{
  public static class WordLinkEnumerableHelper
  {
    /// <summary>
    /// Использую этот метод в том случае, когда элементы коллекции появились не в результате действия с классом DictWordLink
    /// (после добавления слова некоторым образом у заново сделанных записей нет ID, установливаем значение здесь).
    /// </summary>
    /// <param name="existedWords"></param>
    /// <param name="ids"></param>
    public static void SetIdsToWords(this IEnumerable<WordLink> existedWords, List<long> ids)
    {
      int i = 0;
      foreach (var wr in existedWords.Where(wr => wr.Id == 0))
      {
        if (i <= ids.Count - 1)
        {
          wr.Id = ids[i];
          i++;
        }
        else break;
      }
    }
  }
}
