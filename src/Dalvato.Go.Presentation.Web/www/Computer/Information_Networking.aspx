<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Computer.Information_Networking" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="tb" TagName="ToolBar" Src="~/UC/ToolBar.ascx" %>
<%@ Register TagPrefix="stm" TagName="SubtabMenuComputerInfo" Src="~/UC/SubtabMenuComputerInfo.ascx" %>
<%@ Register TagPrefix="gm" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="gcsc" TagName="GenericClientServerConnector" Src="~/UC/GenericClientServerConnector.ascx" %>
<%@ Register TagPrefix="sdl" TagName="SettingsDropDownList" Src="~/UC/SettingsDropDownList.ascx" %>
<%@ Register TagPrefix="sb" TagName="SettingsBoolean" Src="~/UC/SettingsBoolean.ascx" %>
<%@ Register TagPrefix="st" TagName="SettingsText" Src="~/UC/SettingsText.ascx" %>
<%@ Register TagPrefix="sn" TagName="SettingsNumber" Src="~/UC/SettingsNumber.ascx" %>
<%@ Register TagPrefix="pt" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ToolbarArea" runat="server">
    <tb:ToolBar ID="ToolBar1" PageEditCommandsVisible="true" runat="server" />
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="SubtabsArea" runat="server">
    <stm:SubtabMenuComputerInfo ID="SubtabComputerInfo1" runat="server" />
</asp:Content>
<asp:Content ID="Css1" ContentPlaceHolderID="CssArea" runat="server">
    <asp:Literal ID="modalPopupCSSLink" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
    <gm:GeneralMessage ID="GeneralMessage1" ExtraCssClass="actionfeedback" runat="server" />
    <div id="box">
        <table class="wkaDataEntry">
            <tr>
                <td class="wdeRecordDetail">
                    <gcsc:GenericClientServerConnector ID="GenericClientServerConnector1" runat="server" />
                    <p><!-- --></p>
                    <blockquote id="Blockquote1" class="detail" style="width: 50%; float: left; display: none;">
                        <h5>
                            <asp:Literal ID="IPTitle" runat="server" /></h5>
                        <table>
                            <tr>
                                <th>
                                    <asp:Literal ID="litIPDHCP" runat="server" /></th>
                                <td>
                                    <asp:RadioButton ID="IPDHCP" GroupName="IP" runat="server" /></td>
                            </tr>
                            <tr>
                                <th>
                                    <asp:Literal ID="litIPSpecific" runat="server" /></th>
                                <td>
                                    <asp:RadioButton ID="IPSpecific" GroupName="IP" runat="server" /></td>
                            </tr>
                            <tr>
                                <td>
                                    <table id="tableAddressTriad">
                                        <tr>
                                            <th>
                                                <asp:Literal ID="litIP" runat="server" /></th>
                                            <td>
                                                <asp:TextBox ID="IP1" CssClass="IPs" runat="server" />.<asp:TextBox ID="IP2" CssClass="IPs" runat="server" />.<asp:TextBox ID="IP3" CssClass="IPs" runat="server" />.<asp:TextBox ID="IP4" CssClass="IPs" runat="server" /></td>
                                        </tr>
                                        <tr>
                                            <th>
                                                <asp:Literal ID="litMask" runat="server" /></th>
                                            <td>
                                                <asp:TextBox ID="IPMask1" CssClass="IPs" runat="server" />.<asp:TextBox ID="IPMask2" CssClass="IPs" runat="server" />.<asp:TextBox ID="IPMask3" CssClass="IPs" runat="server" />.<asp:TextBox ID="IPMask4" CssClass="IPs" runat="server" /></td>
                                        </tr>
                                        <tr>
                                            <th>
                                                <asp:Literal ID="litGateway" runat="server" /></th>
                                            <td>
                                                <asp:TextBox ID="IPGateway1" CssClass="IPs" runat="server" />.<asp:TextBox ID="IPGateway2" CssClass="IPs" runat="server" />.<asp:TextBox ID="IPGateway3" CssClass="IPs" runat="server" />.<asp:TextBox ID="IPGateway4" CssClass="IPs" runat="server" /></td>
                                        </tr>
                                    </table>
                                </td>
                                <td><!-- --></td>
                            </tr>
                        </table>
                    </blockquote>
                    <blockquote id="Blockquote2" class="detail" style="width: 48%; float: right; display: none;">
                        <h5>
                            <asp:Literal ID="DNSTitle" runat="server" /></h5>
                        <table>
                            <tr>
                                <th>
                                    <asp:Literal ID="litDNSDHCP" runat="server" /></th>
                                <td>
                                    <asp:RadioButton ID="DNSDHCP" GroupName="DNS" runat="server" /></td>
                            </tr>
                            <tr>
                                <th>
                                    <asp:Literal ID="litDNSSpecific" runat="server" /></th>
                                <td>
                                    <asp:RadioButton ID="DNSSpecific" GroupName="DNS" runat="server" /></td>
                            </tr>
                            <tr>
                                <td>
                                    <table id="tblDns">
                                        <tr>
                                            <th>
                                                <asp:Literal ID="litDNS1" runat="server" /></th>
                                            <td>
                                                <asp:TextBox ID="DNS1IP1" CssClass="IPs" runat="server" />.<asp:TextBox ID="DNS1IP2" CssClass="IPs" runat="server" />.<asp:TextBox ID="DNS1IP3" CssClass="IPs" runat="server" />.<asp:TextBox ID="DNS1IP4" CssClass="IPs" runat="server" /></td>
                                        </tr>
                                        <tr>
                                            <th>
                                                <asp:Literal ID="litDNS2" runat="server" /></th>
                                            <td>
                                                <asp:TextBox ID="DNS2IP1" CssClass="IPs" runat="server" />.<asp:TextBox ID="DNS2IP2" CssClass="IPs" runat="server" />.<asp:TextBox ID="DNS2IP3" CssClass="IPs" runat="server" />.<asp:TextBox ID="DNS2IP4" CssClass="IPs" runat="server" /></td>
                                        </tr>
                                    </table>
                                </td>
                                <td><!-- --></td>
                            </tr>
                        </table>
                    </blockquote>
                    <p><!-- --></p>
                    <blockquote class="detail" style="width: 100%; clear: both;">
                        <h5>
                            <asp:Literal ID="litSocksTitle" runat="server" />
                        </h5>
                        <table>
                            <sdl:SettingsDropDownList ID="setDomainResolutionPolicy" runat="server" />
                            <sb:SettingsBoolean ID="setIgnoreProxyOnLocalAddresses" runat="server" />
                            <sb:SettingsBoolean ID="setSocksAuthEnabled" runat="server" />
                            <sdl:SettingsDropDownList ID="setSocksProtVersion" runat="server" />
                            <st:SettingsText ID="setSocksAddress" runat="server" />
                            <sn:SettingsNumber ID="setSocksPort" MaxLength="5" runat="server" />
                            <st:SettingsText ID="setSocksUser" runat="server" />
                            <st:SettingsText ID="setSocksPassword" IsPasswordTypeText="true" runat="server" />
                        </table>
                    </blockquote>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
    <pt:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
