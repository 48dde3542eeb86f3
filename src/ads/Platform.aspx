<%@ Page Language="C#" Inherits="Game.Web.ads.Platform" %>
<!DOCTYPE html>
<html><head><title>Platform</title></head><body><a href="/GameIntroduction.aspx" target="_blank">游戏介绍</a> <a href="/Roulette/Default.aspx" target="_blank">幸运转盘</a></body></html>
