/*
 * Filters a selectable grid's Source to the items whose Checked flag is set. The query is
 * deferred, so it reflects Source at the time of enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using AK.Utility;
using AK.WinForms.Utility.UserControls;

namespace WordsBrowser.Extensions
{
  public static class SelectableGridHelper
  {
    public static IEnumerable<T> GetCheckedWords<T>(this SelectableGridControl<T> selGrid) where T : class, ISelectable
    {
      return selGrid.Source.Where(rdv => rdv.Checked);
    }
  }
}
