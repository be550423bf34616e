using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace WordsBrowser.Models
{
  /// <summary>
  /// Класс для представления объект-обертка для повторений.
  /// </summary>
  public class Repeat : WordExtraInfo
  {
    public Repeat()
    {
    }

    /// <summary>
    /// Создание Repeat на основании DictWordLink.
    /// </summary>
    /// <param name="dwl"></param>
    public Repeat(DictWordLink dwl)
    {
      SetPropertiesByObject(dwl);
      // Without an explicit date, Date is set to DateTime.MinValue.
      Date = DateTime.MinValue;
    }

    /// <summary>
    /// Создание Repeat с указанием даты.
    /// </summary>
    /// <param name="dwl">Источник, на основании которого создается объект Repeat.</param>
    /// <param name="date">Дата.</param>
    public Repeat(DictWordLink dwl, DateTime date)
    {
      SetPropertiesByObject(dwl);
      Date = date;
    }

    /// <summary>
    /// Date and ObjectState are left out so that copying from the source cannot overwrite them.
    /// Date is set by the constructors afterwards.
    /// </summary>
    private void SetPropertiesByObject(DictWordLink dwl)
    {
      Dictionary<string, PropertyInfo> thisPropsDict = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
        .Where(pi => pi.Name != "Date" && pi.Name != "ObjectState")
        .ToDictionary(pi => pi.Name, pi => pi);
      SetPropsBySource(dwl, thisPropsDict);
    }

    /// <summary>
    /// Данные об интервальном повторении.
    /// </summary>
    public SpacedReps SR { get; set; }
  }
}
