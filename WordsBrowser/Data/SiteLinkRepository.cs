/*
 * Repository for SiteLink that adds nothing to the generic base and works over the given context
 * holder.
 */
using AK.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
	internal class SiteLinkRepository : RepositoryCrOneUpdOneDelMany<SiteLink>, ISiteLinkRepository
	{
		public SiteLinkRepository(IContextHolderUpdDel<SiteLink> holder) :base(holder)
		{
		}
	}
}
