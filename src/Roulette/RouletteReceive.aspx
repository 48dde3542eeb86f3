<%@ Page Language="C#" Inherits="Game.Web.Roulette.RouletteReceive" %>
