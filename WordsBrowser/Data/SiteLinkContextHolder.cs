/*
 * Tracks object states for site links and exposes a service built from a data-access factory.
 * Updates are matched by Link and deletes by Name.
 */
using AK.Data;
using AK.Utility;
using System.Collections.Generic;
using System.Linq;
using WordsBrowser.Models;

namespace WordsBrowser.Data
{
    class SiteLinkContextHolder : ListContextHolderUpdDel<SiteLink>
    {

        public SiteLinkContextHolder(IQueryProvider<SiteLink> provider)
            : base(provider) { }

        public override void Update(SiteLink item)
        {
            // The base Update finds the stored item whose Link equals the incoming one.
            var updItem = base.Update(item, (sl, it) => sl.Link == it.Link);
            // A link that is not saved yet stays added, so the next save writes it.
            if (updItem.ObjectState != ObjectState.Added)
                updItem.ObjectState = ObjectState.Updated;
        }

        public override void Delete(IEnumerable<SiteLink> items)
        {
            // Every item the base Delete matches by Name is then marked Deleted.
            var delItems = base.Delete(items, (sl, it) => sl.Name == it.Name);

            delItems.ToList().ForEach(di => di.ObjectState = ObjectState.Deleted);
        }

    }

    public class SiteLinkService : ServiceCrOneUpdOneDelMany<SiteLink>
    {
        /// <summary>
        /// Both the repository and the unit-of-work factory come from the same factory.
        /// </summary>
        public SiteLinkService(IDataAccessCrOneUpdOneDelManyFactory<SiteLink> factory)
            : base(factory.GetRepository(), factory.GetUnitOfWorkFactory()) { }
    }

}
