/*
 * Turns an address into candidate words by asking each parser that the storage returns for the
 * names saved in settings. The parser list is built lazily and cached. Adding or removing a parser
 * goes to the storage and then drops the cache, so the next read rebuilds the list from the
 * current settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using WordsBrowser.Common;

namespace WordsBrowser.Parsing
{
  /// <summary>
  /// Определяет функциональность для вывода списка возможных слов заданного текста.
  /// </summary>
  public class WordParserManager
  {
    private readonly IWordParsersStorage _wordParsersStorage;
    private Lazy<List<Tuple<string, IWordParser>>> _lazyParsers;

    public WordParserManager(IWordParsersStorage wordParsersStorage)
    {
      _wordParsersStorage = wordParsersStorage;
    }

    /// <summary>
    /// Возвращает список распарсенных слов. Если парсинг невозможен - пустой список.
    /// </summary>
    /// <param name="address">Адрес для парсинга</param>
    /// <returns></returns>
    public IEnumerable<string> GetParsedWords(string address)
    {
      var allWords = new List<Tuple<string, bool>>();
      foreach (var tuple in Parsers)
      {
        // Parsers that cannot handle the address add nothing, so with no match the result is an
        // empty list.
        if (tuple.Item2.CanBeParsed(address))
        {
          allWords.Add(new Tuple<string, bool>(tuple.Item2.GetWord(address), tuple.Item2.IsParsed));
        }
      }

      // Words from parsers whose IsParsed is true come first, then each group is sorted
      // alphabetically. For example, (b, true), (a, false), (c, true) gives b, c, a.
      return allWords.OrderByDescending(t => t.Item2).
        ThenBy(t1 => t1.Item1).
        Select(tf => tf.Item1).ToList();
    }

    private List<Tuple<string, IWordParser>> Parsers
    {
      get
      {
        if (_lazyParsers == null)
        {
          // The list is built on the first read of Value, not here. Passing false makes this Lazy
          // not thread-safe.
          _lazyParsers = new Lazy<List<Tuple<string, IWordParser>>>(() =>
          {
            var parsersInUse = GetParsersInUse();
            return _wordParsersStorage.GetParsers(parsersInUse).ToList();
          }, false);
        }

        return _lazyParsers.Value;
      }
    }

    public bool IsParsersInit()
    {
      // True once Parsers has been read since construction or since the last add or remove.
      return _lazyParsers != null;
    }

    public IEnumerable<string> GetWorkingParsersNames()
    {
      // Names come from the cached list, so reading them builds it if needed.
      return Parsers.Select(t => t.Item1);
    }

    public IEnumerable<string> GetAllParsersNames()
    {
      return _wordParsersStorage.GetAllParsersNames();
    }

    public void AddParser(string parserName)
    {
      _wordParsersStorage.AddParser(parserName);
      ResetParsersCache();
    }

    public void RemoveParser(string parserName)
    {
      _wordParsersStorage.RemoveParser(parserName);
      ResetParsersCache();
    }

    private void ResetParsersCache()
    {
      _lazyParsers = null;
    }

    public string[] GetParsersInUse()
    {
      return Properties.Settings.Default.ParsersInUse;
    }
  }
}
