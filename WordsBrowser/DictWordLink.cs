/*
 * A word link extended with a check flag, a period start date, spaced-repetition data and an
 * informational repeat date, with value equality defined on the word and its SR.
 */
using System;
using AK.Utility;
using WordsBrowser.Common;

namespace WordsBrowser
{
  public class DictWordLink : WordsBrowser.Models.WordLink, ISelectable, IEquatable<DictWordLink>
  {
    public Boolean Checked { get; set; }

    public DateTime StartDate { get; set; }

    public SpacedReps SR { get; set; }
    
    /// <summary>
    /// DateNow - isn't stored value only informational.
    /// </summary>
    public DateTime RepeatDate { get; set; }

    #region IEquatable<DictWordLink> Members

    public override bool Equals(object other)
    {
      DictWordLink dict = other as DictWordLink;

      return (dict != null) && (this.Equals(dict));
    }

    /// <summary>
    /// Two links are equal when both Word and SR are equal. Id, Link, StartDate, Checked and
    /// RepeatDate are ignored.
    /// </summary>
    public virtual bool Equals(DictWordLink other)
    {
      if (other == null)
        return false;

      return (
        this.Word.Equals(other.Word) &&
        this.SR.Equals(other.SR))
      ;
    }

    #endregion
  }
}
