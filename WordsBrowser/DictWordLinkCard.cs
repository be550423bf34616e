/*
 * A word link card that adds translation, sentence, source id and repeat date, with equality that
 * also compares the translation data.
 */
using System;
using AK.IO;
using WordsBrowser.Common;
using AK.WinForms.Messages;
using WordsBrowser.Models;
using MonthCalendar.Extensions.DateRelated;

namespace WordsBrowser
{
  public class DictWordLinkCard : DictWordLink, IEquatable<DictWordLinkCard>
  {
    public String Sentence { get; set; }
    public String Translate { get; set; }
    public Int64 SourceId { get; set; }
    public DateTime DateRepeat { get; set; }

    #region IEquatable<DictWordLinkCard> Members

    public override bool Equals(object other)
    {
      DictWordLinkCard d = other as DictWordLinkCard;
      return (d != null) && (this.Equals(d));
    }

    /// <summary>
    /// Equal only if the base comparison (Word and SR) holds and TranslateEquals holds. DateRepeat
    /// is not compared.
    /// </summary>
    public Boolean Equals(DictWordLinkCard other)
    {
      return base.Equals(other) && 
              this.TranslateEquals(other);
    }

    /// <summary>
    /// Null and empty strings count as equal for Translate and Sentence, so a null Translate
    /// matches "". SourceId must match exactly.
    /// </summary>
    public Boolean TranslateEquals(DictWordLinkCard other)
    {
      if (this.Translate == other.Translate || (String.IsNullOrEmpty(this.Translate) && String.IsNullOrEmpty(other.Translate)))
        if (this.Sentence == other.Sentence || (String.IsNullOrEmpty(this.Sentence) && String.IsNullOrEmpty(other.Sentence)))
          if (this.SourceId == other.SourceId)
            return true;

      return false;
    }

    #endregion
  }
}
