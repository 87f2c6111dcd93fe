/*
 * Code-behind for the download page, which takes the user through two steps: enter a video URL and
 * load its formats, then pick a media library and a format and queue the download. On the first
 * request OnLoad hides the step-two rows and fills the library list. The load-formats button fills
 * the format list and reveals those rows, and the download button sends the choice to the service
 * and returns to step one. A timer, a refresh button and each successful download reload the
 * progress repeater. Every service call opens its own client and disposes it, and failures are
 * shown as text in errorField or progressErrorField.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.WindowsServerSolutions.Web;

namespace Lorvibex.Whs.YouTubeDownloader.AddIn
{
    /// <summary>
    /// The page for downloading YouTube Videos.
    /// </summary>
    public class Default : ContentPage
    {
        //// Add controls here
        protected UpdatePanel ytdUpt;
        protected Label errorField;
        protected TextBox videoUrlField;
        protected Button loadFormatsCommand;
        protected System.Web.UI.HtmlControls.HtmlTableRow libraryRow;
        protected DropDownList librariesList;
        protected System.Web.UI.HtmlControls.HtmlTableRow formatRow;
        protected DropDownList formatsList;
        protected Button downloadCommand;
        protected UpdatePanel progressPanel;
        protected Timer progressTimer;
        protected Label progressErrorField;
        protected Repeater downloadProgressRepeater;
        protected Button refreshProgressCommand;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Partial rendering lets the update panels and the progress timer refresh parts of the
            // page. This requires a ScriptManager on the page or its master; without one,
            // GetCurrent returns null and this line throws. Mono's ScriptManager refuses any write
            // once its own Init has run, so the value is written only when it would change.
            ScriptManager manager = ScriptManager.GetCurrent(this);
            if (!manager.EnablePartialRendering)
            {
                manager.EnablePartialRendering = true;
            }

            // Handlers are attached in OnInit so they are in place before postback events are
            // raised later in the page lifecycle.
            this.loadFormatsCommand.Click += this.LoadFormatsCommandClick;
            this.downloadCommand.Click += this.DownloadCommandClick;
            this.progressTimer.Tick += this.ProgressTimerTick;
            this.refreshProgressCommand.Click += this.RefreshProgressCommandClick;
        }

        private void ProgressTimerTick(object sender, EventArgs e)
        {
            this.LoadDownloadStatuses();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // OnLoad runs before the click handlers, so this clears errorField on every request.
            // Handlers that append with += therefore start from empty text.
            this.errorField.Text = string.Empty;

            // On postbacks the library list is not bound again, so the user's selection in it is
            // kept.
            if (this.IsPostBack)
            {
                return;
            }

            // Initialize the page first time loaded.
            this.ShowStep1();
            this.LoadMediaLibraries();
        }

        private void LoadFormatsCommandClick(object sender, EventArgs e)
        {
            try
            {
                using (var client = this.GetClient())
                {
                    // If GetFormats returns null, the next line throws NullReferenceException,
                    // which the catch below reports.
                    CommSrv.YouTubeVideoInfo info = client.GetFormats(this.videoUrlField.Text);
                    this.formatsList.DataSource = info.Formats;
                    this.formatsList.DataBind();
                    this.ShowStep2();
                }
            }
            catch (Exception ex)
            {
                // Because OnLoad cleared the label earlier in this request, appending here shows
                // only this error.
                this.errorField.Text += "Error: " + ex.ToString();
            }
        }

        private void LoadMediaLibraries()
        {
            try
            {
                using (var client = this.GetClient())
                {
                    CommSrv.FolderData[] libraries = client.GetSharedMediaFolders();
                    this.librariesList.DataSource = libraries;
                    this.librariesList.DataBind();
                }
            }
            catch (Exception ex)
            {
                // This method runs only on the first request, so replacing the text here loses no
                // earlier message.
                this.errorField.Text = "Error: " + ex.ToString();
            }
        }

        /// <summary>
        /// Step one hides the library and format rows, leaving only the URL entry.
        /// </summary>
        private void ShowStep1()
        {
            this.libraryRow.Visible = false;
            this.formatRow.Visible = false;
        }

        private void ShowStep2()
        {
            this.libraryRow.Visible = true;
            this.formatRow.Visible = true;
        }

        private void DownloadCommandClick(object sender, EventArgs e)
        {
            try
            {
                using (var client = this.GetClient())
                {
                    // Three cases fail before anything is reset, and the catch below reports each
                    // one. An empty list makes SelectedItem null and throws
                    // NullReferenceException. A value that is not a GUID throws FormatException
                    // from Guid.Parse. A format value outside 0 to 255 throws OverflowException
                    // from byte.Parse.
                    client.DownloadFile(this.videoUrlField.Text,
                        Guid.Parse(this.librariesList.SelectedItem.Value),
                        byte.Parse(this.formatsList.SelectedItem.Value));

                    // These resets run only after DownloadFile has returned, so a failed call
                    // leaves the URL and format list in place for a retry.
                    this.videoUrlField.Text = string.Empty;
                    this.formatsList.Items.Clear();
                    // Assigning rather than appending replaces any earlier message with the
                    // confirmation.
                    this.errorField.Text = "Video is queued for download";
                    this.ShowStep1();
                    this.LoadDownloadStatuses();
                }
            }
            catch (Exception ex)
            {
                this.errorField.Text += "Error: " + ex.ToString();
            }
        }

        private void RefreshProgressCommandClick(object sender, EventArgs e)
        {
            this.LoadDownloadStatuses();
        }

        private void LoadDownloadStatuses()
        {
            // Clearing the label first makes a stale error disappear once a reload succeeds.
            this.progressErrorField.Text = string.Empty;

            try
            {
                using (var client = this.GetClient())
                {
                    CommSrv.DownloadItemStatus[] items = client.GetItemStatuses();
                    this.downloadProgressRepeater.DataSource = items;
                    this.downloadProgressRepeater.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Errors go to the progress label rather than errorField, so a timer tick never
                // overwrites the step messages.
                this.progressErrorField.Text = ex.ToString();
            }
        }

        /// <summary>
        /// Each call builds a new client, which the caller disposes.
        /// </summary>
        private CommSrv.YouTubeDownloaderCommSrvClient GetClient()
        {
            return CommSrvHelper.GetClient();
        }
    }
}
