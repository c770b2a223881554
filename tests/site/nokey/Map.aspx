<%@ Page Language="C#" %>
<html><body><form runat="server"><cc1:GMap ID="GMap1" runat="server" /></form></body></html>
