<%@ Page Language="C#" Inherits="Example.DefaultPage" %>
<%@ Register Assembly="Frame.Basic" Namespace="Frame.Basic.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Frame.Basic 示例</title>
    <style>
        body { font-family: sans-serif; font-size: 14px; }
        table { border-collapse: collapse; }
        td, th { border: 1px solid #999; padding: 3px 6px; text-align: left; vertical-align: top; }
        .IBDefault { border: 1px solid #666 !important; background: #eee !important; }
    </style>
    <script>
        // The page's own tip area, which BFunction.BShowTipMsg's script calls.
        function ShowTipInfo(msg, flag) { document.getElementById('tip').innerHTML = msg; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Frame.Basic 示例</h1>
        <p id="tip"></p>
        <h2>控件</h2>
        <p>
            名称 <cc1:BMendTextBox ID="txtName" runat="server" BFocusToControl="txtCount" />
            数量 <cc1:BMendTextBox ID="txtCount" runat="server" BSubmitControl="btnCheck" />
            <cc1:BCssButton ID="btnCheck" runat="server" Text="提交" />
            <cc1:BDefaultButton ID="btnSave" runat="server" Text="保存" />
            <cc1:BMendLinkButton ID="lnkRefresh" runat="server" Text="刷新" />
            <asp:Label ID="lblPosted" runat="server" />
        </p>
        <h2>网格</h2>
        <asp:GridView ID="gvAssets" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="FName" HeaderText="名称" />
                <asp:BoundField DataField="FCount" HeaderText="数量" />
            </Columns>
        </asp:GridView>
        <h2>结果</h2>
        <asp:Literal ID="litResults" runat="server" />
    </form>
</body>
</html>
