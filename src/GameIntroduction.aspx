<%@ Page Language="C#" Inherits="Game.Web.GameIntroduction" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>游戏介绍</title></head>
<body>
    <form id="form1" runat="server">
        <uc:Header ID="header" runat="server" />
        <uc:Left ID="user_left" runat="server" />
        <div class="main">
            <h2>游戏介绍</h2>
            <asp:Repeater ID="rptTopGame" runat="server">
                <ItemTemplate>
                    <div class="game">
                        <a href="/GameRulesShow.aspx?XID=<%# Eval("KindID") %>"><img src="<%# Eval("ImgRuleUrl") %>" alt="" /><%# Eval("KindName") %></a>
                        <p><%# CutNoteString(Eval("HelpIntro").ToString(), 0, 60) %></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <webdiyer:AspNetPager ID="anpPage" runat="server" PageSize="10" OnPageChanging="anpPage_PageChanging" />
        </div>
        <uc:Footer ID="Footer" runat="server" />
    </form>
</body>
</html>
