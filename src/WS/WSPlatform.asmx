<%@ WebService Language="C#" Class="Game.Web.WS.WSPlatform" %>
