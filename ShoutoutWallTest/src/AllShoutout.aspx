<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AllShoutout.aspx.cs" Inherits="ShoutoutWallTest.AllShoutout" %>
<!DOCTYPE html>
<html>
<head><title>Shout-outs</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
	<asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="ShoutoutWallTest.AllShoutout"
		SelectMethod="LoadShoutouts" SelectCountMethod="CountAll" EnablePaging="true"
		StartRowIndexParameterName="startIndex" MaximumRowsParameterName="maxRows"
		OnObjectCreating="ObjectDataSource1_ObjectCreating" OnObjectDisposing="ObjectDataSource1_ObjectDisposing" />
	<asp:ListView ID="lvShoutout" runat="server">
		<LayoutTemplate><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></LayoutTemplate>
		<ItemTemplate>
			<p><%# Eval("Description") %><br />
			by <%# Eval("PostedByName") %> on <%# Eval("PostedDate") %>, for <%# Eval("ShoutoutToAlias") %></p>
		</ItemTemplate>
		<EmptyDataTemplate><p>No shout-outs yet.</p></EmptyDataTemplate>
	</asp:ListView>
	<asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvShoutout" PageSize="25">
		<Fields><asp:NumericPagerField /></Fields>
	</asp:DataPager>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
