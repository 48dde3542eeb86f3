<%@ Control Language="C#" Inherits="Game.Web.Themes.New.User_Sidebar" %>
<div class="sidebar"><asp:LinkButton ID="linkExit" runat="server" OnClick="linkExit_Click">安全退出</asp:LinkButton></div>
