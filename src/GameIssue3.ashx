<%@ WebHandler Language="C#" Class="Game.Web.GameIssue3" %>
