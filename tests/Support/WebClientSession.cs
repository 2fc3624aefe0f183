/*
 * Acts as a browser against the site. One HttpClient shares a CookieContainer, so login cookies
 * persist across requests, and it follows redirects. Every request goes through Send, which
 * records the final URL, status, body and content type. PostBack depends on that state: it scrapes
 * the last body's form with FormFields and posts it to the form's action, resolved against the
 * last URL. It therefore must follow a request that returned a page with a form.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Enterprise.Tests.Support
{
    /// <summary>A browser session against the site: GET a page, post its form back with the hidden fields.</summary>
    public class WebClientSession : IDisposable
    {
        private readonly HttpClient _client;
        public readonly CookieContainer Cookies = new CookieContainer();
        public string LastBody { get; private set; }
        public Uri LastUrl { get; private set; }
        public HttpStatusCode LastStatus { get; private set; }
        public string LastContentType { get; private set; }

        public WebClientSession()
        {
            // Redirects are followed, so the Last values describe the page reached at the end of
            // the chain.
            _client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
            _client.Timeout = TimeSpan.FromSeconds(120);
        }

        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Url(path)));
        }

        /// <summary>Posts the fields as a form (no view state), e.g. for pages called by script.</summary>
        public string Post(string path, IDictionary<string, string> fields, IDictionary<string, string> headers = null)
        {
            // Sends only the given fields. Headers are added without validation, so any name and
            // value are passed through.
            HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, Url(path)) { Content = new FormUrlEncodedContent(fields) };
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                    req.Headers.TryAddWithoutValidation(h.Key, h.Value);
            return Send(req);
        }

        /// <summary>
        /// Posts the last page's form back: its hidden and filled inputs, the given fields, and the button
        /// (a button name posts "name=value"; with eventTarget set, __EVENTTARGET is posted instead).
        /// </summary>
        public string PostBack(IDictionary<string, string> fields, string button = null, string eventTarget = null, string eventArgument = "")
        {
            Dictionary<string, string> form = FormFields(LastBody);
            foreach (KeyValuePair<string, string> f in fields)
                form[f.Key] = f.Value;
            if (button != null)
                form[button] = form.ContainsKey(button) ? form[button] : button;
            if (eventTarget != null)
            {
                form["__EVENTTARGET"] = eventTarget;
                form["__EVENTARGUMENT"] = eventArgument;
            }
            Match action = Regex.Match(LastBody, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            // A relative action such as "get_numCaculator.aspx" is resolved against the last URL's
            // folder, and HtmlDecode turns &amp; back into &. Without an action the form posts to
            // the last URL.
            Uri target = action.Success ? new Uri(LastUrl, WebUtility.HtmlDecode(action.Groups[1].Value)) : LastUrl;
            return Send(new HttpRequestMessage(HttpMethod.Post, target) { Content = new FormUrlEncodedContent(form) });
        }

        /// <summary>The values a browser would post: hidden, text and checked inputs, selected options, text areas.</summary>
        public static Dictionary<string, string> FormFields(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value;
                string name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                // Inputs with no name, and button-like or file inputs, are skipped. An input
                // without a type counts as text.
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file")
                    continue;
                // Unchecked boxes and radios are left out as a browser would. A later input with
                // the same name overwrites an earlier one, so the checked radio of a group wins.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\schecked", RegexOptions.IgnoreCase))
                    continue;
                // A checked checkbox without a value posts "on".
                form[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                // Matches a selected option whether "selected" comes before or after its value
                // attribute, which fills group 1 or group 2. With none selected it falls back to
                // the first option that has a value.
                Match opt = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected", RegexOptions.IgnoreCase);
                if (!opt.Success)
                    opt = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                if (opt.Success)
                    form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(opt.Groups[1].Success ? opt.Groups[1].Value : opt.Groups[2].Value);
            }
            foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            return form;
        }

        private static string Attr(string tag, string name)
        {
            // Finds only double-quoted attributes that are preceded by whitespace. Single-quoted
            // or unquoted values return null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private Uri Url(string path)
        {
            // The leading slash is trimmed so the path resolves under SiteUrl's own path rather
            // than replacing it.
            return new Uri(new Uri(Env.SiteUrl), path.TrimStart('/'));
        }

        private string Send(HttpRequestMessage req)
        {
            // Blocks on the async calls, so each request finishes before the next one starts.
            HttpResponseMessage resp = _client.SendAsync(req).Result;
            LastStatus = resp.StatusCode;
            // After redirects, the response's request URI is the final address, not the one
            // requested.
            LastUrl = resp.RequestMessage.RequestUri;
            LastBody = resp.Content.ReadAsStringAsync().Result;
            LastContentType = resp.Content.Headers.ContentType?.ToString();
            return LastBody;
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
