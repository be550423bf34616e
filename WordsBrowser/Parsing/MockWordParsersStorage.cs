/*
 * Returns a fixed parser set and ignores parsersInUse. It tries to load a Yandex parser plugin
 * into its own application domain, then adds two regex-based parsers for Wiktionary and Lingvo
 * addresses. Managing parsers by name is not supported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using AK.Utility;
using WordsBrowser.Common;
using WordsBrowser.SiteHandlers;

namespace WordsBrowser.Parsing
{
  public class MockWordParsersStorage : IWordParsersStorage
  {
    public IEnumerable<Tuple<string, IWordParser>> GetParsers(IEnumerable<string> parsersInUse)
    {
      var wordParsers = new List<Tuple<string, IWordParser>>();

      var yandexDomain = AppDomain.CreateDomain("Yandex");
      try
      {
        var yandexDllPath = System.IO.Path.Combine(SettingsHelper.GetExePath(), @"Plugins\wbyandex.dll");
        var ywp = (IWordParser)yandexDomain.CreateInstanceFromAndUnwrap(yandexDllPath, "wbyandex.YandexWordParser");
        wordParsers.Add(new Tuple<string, IWordParser>("Yandex", ywp));
      }
      catch (Exception)
      {

      }

      #region 1. Wiktionary
      // The lookbehind requires the wiki path prefix, so the match is the word text that follows
      // it in the address.
      var wp = new RemWordParser("en.wiktionary.org", @"(?<=en.wiktionary.org\/wiki\/)\w{1,}[\s?\w{1,}]*");
      wordParsers.Add(new Tuple<string, IWordParser>("Wiktionary", wp));
      #endregion

      #region 2. Lingvo
      //Lingvo
      var wpLingvo2 = new RemWordParser("lingvo-online.ru", @"(?<=www.lingvo-online.ru\/ru\/Translate\/en-ru\/)\w{1,}[\s?\w{1,}]*");
      wordParsers.Add(new Tuple<string, IWordParser>("Lingvo", wpLingvo2));
      #endregion

      return wordParsers;
    }
    /// <summary>
    /// Each name-based management call throws NotSupportedException.
    /// </summary>
    public void AddParser(string parserName)
    {
      throw new NotSupportedException();
    }
    public void RemoveParser(string parserName)
    {
      throw new NotSupportedException();
    }
    public IEnumerable<string> GetAllParsersNames()
    {
      throw new NotSupportedException();
    }
  }
}
