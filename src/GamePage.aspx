<%@ Page Language="C#" Inherits="Game.Web.GamePage" %>
<html><body><form id="form1" runat="server"></form></body></html>
