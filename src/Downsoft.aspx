<%@ Page Language="C#" Inherits="Game.Web.Downsoft" %>
