<%@ WebHandler Language="C#" Class="Game.Web.Tools.VerifyCode" %>
