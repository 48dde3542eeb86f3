<%@ Page Language="C#" Inherits="Game.Web.New.DownLoadCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>下载中心</title></head>
<body>
    <form id="form1" runat="server">
        <uc:Header ID="header" runat="server" />
        <uc:Left ID="user_left" runat="server" />
        <div class="main">
            <h2>下载中心</h2>
            <p><a href="/Downsoft.aspx">下载游戏大厅</a></p>
        </div>
        <uc:Footer ID="Footer" runat="server" />
    </form>
</body>
</html>
