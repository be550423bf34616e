using AK.Data;
using AK.Utility;
using WordsBrowser.SiteHandlers;
using FaviconUriService;

namespace WordsBrowser.Models
{
  public class WordLink : Entity
  {
    /// <summary>
    /// Zero means no ID has been assigned yet; SetIdsToWords fills such entries.
    /// </summary>
    public long Id { get; set; }
    public string Word { get; set; }
    public string Link { get; set; }

    /// <summary>
    /// It's site link not file.
    /// </summary>
    public bool IsSite { get; set; }
  }
}
