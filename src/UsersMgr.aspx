<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsersMgr.aspx.cs" Inherits="NHibernateDemo.WebUI.UsersMgr" %>

<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>用户管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th>编号</th><th>用户名</th><th>密码</th><th>操作</th></tr>
            <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("Id") %></td>
                        <td><%# Eval("Name") %></td>
                        <td><%# Eval("Pwd") %></td>
                        <td>
                            <asp:Button ID="btnModify" runat="server" Text="编辑" CommandName="Modify" CommandArgument='<%# Eval("Id") %>' />
                            <asp:Button ID="btnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("Id") %>' />
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:HiddenField ID="hdfId" runat="server" />
        用户名：<asp:TextBox ID="txtName" runat="server" />
        密码：<asp:TextBox ID="txtPwd" runat="server" />
        <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="保存修改" OnClick="btnUpdate_Click" />
    </form>
</body>
</html>
