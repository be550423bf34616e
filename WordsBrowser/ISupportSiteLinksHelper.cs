/*
 * Returns pairs of a string and a SiteLink for parser sites.
 */
using System;
using System.Collections.Generic;
using WordsBrowser.Models;

namespace WordsBrowser
{
	internal interface ISupportSiteLinksHelper
	{
		IEnumerable<Tuple<string, SiteLink>> GetParserSites();
	}
}
