/*
 * Checks that a topic inserted straight into the database appears on the anonymous home page,
 * which also links to sign-in and is served with a utf-8 charset.
 */
using System.Net.Http;
using Xunit;

namespace Obnomex.Tests
{
	[Collection("site")]
	public class HomeTests
	{
		readonly SiteFixture site;
		public HomeTests(SiteFixture site) { this.site = site; }

		[Fact]
		public void TopicInDatabaseShowsOnHomePage()
		{
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID) VALUES (@p0, @p0, @p1, 1, 1)", "首页可见的主题", "内容");
			var html = new Session(site).Get("/");
			Assert.Contains("首页可见的主题", html);
			Assert.Contains("/web/member/signin.aspx", html);
			Assert.Equal("utf-8", new HttpClient().GetAsync(site.BaseUrl + "/").Result.Content.Headers.ContentType.CharSet);
		}
	}
}
