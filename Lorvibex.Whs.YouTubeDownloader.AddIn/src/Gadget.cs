/*
 * Dashboard gadget that asks the download service for item statuses on every load and shows one of
 * three states: the exception text, an empty-state label, or a repeater bound to the statuses.
 * Both controls are hidden first, so exactly one of them is made visible before OnLoad returns.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.WindowsServerSolutions.Web;

namespace Lorvibex.Whs.YouTubeDownloader.AddIn
{
    public class Gadget : Microsoft.WindowsServerSolutions.Web.Gadget
    {
        //// Add controls here
        protected Repeater topDownloadsRepeater;
        protected Label emptyMessageField;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            topDownloadsRepeater.Visible = false;
            emptyMessageField.Visible = false;

            // itemStatuses stays null if the call throws, but the catch returns before it is read.
            CommSrv.DownloadItemStatus[] itemStatuses = null;
            try
            {
                using (var client = CommSrvHelper.GetClient())
                {
                    itemStatuses = client.GetItemStatuses();
                }
            }
            catch (Exception ex)
            {
                // The exception text replaces the label's text, so the same label serves for both
                // the error state and the empty state.
                emptyMessageField.Text = ex.ToString();
                emptyMessageField.Visible = true;
                return;
            }

            // A null result and an empty array are treated alike: the label is shown with the text
            // it already holds.
            if (itemStatuses == null || itemStatuses.Length == 0)
            {
                emptyMessageField.Visible = true;
                return;
            }

            topDownloadsRepeater.DataSource = itemStatuses;
            topDownloadsRepeater.DataBind();
            topDownloadsRepeater.Visible = true;
        }
    }
}
