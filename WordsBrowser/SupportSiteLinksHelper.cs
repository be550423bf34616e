/*
 * Maps parser names to their site links and sort numbers. The plugin-to-site table is loaded once,
 * on first use, from an XML file; when the file is missing, the table is built from
 * SiteLinkOrderedProvider and written out. Every public method then looks each parser name up in
 * that table and returns the links ordered by sort number, or paired with their parser names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AK.Utility;
using AK.WinForms.Messages;
using WordsBrowser.Models;

namespace WordsBrowser
{
    public class SupportSiteLinksHelper : ISupportSiteLinksHelper
    {
        const string XMLFILENAME = "SupSiteLink.xml";

        /// <summary>
        /// Every name must be a key of the table, or the lookups throw KeyNotFoundException.
        /// </summary>
        private IEnumerable<string> _parserNames;

        /// <summary>
        /// Created on the first read of PluginSitelinkDictionary; an exception during loading is
        /// cached by Lazy and rethrown on later reads.
        /// </summary>
        private Lazy<Dictionary<string, Tuple<SiteLink, int>>> _lazyPluginSitelinkDictionary = null;

        public SupportSiteLinksHelper(IEnumerable<string> parserNames)
        {
            _parserNames = parserNames;
        }

        public IEnumerable<SiteLink> GetSupportSiteLinksOrdered()
        {
            // Lookups run lazily while the result is enumerated; OrderBy is stable, so equal sort
            // numbers keep parser-name order.
            return _parserNames.Select(pn => (GetSiteLinkByPluginName(pn)))
                .OrderBy(tpl => tpl.Item2)
                .Select(tpl => tpl.Item1);
        }

        public IOrderedEnumerable<Tuple<SiteLink, int>> GetSupportSiteLinkTuplesOrdered()
        {
            return GetSupportedSiteLinkTuples().OrderBy(tpl => tpl.Item2);
        }

        public IEnumerable<Tuple<SiteLink, int>> GetSupportedSiteLinkTuples()
        {
            var parsersWithSites = GetParsersWithSites();

            return parsersWithSites.Select(tpl => tpl.Item2);
        }

        private List<Tuple<string, Tuple<SiteLink, int>>> GetParsersWithSites()
        {
            // ToList forces every lookup now, so an unknown parser name throws at call time rather
            // than during later enumeration.
            return _parserNames.Select(pln => new Tuple<string, Tuple<SiteLink, int>>(pln, GetSiteLinkByPluginName(pln)))
                .ToList();
        }

        public IEnumerable<Tuple<string, SiteLink>> GetParserSites()
        {
            var parsersWithSites = GetParsersWithSites();

            return parsersWithSites.Select(tpl => new Tuple<string, SiteLink>(tpl.Item1, tpl.Item2.Item1));
        }

        public Dictionary<string, Tuple<SiteLink, int>> PluginSitelinkDictionary
        {
            get
            {
                if (_lazyPluginSitelinkDictionary == null)
                {
                    _lazyPluginSitelinkDictionary =
                        new Lazy<Dictionary<string, Tuple<SiteLink, int>>>(GetPluginSitelinkDictionary);
                }

                return _lazyPluginSitelinkDictionary.Value;
            }
        }

        /// <summary>
        /// Получение списка поддерживаемых сайтов.
        /// </summary>
        /// <returns>Список плагинов и их сайтов со словарями.</returns>
        private Dictionary<string, Tuple<SiteLink, int>> GetPluginSitelinkDictionary()
        {
            List<SiteLinkOrdered> siteLinks = null;

            if (!File.Exists(SettingsHelper.GetFullFileNameInExePath(XMLFILENAME)))
            {
                // выдача сообщения об устаревшей программе
                MsgBoxHelper.MsgExclam("Вы используете устаревшую версию программы. Рекомендуется скачать последнюю версию с сайта разработчика.");

                // Without the file, the built-in list is used and saved, so later runs load it
                // from the file.
                siteLinks = SiteLinkOrderedProvider.GetSiteLinks();

                if (!XmlSerializer<List<SiteLinkOrdered>>.SerializeToFile(siteLinks, XMLFILENAME))
                {
                    throw new Exception("Ошибка сохранения списка поддерживаемых сайтов в файл.",
                                        XmlSerializer<List<SiteLinkOrdered>>.LastError);
                }
            }
            else
            {
                // A null result from the deserializer means failure; its LastError becomes the
                // inner exception.
                siteLinks = XmlSerializer<List<SiteLinkOrdered>>.DeserializeFromFile(XMLFILENAME);

                if (siteLinks == null)
                {
                    throw new Exception("Ошибка создания списка поддерживаемых сайтов из файла.",
                                        XmlSerializer<List<SiteLinkOrdered>>.LastError);
                }
            }

            // Keys are plugin names, so a duplicate name makes ToDictionary throw; each stored
            // SiteLink copies only Name and Link, e.g. an entry with SortNumber 1 becomes
            // (SiteLink, 1).
            return siteLinks.ToDictionary(sl => sl.PluginName, sl => new Tuple<SiteLink, int>(
                    new SiteLink() { Name = sl.Name, Link = sl.Link }, sl.SortNumber));
        }

        private Tuple<SiteLink, int> GetSiteLinkByPluginName(string pluginName)
        {
            return PluginSitelinkDictionary[pluginName];
        }
    }
}
