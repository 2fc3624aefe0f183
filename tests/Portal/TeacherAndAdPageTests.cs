/*
 * Drives the portal teacher and ad pages with data entered through the business classes. Teachers
 * are listed by category and keywords and viewed by id, with only status "2" shown; an ad click is
 * checked without following its redirect, so the 302 target and the stored hit count can both be
 * read.
 */
using System;
using System.Net;
using System.Net.Http;
using Enterprise.Tests.Support;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Models.CM;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>Jobs 4 and 5: teacher list, view and the teachers.aspx transfer; an ad click counts the hit and redirects.</summary>
    public class TeacherAndAdPageTests : PortalWeb
    {
        [Fact]
        public void TeachersAreListedByCategoryAndViewed()
        {
            string err;
            TeacherCategoryInfo category = new TeacherCategoryInfo { Category_Name = "技师" + Tag };
            Assert.True(new TeacherCategory().Add(category, out err), err);
            // One teacher of each kind: in the category with status "2", in the category with
            // status "1", and with status "2" but no category.
            Assert.True(new Teacher().Add(new TeacherInfo { Teacher_Name = "张" + Tag, Category_ID = category.Category_ID, BeGoodAt = "推拿", Status = "2", Add_Date = DateTime.Now }, out err), err);
            Assert.True(new Teacher().Add(new TeacherInfo { Teacher_Name = "李" + Tag, Category_ID = category.Category_ID, Status = "1", Add_Date = DateTime.Now }, out err), err);
            Assert.True(new Teacher().Add(new TeacherInfo { Teacher_Name = "王" + Tag, Status = "2", Add_Date = DateTime.Now }, out err), err);
            // The view page needs the teacher's RID, looked up by the name just added.
            int id = Convert.ToInt32(Scalar("SELECT RID FROM va_Portal_Teachers WHERE Teacher_Name=@p0", "张" + Tag));

            using (WebClientSession s = new WebClientSession())
            {
                // Text strips tags and folds whitespace, so the checks do not depend on the markup
                // between words.
                string list = Text(s.Get("portal/teachers.aspx?CategoryID=" + category.Category_ID + "&keywords=" + Uri.EscapeDataString(Tag)));
                Assert.Contains("分类：技师" + Tag, list);
                Assert.Contains("张" + Tag, list);
                // Status "1" is filtered out even though the teacher is in the category and
                // matches the keywords.
                Assert.DoesNotContain("李" + Tag, list);
                Assert.DoesNotContain("王" + Tag, list);
                // Without a CategoryID the list also shows the teacher that has no category.
                Assert.Contains("王" + Tag, Text(s.Get("portal/teacher_list.aspx?keywords=" + Uri.EscapeDataString(Tag))));

                string view = s.Get("portal/teacher_view.aspx?teacherID=" + id);
                Assert.Contains("<h1>张" + Tag + "</h1>", view);
                Assert.Contains("擅长：推拿", view);
                // 987654 is an id no teacher is expected to have, giving the not-found message.
                Assert.Equal("该记录不存在或已删除！", s.Get("portal/teacher_view.aspx?teacherID=987654"));
                Assert.Equal("参数[teacherID]的值无效！", s.Get("portal/teacher_view.aspx"));
            }
        }

        [Fact]
        public void AdClickCountsTheHitAndGoesToTheAdsLink()
        {
            string err;
            AdZoneInfo zone = new AdZoneInfo { Zone_Name = "位" + Tag };
            Assert.True(new AdZone().Add(zone, out err), err);
            AdInfo ad = new AdInfo { Zone_ID = zone.Zone_ID, Ad_Name = "广告" + Tag, Ad_Link = "http://127.0.0.1:1/" + Tag, Ad_BeginTime = DateTime.Now.AddDays(-1), Ad_EndTime = DateTime.Now.AddDays(1), Add_Time = DateTime.Now };
            Assert.True(new Ad().Add(ad, out err), err);

            // Redirects are turned off so the 302 and its Location can be checked; the ad link on
            // port 1 is never fetched.
            using (HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                HttpResponseMessage resp = client.GetAsync(Env.SiteUrl + "portal/ad_click.aspx?adID=" + ad.Ad_ID).Result;
                Assert.Equal(HttpStatusCode.Found, resp.StatusCode);
                Assert.Equal("http://127.0.0.1:1/" + Tag, resp.Headers.Location.ToString());
                // One click raises the new ad's stored hits from zero to one.
                Assert.Equal(1, new Ad().GetEntity(ad.Ad_ID).Ad_Hits);

                // A missing ad answers with the message text as the body.
                Assert.Equal("该广告不存在或已经删除!", client.GetStringAsync(Env.SiteUrl + "portal/ad_click.aspx?adID=987654").Result);
            }
        }
    }
}
