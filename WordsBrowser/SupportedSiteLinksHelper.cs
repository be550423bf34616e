/*
 * Maps the configured parser plugin names to the sites they support, and builds lookup addresses
 * for words on those sites. Plugin-to-site data, with a sort number for each site, comes from an
 * XML file beside the executable. When that file is missing, the data comes from a built-in
 * provider and is saved to the file. The supported-site queries resolve each parser name through
 * that dictionary. Word links come from per-site handler delegates fetched by plugin name. The
 * dictionary and the handler table are each built on first use and reused after that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AK.Utility;
using AK.WinForms.Messages;
using WordsBrowser.Models;
using WordsBrowser.SiteHandlers;

namespace WordsBrowser
{
    internal class SupportedSiteLinksHelper
    {
        #region Const
        private const string XMLFILENAME = "SupSiteLink.xml";
        #endregion

        #region Fields
        /// <summary>
        /// Null until SiteHandlers is first read. After that it holds one delegate per site whose
        /// plugin supplied a handler.
        /// </summary>
        private Dictionary<SiteLink, Func<string, string>> _siteHandlers;
        private IEnumerable<string> _parserNames;
        /// <summary>
        /// The Lazy wrapper is only created on first access to PluginSitelinkDictionary, so the
        /// file is not read while the helper is being constructed.
        /// </summary>
        private Lazy<Dictionary<string, Tuple<SiteLink, int>>> _lazyPluginSitelinkDictionary;
        #endregion

        #region Ctor
        public SupportedSiteLinksHelper(IEnumerable<string> parserNames)
        {
            _parserNames = parserNames;
        }
        #endregion

        #region GetSupportedSiteLinks

        public IEnumerable<SiteLink> GetSupportedSiteLinks()
        {
            // Orders the sites by their sort number. For example, parsers "Yandex" (sort 3) and
            // "Wiktionary" (sort 2) yield the Wiktionary link first.
            return
                from pn in _parserNames
                select GetSiteLinkByPluginName(pn) into tpl
                orderby tpl.Item2
                select tpl.Item1;
        }

        public IEnumerable<Tuple<SiteLink, int>> GetSupportedSiteLinkTuples()
        {
            var pluginsWithSite = GetPluginsWithSite();

            // Unlike GetSupportedSiteLinks, these tuples are not sorted. They keep the order of
            // the parser names and still carry the sort number for the caller.
            return
                from tpl in pluginsWithSite
                select tpl.Item2;
        }
        #endregion


        #region GetPluginsWithSite
        private List<Tuple<string, Tuple<SiteLink, int>>> GetPluginsWithSite()
        {
            return
                (from pln in _parserNames
                    select new Tuple<string, Tuple<SiteLink, int>>(pln, GetSiteLinkByPluginName(pln)))
                    .ToList();
        }
        #endregion


        #region SiteHandlers
        //{{sitelink, handler}, {...}, ...}
        private Dictionary<SiteLink, Func<string, string>> SiteHandlers
        {
            get
            {
                if (_siteHandlers == null)
                {
                    // Built once per instance. Plugins that failed here are not retried on later
                    // reads.
                    _siteHandlers = GetSiteHandlers();
                }

                return _siteHandlers;
            }
        }

        private Dictionary<SiteLink, Func<string, string>> GetSiteHandlers()
        {
            var siteHandlers = new Dictionary<SiteLink, Func<string, string>>();

            var pluginsWithSite = GetPluginsWithSite();

            foreach (var tpl in pluginsWithSite)
            {
                try
                {
                    // A NotImplementedException from the handler lookup skips only that plugin.
                    // Any other exception, including a duplicate SiteLink key, escapes and leaves
                    // the table unbuilt.
                    siteHandlers.Add(tpl.Item2.Item1, HandlerHelper.GetHandler(tpl.Item1));
                }
                catch (NotImplementedException)
                {
                    // The user is told about the missing support, and the loop continues. That
                    // plugin's site then has no handler, so GetWordLink returns null for it.
                    MsgBoxHelper.MsgErr($"Поддержка для плагина {tpl.Item1} не реализована.");
                }
            }

            return siteHandlers;
        }
        #endregion

        #region GetWordLink

        public string GetWordLink(SiteLink link, string word)
        {
            // The site links passed in must match those produced from the plugin dictionary,
            // because that is how the handler table is keyed.
            if (SiteHandlers.ContainsKey(link))
            {
                return SiteHandlers[link](word);
            }

            return null;
        }

        #endregion

        #region SitelinkDictionary
        public Dictionary<string, Tuple<SiteLink, int>> PluginSitelinkDictionary
        {
            get
            {
                if (_lazyPluginSitelinkDictionary == null)
                {
                    _lazyPluginSitelinkDictionary =
                        new Lazy<Dictionary<string, Tuple<SiteLink, int>>>(GetPluginSitelinkDictionary);
                }

                // The first read runs GetPluginSitelinkDictionary. If it throws, the Lazy instance
                // keeps that exception and rethrows it on every later read.
                return _lazyPluginSitelinkDictionary.Value;
            }
        }

        private Dictionary<string, Tuple<SiteLink, int>> GetPluginSitelinkDictionary()
        {
            List<SiteLinkOrdered> siteLinks = null;

            // A missing file triggers a warning, then falls back to the provider's default list,
            // which is written out so later runs read it from disk.
            if (!File.Exists(SettingsHelper.GetFullFileNameInExePath(XMLFILENAME)))
            {
                MsgBoxHelper.MsgExclam(
                    "Вы используете устаревшую версию программы. Рекомендуется скачать последнюю версию с сайта разработчика.");

                siteLinks = SiteLinkOrderedProvider.GetSiteLinks();

                if (!XmlSerializer<List<SiteLinkOrdered>>.SerializeToFile(siteLinks, XMLFILENAME))
                {
                    throw new Exception("Ошибка сохранения списка поддерживаемых сайтов в файл.",
                        XmlSerializer<List<SiteLinkOrdered>>.LastError);
                }
            }
            else
            {
                // A null result from deserialization signals failure. The serializer's LastError
                // is attached as the inner exception.
                siteLinks = XmlSerializer<List<SiteLinkOrdered>>.DeserializeFromFile(XMLFILENAME);

                if (siteLinks == null)
                {
                    throw new Exception("Ошибка создания списка поддерживаемых сайтов из файла.",
                        XmlSerializer<List<SiteLinkOrdered>>.LastError);
                }
            }

            // Keyed by plugin name, so two entries with the same PluginName make ToDictionary
            // throw an ArgumentException.
            return siteLinks.ToDictionary(sl => sl.PluginName,
                sl => new Tuple<SiteLink, int>(new SiteLink {Name = sl.Name, Link = sl.Link}, sl.SortNumber));
        }
        #endregion


        #region test
        [Obsolete]
        private Dictionary<string, Tuple<SiteLink, int>> CreatePluginSitelinkDictionary()
        {
            return new Dictionary<string, Tuple<SiteLink, int>>()
            {
                {
                    "Wiktionary",
                    new Tuple<SiteLink, int>(
                        new SiteLink
                        {
                            Name = "Wiktionary, the free dictionary",
                            Link = "https://en.wiktionary.org/wiki/Wiktionary:Main_Page"
                        }, 2)
                },
                {
                    "Yandex",
                    new Tuple<SiteLink, int>(
                        new SiteLink
                        {
                            Name = "Яндекс.Переводчик",
                            Link = "https://translate.yandex.ru"
                        }, 3)
                },
                {
                    "Lingvo Live",
                    new Tuple<SiteLink, int>(
                        new SiteLink
                        {
                            Name =
                                "Lingvo Live — онлайн-словарь от ABBYY. Переводчик для английского, русского, немецкого, французского, испанского, итальянского и украинского языков.",
                            Link = "https://www.lingvolive.com/ru-ru"
                        }, 1)
                }
            };
        }
        #endregion

        #region GetSiteLinkByPluginName

        private Tuple<SiteLink, int> GetSiteLinkByPluginName(string pluginName)
        {
            // A parser name with no entry in the dictionary throws KeyNotFoundException, so every
            // configured parser must appear in the XML data.
            return PluginSitelinkDictionary[pluginName];
        }
        #endregion
    }
}
