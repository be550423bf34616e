/*
 * Site-link repository contract; it adds no members to its base.
 */
using AK.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    internal interface ISiteLinkRepository : IRepositoryCrOneUpdOneDelMany<SiteLink>
    {
    }
}
