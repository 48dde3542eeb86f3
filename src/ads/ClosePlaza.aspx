<%@ Page Language="C#" Inherits="Game.Web.ads.ClosePlaza" %>
<!DOCTYPE html>
<html><head><title>ClosePlaza</title></head><body><a href="/GameIntroduction.aspx" target="_blank">游戏介绍</a> <a href="/Roulette/Default.aspx" target="_blank">幸运转盘</a></body></html>
