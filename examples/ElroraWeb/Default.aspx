<%@ Page Language="C#" Inherits="ElroraWeb.DefaultPage, ElroraWeb" %>
<%@ Register TagPrefix="el" Namespace="Elrora.Web.UI.WebControls" Assembly="Elrora" %>
<html>
<head><title>Elrora web controls</title></head>
<body>
<form id="MainForm" runat="server">
	<el:FrameBuster id="Buster" runat="server" />
	<el:DesignComment id="Comment" runat="server" Output="true">Example form {1}</el:DesignComment>
	<p>Address: <el:IPAddress id="Address" runat="server" OnAddressChanged="Address_AddressChanged" /></p>
	<p>Date: <el:DateDdl id="When" runat="server" /></p>
	<p>Note (Enter clicks Show): <asp:TextBox id="NoteBox" runat="server" /></p>
	<p><asp:Button id="ShowButton" runat="server" Text="Show" OnClick="ShowButton_Click" /></p>
	<p><asp:Label id="Result" runat="server" /></p>
	<el:EventTarget id="Enter" runat="server">
		<el:EventTargetEntry Control="NoteBox" Target="ShowButton" runat="server" />
	</el:EventTarget>
</form>
</body>
</html>
