<%@ Page Language="C#" Inherits="Game.Web.GameRulesShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>游戏规则</title></head>
<body>
    <form id="form1" runat="server">
        <uc:Header ID="header" runat="server" />
        <uc:Left ID="user_left" runat="server" />
        <div class="main">
            <h2 id="title" runat="server"></h2>
            <img src="<%= imgRuleUrl %>" alt="<%= kindName %>" />
            <p>游戏类型: <%= typeName %></p>
            <h3>游戏简介</h3>
            <div><%= helpIntro %></div>
            <h3>游戏规则</h3>
            <div><%= helpRule %></div>
        </div>
        <uc:Footer ID="Footer" runat="server" />
    </form>
</body>
</html>
