/*
 * Walks up an HTML element's ancestors to find the nearest one with a given tag.
 */
using System.Windows.Forms;

namespace WordsBrowser.Extensions
{
  public static class HtmlElementHelper
  {
    /// <summary>
    /// The search starts at the parent, so elem itself is never matched. The tag name comparison is
    /// case-sensitive, and null is returned when no ancestor matches.
    /// </summary>
    public static HtmlElement FindParentElementByTagName(this HtmlElement elem, string tagName)
    {
      HtmlElement elemPar = elem.Parent;

      for (; elemPar != null; elemPar = elemPar.Parent)
      {
        if (elemPar.TagName == tagName)
        {
          break;
        }
      }

      return elemPar;
    }
  }
}
