/*
 * Checks the portal article pages as an anonymous visitor, using categories and articles created
 * by helper methods whose names carry Tag. The list test builds a parent, a child, a draft and an
 * unrelated category, then checks the listing, paging and keyword search. The view test checks
 * rendering and the hit counter. The attachment test covers three cases, each through the download
 * counter: a local file streamed back, a remote URL answered with a 302, and a missing file
 * answered with an alert.
 */
using System;
using System.IO;
using Enterprise.Tests.Support;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 2: article list by category (sub-categories included, paging, keywords), view, attachment download.</summary>
    public class ArticlePageTests : PortalWeb
    {
        [Fact]
        public void ListShowsTheReleasedArticlesOfACategoryAndItsChildrenPageByPage()
        {
            int parent = NewArticleCategory("资讯" + Tag, 0);
            int child = NewArticleCategory("子类" + Tag, parent);
            NewArticle("甲" + Tag, parent);
            NewArticle("乙" + Tag, child);
            NewArticle("丙" + Tag, child);
            // The draft is created with status 1, and the list must leave it out.
            NewArticle("草稿" + Tag, child, "1");
            NewArticle("他类文章" + Tag, NewArticleCategory("他类" + Tag, 0));

            using (WebClientSession s = new WebClientSession())
            {
                string all = Text(s.Get("portal/article_list.aspx?CategoryID=" + parent));
                Assert.Contains("资讯" + Tag, all);
                Assert.Contains("甲" + Tag, all);
                Assert.Contains("乙" + Tag, all);
                Assert.Contains("丙" + Tag, all);
                Assert.DoesNotContain("草稿" + Tag, all);
                Assert.DoesNotContain("他类文章" + Tag, all);

                // Three released articles with pageSize=2 make two pages. The order shown puts 丙,
                // the last created, on page 1 and 甲, the first created, alone on page 2.
                string page1 = s.Get("portal/article_list.aspx?CategoryID=" + parent + "&pageSize=2");
                Assert.Contains("丙" + Tag, page1);
                Assert.DoesNotContain("甲" + Tag, page1);
                // The pager's next link keeps pageSize and asks for Page=2. The total reads three
                // records because the draft and the other category's article are excluded.
                Assert.Contains("&pageSize=2&Page=2\"", page1);
                Assert.Contains("共3条记录", page1);
                string page2 = s.Get("portal/article_list.aspx?CategoryID=" + parent + "&pageSize=2&Page=2");
                Assert.Contains("甲" + Tag, page2);
                Assert.DoesNotContain("丙" + Tag, page2);

                // The keyword is URL-escaped, and it must match only the title of 乙.
                string searched = Text(s.Get("portal/article_list.aspx?CategoryID=" + parent + "&keywords=" + Uri.EscapeDataString("乙")));
                Assert.Contains("乙" + Tag, searched);
                Assert.DoesNotContain("丙" + Tag, searched);
            }
        }

        [Fact]
        public void ListRefusesAMissingOrUnknownCategory()
        {
            using (WebClientSession s = new WebClientSession())
            {
                // A missing CategoryID and an ID with no category behind it get different
                // messages.
                Assert.Equal("参数[CategoryID]的值无效！", s.Get("portal/article_list.aspx"));
                Assert.Equal("该分类不存在或已经删除！", s.Get("portal/article_list.aspx?CategoryID=987654"));
            }
        }

        [Fact]
        public void ViewShowsTheArticleAndCountsAHit()
        {
            int id = NewArticle("看" + Tag, NewArticleCategory("看类" + Tag, 0));
            using (WebClientSession s = new WebClientSession())
            {
                string body = s.Get("portal/article_view.aspx?articleID=" + id);
                Assert.Contains("<h1>看" + Tag + "</h1>", body);
                Assert.Contains("<p>正文看" + Tag + "</p>", body);
                // The second view raises Hits to 2, so each GET counts exactly once.
                s.Get("portal/article_view.aspx?articleID=" + id);
                Assert.Equal(2, Convert.ToInt32(Scalar("SELECT Hits FROM va_Portal_CM_Articles WHERE Article_ID=" + id)));
                Assert.Equal("参数[articleID]的值无效！", s.Get("portal/article_view.aspx"));
            }
        }

        [Fact]
        public void AttachmentIsStreamedRedirectedOrReportedMissing()
        {
            int category = NewArticleCategory("附件" + Tag, 0);
            // The file is written under Env.Root at the path named by the local article's
            // attachment URL, so the download page can find it.
            string folder = Path.Combine(Env.Root, "resources", "portal", "cm", "article", "attachments");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Tag + ".txt"), "附件内容" + Tag);
            int local = NewArticle("本地" + Tag, category, "2", "/resources/portal/cm/article/attachments/" + Tag + ".txt");
            // The redirect is never followed (AllowAutoRedirect is off below), so nothing at this
            // address has to answer.
            int remote = NewArticle("远程" + Tag, category, "2", "http://127.0.0.1:1/" + Tag + ".zip");
            int missing = NewArticle("缺失" + Tag, category, "2", "/resources/portal/cm/article/attachments/none" + Tag + ".txt");

            using (WebClientSession s = new WebClientSession())
            {
                Assert.Equal("附件内容" + Tag, s.Get("portal/article_attachment_download.aspx?articleID=" + local));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT Attachment_Download_Cnt FROM va_Portal_CM_Articles WHERE Article_ID=" + local)));

                // A missing local file answers with a script alert and leaves its counter at 0.
                Assert.Contains("alert(\"附件不存在！\")", s.Get("portal/article_attachment_download.aspx?articleID=" + missing));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT Attachment_Download_Cnt FROM va_Portal_CM_Articles WHERE Article_ID=" + missing)));
            }
            // A separate HttpClient with auto-redirect turned off sees the 302 and its Location
            // header directly.
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }))
            {
                System.Net.Http.HttpResponseMessage resp = client.GetAsync(Env.SiteUrl + "portal/article_attachment_download.aspx?articleID=" + remote).Result;
                Assert.Equal(System.Net.HttpStatusCode.Found, resp.StatusCode);
                Assert.Equal("http://127.0.0.1:1/" + Tag + ".zip", resp.Headers.Location.ToString());
            }
            // Redirecting to the remote URL still counts as one download.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT Attachment_Download_Cnt FROM va_Portal_CM_Articles WHERE Article_ID=" + remote)));
        }
    }
}
