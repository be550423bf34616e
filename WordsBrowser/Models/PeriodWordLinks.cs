/*
 * Holds the word links recorded between two dates and picks out those of them that match a given
 * sample set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using AK.Data;

namespace WordsBrowser.Models
{
  /// <summary>
  /// Связи слов за период.
  /// </summary>
  public class PeriodWordLinks : Entity
  {
    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }
    public ICollection<WordLink> WordLinks { get; set; }

    public IEnumerable<WordLink> FilterWordLinks(IEnumerable<WordLink> sampleWls)
    {
      // A link is kept only when its Word, Link and Id all equal those of a sample item. A link
      // matching two sample items comes back twice, and the query runs only when the result is
      // enumerated.
      var filteredWls = from wl in WordLinks
                        join swl in sampleWls on new { wl.Word, wl.Link, wl.Id } equals new { swl.Word, swl.Link, swl.Id}
                        select wl;
      return filteredWls;
    }
  }
}
