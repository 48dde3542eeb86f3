<%@ Control Language="C#" Inherits="Game.Web.Themes.New.Common_Header" %>
<div class="header"><h1><%= title %></h1><span class="domain"><%= domain %></span></div>
