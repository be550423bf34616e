/*
 * Translation record for a word. It copies matching public properties from a DictWordLink by
 * reflection, sets its own date, and adds the translated word, a sentence and a source id that the
 * copy never touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AK.Utility;
using AK.Utility.PropertyNameExtensions;

namespace WordsBrowser.Models
{
  public class Translation : WordExtraInfo
  {
    #region Constructors and dependent

    public Translation()
    {
    }

    public Translation(DictWordLink dwl, DateTime date)
    {
      SetPropertiesByObject(dwl);
      Date = date;
    }

    private void SetPropertiesByObject(DictWordLink dwl)
    {
      // Maps this object's public properties by name, leaving out Date, ObjectState and the three
      // translation-only properties. SetPropsBySource then copies only those remaining ones whose
      // names also appear on the DictWordLink.
      Dictionary<string, PropertyInfo> thisPropsDict = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                                                                .Where(pi => pi.Name != this.PropertyName<object>(() => Date) &&
                                                                             pi.Name != this.PropertyName<object>(() => ObjectState) &&
                                                                             pi.Name != this.PropertyName<object>(() => TranslationWord) &&
                                                                             pi.Name != this.PropertyName<object>(() => Sentence) &&
                                                                             pi.Name != this.PropertyName<object>(() => SourceId)
                                                                ).ToDictionary(pi => pi.Name, pi => pi);
      SetPropsBySource(dwl, thisPropsDict);
    }

    #endregion

    #region Additional properties

    public string TranslationWord { get; set; }
    public string Sentence { get; set; }
    public long SourceId { get; set; }

    #endregion
  }
}
