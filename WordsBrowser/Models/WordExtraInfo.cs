using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using AK.Data;

namespace WordsBrowser.Models
{
  /// <summary>
  /// Базовый класс для классов, которые будут содержать доп. информацию о слове
  /// </summary>
  public abstract class WordExtraInfo : Entity
  {
    /// <summary>
    /// Дата последнего повторения слова.
    /// </summary>
    /// <remarks>
    /// Используется при выгрузке данных в сервис интервального изучения слов.
    /// </remarks>
    public DateTime StartDate { get; set; }

    /// <summary>
    /// Id слова, о котором доп. информация.
    /// </summary>
    public long Id { get; set; }

    /// <summary>
    /// Дата перевода
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Установка св-в этого объекта на основании объекта-источника.
    /// </summary>
    /// <param name="dwl">Объект-источник.</param>
    /// <param name="thisPropsDict">Словарь св-в этого класса</param>
    public void SetPropsBySource(DictWordLink dwl, Dictionary<string, PropertyInfo> thisPropsDict)
    {
      // Copies every property of the source whose name is in the dictionary. Callers leave names
      // out of the dictionary to protect them from being overwritten. Matching is by name only, so
      // a same-named property of another type throws on SetValue.
      PropertyDescriptorCollection props = TypeDescriptor.GetProperties(dwl);
      foreach (PropertyDescriptor prop in props)
      {
        if (thisPropsDict.ContainsKey(prop.Name))
        {
          object propValue = prop.GetValue(dwl);
          PropertyInfo propInfo = thisPropsDict[prop.Name];
          propInfo.SetValue(this, propValue, null);
        }
      }
    }
  }
}
