/*
 * Supplies the built-in list of three supported sites, each with its plugin name and sort number,
 * used when no saved site file exists.
 */
using System.Collections.Generic;

namespace WordsBrowser
{
    public class  SiteLinkOrderedProvider
    {
        /// <summary>
        /// A new list is built on each call; sort numbers 2, 3, 1 mean that ordering puts the third
        /// entry first and the second entry last.
        /// </summary>
        public static List<SiteLinkOrdered> GetSiteLinks()
        {
            return new List<SiteLinkOrdered>()
            {
                new SiteLinkOrdered
                {
                    Name = "Wiktionary, the free dictionary",
                    Link = "https://en.wiktionary.org/wiki/Wiktionary:Main_Page",
                    PluginName = "Wiktionary",
                    SortNumber = 2
                },
                new SiteLinkOrdered
                {
                    Name = "Яндекс.Переводчик",
                    Link = "https://translate.yandex.ru",
                    PluginName = "Yandex",
                    SortNumber = 3
                },
                new SiteLinkOrdered
                {
                    Name =
                        "Lingvo Live — онлайн-словарь от ABBYY. Переводчик для английского, русского, немецкого, французского, испанского, итальянского и украинского языков.",
                    Link = "https://www.lingvolive.com/ru-ru",
                    PluginName = "Lingvo Live",
                    SortNumber = 1
                }
            };
        }
    }
}
