<%@ Control Language="C#" Inherits="Game.Web.Themes.New.Common_Footer" %>
<div class="footer"><%= content %>Copyright &copy; <%= DateTime.Now.Year %> 版权所有</div>
