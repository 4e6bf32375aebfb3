<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TreeViewExample.aspx.cs" Inherits="NestedChkBox.TreeViewExample" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>TreeView Example</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TreeView ID="TreeView1" runat="server" ShowCheckBoxes="All" />
        <asp:Button ID="Button1" runat="server" Text="Submit" OnClick="Submit" />
    </form>
</body>
</html>
