<%@ Page Language="C#" %>
<%-- Stand-in for the server's Remote Web Access home page: it shows the add-in's gadget. --%>
<%@ Register TagPrefix="addin" TagName="Gadget" Src="~/Gadget.ascx" %>
<html>
<body>
    <h1>Home</h1>
    <addin:Gadget ID="gadget" runat="server" />
    <p><a href="Default.aspx">YouTube</a></p>
</body>
</html>
