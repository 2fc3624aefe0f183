<%@ Page Language="C#" AutoEventWireup="true" Inherits="PRINENOR.Modules.Portal.TemplateBase.Pages.BasePage" %>
<%@ Register TagPrefix="biz" TagName="current_shopinfo" Src="~/portal/usercontrols/biz/current_shopinfo.ascx" %>
<%@ Register TagPrefix="biz" TagName="current_memberinfo" Src="~/portal/usercontrols/biz/current_memberinfo.ascx" %>
<%@ Register TagPrefix="lib" TagName="Site_Nav_Items" Src="~/portal/mobile/usercontrols/library/site_nav_items.ascx" %>
<%@ Register TagPrefix="lib" TagName="Ads_One" Src="~/portal/mobile/usercontrols/library/ads_one.ascx" %>
<%@ Register TagPrefix="lib" TagName="Ads_TopX_List" Src="~/portal/mobile/usercontrols/library/ads_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="Article_TopX_List" Src="~/portal/mobile/usercontrols/library/article_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="ArticleCategory_TopX_List" Src="~/portal/mobile/usercontrols/library/articlecategory_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="Friendlink_TopX_List" Src="~/portal/mobile/usercontrols/library/friendlink_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="Teacher_TopX_List" Src="~/portal/mobile/usercontrols/library/teacher_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="TeacherCategory_TopX_List" Src="~/portal/mobile/usercontrols/library/teachercategory_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="ItemCategory_TopX_List" Src="~/portal/mobile/usercontrols/library/itemcategory_topx_list.ascx" %>
<%@ Register TagPrefix="lib" TagName="Item_TopX_List" Src="~/portal/mobile/usercontrols/library/item_topx_list.ascx" %>
<!DOCTYPE html>
<html>
<head><title>首页</title></head>
<body>
<biz:current_shopinfo ID="ucShop" runat="server" />
<biz:current_memberinfo ID="ucMember" runat="server" />
<lib:Site_Nav_Items ID="ucNav" runat="server" SiteType="1" />
<lib:Ads_One ID="ucAd" runat="server" />
<lib:Ads_TopX_List ID="ucAds" runat="server" />
<lib:ArticleCategory_TopX_List ID="ucArticleCategories" runat="server" />
<lib:Article_TopX_List ID="ucArticles" runat="server" />
<lib:ItemCategory_TopX_List ID="ucItemCategories" runat="server" DetailPage="item_list_fromShop.aspx" />
<lib:Item_TopX_List ID="ucItems" runat="server" />
<lib:TeacherCategory_TopX_List ID="ucTeacherCategories" runat="server" />
<lib:Teacher_TopX_List ID="ucTeachers" runat="server" />
<lib:Friendlink_TopX_List ID="ucFriendlinks" runat="server" />
<a href="contact.aspx">联系我们</a> <a href="switchcity.aspx">切换城市</a> <a href="mobile.aspx">手机站</a>
</body>
</html>
