/*
 * Rewrites comma-style addresses such as /tag,X.aspx to the real page plus a query string before
 * the request is handled. Application_BeginRequest does all the work, and every other handler is
 * empty. InitializeComponent only creates the component container.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Text.RegularExpressions;

using Obnomex.Components.Data;

namespace Obnomex
{
    public class Global : System.Web.HttpApplication
    {
        private System.ComponentModel.IContainer components = null;

        public Global()
        {
            InitializeComponent();
        }

        protected void Application_Start(Object sender, EventArgs e)
        {

        }

        protected void Session_Start(Object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            // 逗号地址: user,N / sort,N / tag,X / date,D (D 可含 '/')
            string url = Request.RawUrl, query = "";
            // The query string is split off first so that the pattern's "\.aspx$" is tested
            // against the path alone. The original query is appended again after the new
            // parameter.
            int q = url.IndexOf('?');
            if (q >= 0) { query = url.Substring(q + 1); url = url.Substring(0, q); }
            // Paths that don't match the pattern return early and pass through unchanged. The
            // match is case-insensitive, and the group is lowered below so the branch tests are
            // exact.
            Match m = Regex.Match(url, @"/(user|sort|tag|date),(.+)\.aspx$", RegexOptions.IgnoreCase);
            if (!m.Success) return;
            string name = m.Groups[1].Value.ToLower();
            // user and sort map to fixed pages. tag and date map to ~/web/topic/tag.aspx and
            // ~/web/topic/date.aspx by name.
            url = name == "user" ? "~/web/user/detail.aspx" : name == "sort" ? "~/web/topic/sort.aspx" : "~/web/topic/" + name + ".aspx";
            // Decoding and then re-encoding normalises the value whether or not the client escaped
            // it. For example, /tag,abc.aspx?pageid=2 becomes tag=abc&pageid=2.
            query = (name == "user" ? "userid" : name == "sort" ? "sortid" : name == "tag" ? "tag" : "sdate") + "=" + HttpUtility.UrlEncode(HttpUtility.UrlDecode(m.Groups[2].Value)) + (query == "" ? "" : "&" + query);
            Context.RewritePath(url, "", query);
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {

        }
			
        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
