<%@ Control Language="C#" Inherits="Game.Web.Themes.New.Common_Left" %>
<%@ Register TagPrefix="uc" TagName="UserSidebar" Src="User_Sidebar.ascx" %>
<div class="left">
    <ul>
        <li><a href="/Default.aspx">客服中心</a></li>
        <li><a href="/New/DownLoadCenter.aspx">下载中心</a></li>
        <li><a href="/GameIntroduction.aspx">游戏介绍</a></li>
    </ul>
    <uc:UserSidebar ID="userSidebar" runat="server" />
</div>
