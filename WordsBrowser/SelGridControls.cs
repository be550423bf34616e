using AK.WinForms.Utility.UserControls;

namespace WordsBrowser
{
    /// <summary>
    /// The selectable grid of word links that the dictionary and sources windows show.
    /// </summary>
    public class SelGridControlDictWordLink : SelectableGridControl<DictWordLink>
    {
    }

    /// <summary>
    /// The selectable grid of sites with their icons.
    /// </summary>
    public class SelGridControlSiteLinkViewBase : SelectableGridControl<SiteLinkImageView>
    {
    }
}
