// Stand-in for the Windows Server Solutions SDK's web base classes, which no package registry
// serves: plain ASP.NET bases, so the add-in builds and its pages run outside the server's
// Remote Web Access site.
namespace Microsoft.WindowsServerSolutions.Web
{
    public class ContentPage : System.Web.UI.Page
    {
    }

    public class Gadget : System.Web.UI.UserControl
    {
    }
}
