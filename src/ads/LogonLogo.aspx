<%@ Page Language="C#" Inherits="Game.Web.ads.LogonLogo" %>
<!DOCTYPE html>
<html><head><title>LogonLogo</title></head><body><a href="/GameIntroduction.aspx" target="_blank">游戏介绍</a> <a href="/Roulette/Default.aspx" target="_blank">幸运转盘</a></body></html>
