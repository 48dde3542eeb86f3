<%@ WebHandler Language="C#" Class="Game.Web.ashx.test" %>
