<%@ Page Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="PirateSample._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Timer ID="LookupValueTimer" runat="server" Interval="500" Enabled="false" OnTick="LookupValueTimer_Tick" />
    <asp:Image ID="PiratesImage" runat="server" ImageUrl="~/Images/Pirates.gif" AlternateText="Pirates" />
    <p>
        <asp:Label ID="NumberPiratesLabel" runat="server" AssociatedControlID="NumberPiratesTextBox" Text="Number of Pirates: " />
        <asp:TextBox ID="NumberPiratesTextBox" runat="server" />
        <asp:Button ID="SubmitButton" runat="server" Text="Submit" OnClick="SubmitButton_Click" />
        <asp:Button ID="ClearButton" runat="server" Text="Clear" OnClick="ClearButton_Click" />
    </p>
    <p>
        <asp:Label ID="ResultsLabel" runat="server" Text="Min Gold Coins: " />
        <asp:Image ID="LoadingImage" runat="server" ImageUrl="~/Images/Loading.gif" AlternateText="Loading" Visible="false" />
    </p>
    <asp:Label ID="ValidationLabel" runat="server" Text="Please enter a number of pirates greater than 0." Visible="false" />
</asp:Content>
