<%@ Page Language="C#" Inherits="Game.Web.Roulette.Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>幸运转盘</title></head>
<body>
    <form id="form1" runat="server">
        <div class="user">
            <asp:Label ID="noLogin" runat="server">您还没有登录, 请先登录</asp:Label>
            <asp:Label ID="lblUserName" runat="server" />
            <asp:LinkButton ID="lblExist" runat="server" Visible="false" OnClick="lblExist_Click">退出</asp:LinkButton>
            <p>游戏ID: <asp:Label ID="lblGameID" runat="server" /> 昵称: <asp:Label ID="lblNickName" runat="server" /> 剩余抽奖积分: <asp:Label ID="lbllotteryCount" runat="server" /></p>
        </div>
        <div id="login1" runat="server"><a href="/Login.aspx?url=/Roulette/Default.aspx">登录后抽奖</a></div>
        <div id="login2" runat="server" visible="false"><a href="javascript:void(0)" onclick="draw()">开始抽奖</a> <span id="result"></span></div>
        <h3>中奖名单</h3>
        <asp:Repeater ID="rptData" runat="server">
            <ItemTemplate><p><%# Eval("NickName") %> 抽中 <%# Eval("PayUserMedal") %> 号奖品: <%# Eval("WinScore") %></p></ItemTemplate>
        </asp:Repeater>
        <div id="records">
            <h3>我的抽奖记录</h3>
            <asp:Repeater ID="rptDataList" runat="server">
                <ItemTemplate><p><%# Eval("CollectDate") %> <%# Eval("PayUserMedal") %> 号奖品: <%# Eval("WinScore") %> <%# dui(Eval("PayUserMedal").ToString()) %></p></ItemTemplate>
            </asp:Repeater>
            <asp:Literal ID="litNoData" runat="server" Text="暂无抽奖记录" Visible="false" />
            <webdiyer:AspNetPager ID="anpPage" runat="server" PageSize="10" OnPageChanged="anpPage_PageChanged" />
        </div>
    </form>
    <script type="text/javascript">
        function show() { document.getElementById("records").scrollIntoView(); }
        function draw() {
            var xhr = new XMLHttpRequest();
            xhr.open("POST", "RouletteReceive.aspx");
            xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            xhr.onload = function () { document.getElementById("result").innerHTML = xhr.responseText.split("&rouletteStr=")[1]; };
            xhr.send("toweb=1");
        }
    </script>
</body>
</html>
