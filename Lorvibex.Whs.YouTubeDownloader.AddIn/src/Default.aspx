<%@ Page Language="C#" Inherits="Lorvibex.Whs.YouTubeDownloader.AddIn.Default" %>
<%@ Register TagPrefix="addin" TagName="HelpBlock" Src="~/HelpBlock.ascx" %>
<html>
<head>
    <title>YouTube Downloader</title>
</head>
<body>
    <form runat="server">
        <asp:ScriptManager ID="scriptManager" runat="server" />
        <asp:UpdatePanel ID="ytdUpt" runat="server">
            <ContentTemplate>
                <p><asp:Label ID="errorField" runat="server" /></p>
                <table>
                    <tr>
                        <td>Video URL</td>
                        <td><asp:TextBox ID="videoUrlField" runat="server" Columns="60" />
                            <asp:Button ID="loadFormatsCommand" runat="server" Text="Load formats" /></td>
                    </tr>
                    <tr id="libraryRow" runat="server">
                        <td>Library</td>
                        <td><asp:DropDownList ID="librariesList" runat="server" DataTextField="Name" DataValueField="FolderId" /></td>
                    </tr>
                    <tr id="formatRow" runat="server">
                        <td>Format</td>
                        <td><asp:DropDownList ID="formatsList" runat="server" DataTextField="Title" DataValueField="Code" />
                            <asp:Button ID="downloadCommand" runat="server" Text="Download" /></td>
                    </tr>
                </table>
            </ContentTemplate>
        </asp:UpdatePanel>
        <h2>Downloads</h2>
        <asp:UpdatePanel ID="progressPanel" runat="server">
            <ContentTemplate>
                <asp:Timer ID="progressTimer" runat="server" Interval="5000" />
                <asp:Button ID="refreshProgressCommand" runat="server" Text="Refresh" />
                <asp:Label ID="progressErrorField" runat="server" />
                <asp:Repeater ID="downloadProgressRepeater" runat="server">
                    <ItemTemplate>
                        <div><%# Eval("Title") %>: <%# Eval("PercentDownloaded") %>% (<%# Eval("Downloaded") %> of <%# Eval("DownloadSize") %> bytes)</div>
                    </ItemTemplate>
                </asp:Repeater>
            </ContentTemplate>
        </asp:UpdatePanel>
        <addin:HelpBlock ID="helpBlock" runat="server" />
    </form>
</body>
</html>
