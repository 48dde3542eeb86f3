<%@ Page Language="C#" Inherits="Game.Web.test.SignControl" %>
