<%@ Control Language="C#" Inherits="Lorvibex.Whs.YouTubeDownloader.AddIn.Gadget" %>
<h2>YouTube downloads</h2>
<asp:Label ID="emptyMessageField" runat="server" Text="No downloads yet." />
<asp:Repeater ID="topDownloadsRepeater" runat="server">
    <ItemTemplate>
        <div><%# Eval("Title") %>: <%# Eval("PercentDownloaded") %>%</div>
    </ItemTemplate>
</asp:Repeater>
