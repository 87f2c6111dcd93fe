/*
 * User control whose only handler, Page_Load, has an empty body.
 */
using System;
using System.Web.UI;

namespace Lorvibex.Whs.YouTubeDownloader.AddIn
{
    public class HelpBlock : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
