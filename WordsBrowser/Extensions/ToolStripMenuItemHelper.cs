/*
 * Helpers that make a menu item's drop-down children behave as a single-choice group.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AK.WinForms.Utility.UserControls;

namespace WordsBrowser.Extensions
{
  public static class ToolStripMenuItemHelper
  {
    /// <summary>
    /// Unchecks all child menu items which isn't current param.
    /// </summary>
    /// <param name="checkedChild"></param>
    public static void UncheckChildItems(this ToolStripMenuItem checkedChild)
    {
      // Unchecking applies only when this item is checked, and it clears every sibling under the
      // owner item.
      if (checkedChild.Checked)
      {
        // allChilds includes current confTypeChild
        var allChilds = ((ToolStripMenuItem)checkedChild.OwnerItem).DropDownItems.Cast<ToolStripMenuItem>();

        foreach (var childItem in allChilds.Where(tsm => tsm != checkedChild))
          childItem.Checked = false;
      }
    }

    /// <summary>
    /// When no child is checked, checks the child whose Tag, cast to T, equals the default value.
    /// Each child's Tag must hold a boxed T for the cast to succeed.
    /// </summary>
    public static void EnsureConfirmChosen<T>(this ToolStripMenuItem parent, T defConfirmType)
     where T : struct, IConvertible
    {
      var firstChildChecked = parent.GetFirstChildChecked();

      if (firstChildChecked == null)
      {
        var firstChildToCheck = parent.DropDownItems.Cast<ToolStripMenuItem>().Where(
          tsm => ((T)tsm.Tag).Equals(defConfirmType)).FirstOrDefault();

        firstChildToCheck.Checked = true;
      }
    }

    public static ToolStripMenuItem GetFirstChildChecked(this ToolStripMenuItem parent)
    {
      return parent.DropDownItems.Cast<ToolStripMenuItem>().Where(
        tsm => tsm.Checked).FirstOrDefault();
    }
  }
}
