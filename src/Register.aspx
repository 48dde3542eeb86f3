<%@ Page Language="C#" Inherits="Game.Web.CommRegister" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>注册</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
