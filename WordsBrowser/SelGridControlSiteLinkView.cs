/*
 * Sets each grid row's Icon cell from a dictionary keyed by the Link of the row's bound
 * SiteLinkImageView.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;
using AK.WinForms.Messages;

namespace WordsBrowser
{
    internal class SelGridControlSiteLinkView : SelGridControlSiteLinkViewBase
    {
        public void FillImages(Dictionary<string, Image> imagesDict)
        {
            try
            {
                // A link missing from the dictionary, or a row bound to another type, throws and
                // stops the loop; rows already filled keep their icons and an error box is shown.
                foreach (DataGridViewRow dr in DataGrid.Rows)
                {
                    dr.Cells["Icon"].Value =
                        imagesDict[((SiteLinkImageView)dr.DataBoundItem).Link];
                }
            }
            catch (Exception ex)
            {
                MsgBoxHelper.MsgErr(ex);
            }

        }
    }
}
