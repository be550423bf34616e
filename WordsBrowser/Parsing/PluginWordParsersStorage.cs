using System;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Common;

namespace WordsBrowser.Parsing
{
  class PluginWordParsersStorage : IWordParsersStorage
  {
    private IEnumerable<string> _parsersNames;
    private Dictionary<string, Tuple<string, string>> _pluginsNameTypePathDictionary;
    private Dictionary<string, Tuple<IWordParser, AppDomain>> _parserDictionary;
    private readonly string _exePath;
    public PluginWordParsersStorage(string exePath)
    {
      _exePath = exePath;
      _parserDictionary = new Dictionary<string, Tuple<IWordParser, AppDomain>>();
    }

   
    /// <summary>
    /// Loads any requested plugin that is not loaded yet. The result lists only the loaded parsers
    /// in parsersInUse. Selection is lazy, so the dictionary is read when the result is enumerated.
    /// </summary>
    public IEnumerable<Tuple<string, IWordParser>> GetParsers(IEnumerable<string> parsersInUse)
    {
      foreach (var kvp in PluginsNameTypePathDictionary.Where(kvp => parsersInUse.Contains(kvp.Key)))
      {
        if (!_parserDictionary.ContainsKey(kvp.Key))
        {
          AddParser(kvp.Key, kvp.Value.Item1, kvp.Value.Item2);
        }
      }

      return _parserDictionary.Where(kvp => parsersInUse.Contains(kvp.Key)).Select(kvp => new Tuple<string, IWordParser>(kvp.Key, kvp.Value.Item1));
    }

    /// <summary>
    /// Each plugin gets its own AppDomain so that RemoveParser can unload its assembly.
    /// </summary>
    private Tuple<IWordParser, AppDomain> LoadPlugin(string pluginName, string typeName, string assmPath)
    {
      var appDomain = AppDomain.CreateDomain(pluginName);
      var plugin = (IWordParser)appDomain.CreateInstanceFromAndUnwrap(assmPath, typeName);
      return new Tuple<IWordParser, AppDomain>(plugin, appDomain);
    }
    public IEnumerable<string> GetAllParsersNames()
    {
      if (_parsersNames == null)
      {
        _parsersNames = PluginsNameTypePathDictionary.Select(kvp => kvp.Key).ToList();
      }
      return _parsersNames;
    }

    private Dictionary<string, Tuple<string, string>> PluginsNameTypePathDictionary
    {
      get
      {
        if (_pluginsNameTypePathDictionary == null)
        {
          // Plugin discovery runs in a temporary domain that is unloaded right afterwards, even
          // when discovery throws, so the scanned assemblies are not kept loaded. The result is
          // cached for the life of this object.
          var pluginDomain = AppDomain.CreateDomain("PluginDomain");
          try
          {
            var commonDllFile = System.IO.Path.Combine(_exePath, "WordsBrowser.Common.dll");
            var td = (TypesDiscoverer)pluginDomain.CreateInstanceFromAndUnwrap(commonDllFile, "WordsBrowser.Common.TypesDiscoverer");
            _pluginsNameTypePathDictionary = td.GetAssemblyPathTypeCollection(System.IO.Path.Combine(_exePath, "Plugins"));
          }
          finally
          {
            AppDomain.Unload(pluginDomain);
          }
        }

        return _pluginsNameTypePathDictionary;
      }
    }

    private void AddParser(string pluginName, string typeName, string assmPath)
    {
      var tpAp = LoadPlugin(pluginName, typeName, assmPath);
      _parserDictionary.Add(pluginName, tpAp);
    }

    /// <summary>
    /// A second add of the same name does nothing. A name not found among the discovered plugins
    /// throws KeyNotFoundException.
    /// </summary>
    public void AddParser(string parserName)
    {
      if (_parserDictionary.ContainsKey(parserName))
      {
        return;
      }

      var tt = PluginsNameTypePathDictionary[parserName];
      AddParser(parserName, tt.Item1, tt.Item2);
    }

    /// <summary>
    /// Unloads the plugin's domain before dropping it, which releases the plugin assembly. An
    /// unknown name throws KeyNotFoundException.
    /// </summary>
    public void RemoveParser(string parserName)
    {
      AppDomain.Unload(_parserDictionary[parserName].Item2);
      _parserDictionary.Remove(parserName);
    }
  }
}
