<%@ Page Language="C#" Inherits="Game.Web.ServiceCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>客服中心</title></head>
<body>
    <form id="form1" runat="server">
        <uc:Header ID="header" runat="server" />
        <uc:Left ID="user_left" runat="server" />
        <div class="main">
            <h2>客服中心</h2>
            <p>帐号、充值与游戏中的问题, 请联系在线客服.</p>
        </div>
        <uc:Footer ID="Footer" runat="server" />
    </form>
</body>
</html>
