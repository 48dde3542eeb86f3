<%@ Page Language="C#" Inherits="Game.Web.test.UserSign" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>每日签到</title></head>
<body>
    <form id="frm" runat="server">
        <h2>每日签到 <asp:Label ID="DateNow" runat="server" /></h2>
        <p>已连续签到 <asp:Label ID="SignCount" runat="server" /></p>
        <a href="javascript:void(0)" onclick="sign()">签到</a>
    </form>
    <script type="text/javascript">
        function sign() {
            var now = new Date(), xhr = new XMLHttpRequest();
            xhr.open("GET", "UserSignControl.aspx?GameID=<%= GameID %>&DateTime=" + now.getFullYear() + "-" + (now.getMonth() + 1) + "-" + now.getDate());
            xhr.onload = function () { var r = xhr.responseText.split("*"); alert(r[0] == "0" ? "签到成功, 已连续签到" + r[1] + "天" : r[0] == "3" ? r[1] : "签到日期错误"); location.reload(); };
            xhr.send();
        }
    </script>
</body>
</html>
