<%@ Page Language="C#" Inherits="Game.Web.GetIP" %>
