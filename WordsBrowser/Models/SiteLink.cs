/*
 * Entity pairing a display name with a link string.
 */
using AK.Data;

namespace WordsBrowser.Models
{
  public class SiteLink : Entity
  {
    public string Name { get; set; }
    public string Link { get; set; }
  }
}
