/*
 * Integration tests that drive the running site through HTTP sessions, covering member messages
 * and invitations. Each test seeds members, grades and rows directly with site.Sql. It then signs
 * in with a Session, fetches or posts pages, and checks both the returned HTML fragments and the
 * database rows. Invitation tests also read the outgoing mails captured by the fixture and replay
 * the join link from them.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Obnomex.Tests
{
	[Collection("site")]
	public class MessageInviteTests
	{
		/// <summary>
		/// One SiteFixture instance is shared by every test class in the "site" collection, so rows
		/// left by other tests remain in the database. Each test builds its names with
		/// SiteFixture.Unique and asserts only on its own rows.
		/// </summary>
		readonly SiteFixture site;
		public MessageInviteTests(SiteFixture site) { this.site = site; }

		/// <summary>
		/// Inserts an unread message whose content is the title with a fixed prefix, then returns
		/// MAX(ID) as the new row's ID. Tests in one xUnit collection run one at a time, so no
		/// other insert can land between the two statements.
		/// </summary>
		int Message(int from, int to, string title)
		{
			site.Sql("INSERT INTO DB_USER_MESSAGE (Title, SendID, RecvID, Content, isRead) VALUES (@p0, @p1, @p2, @p3, 0)", title, from, to, "内容：" + title);
			return Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_USER_MESSAGE"));
		}

		/// <summary>
		/// Each call makes an independent Session with its own sign-in, so one test can act as
		/// several members at once.
		/// </summary>
		Session SignedIn(string email, string password)
		{
			var s = new Session(site);
			s.SignIn(email, password);
			return s;
		}

		[Fact]
		public void InboxListsMyMessagesAndDeletesTheCheckedOnes()
		{
			string a = SiteFixture.Unique("ma"), b = SiteFixture.Unique("mb");
			int aid = site.Member(a + "@x.test", "pass1234"), bid = site.Member(b + "@x.test", "pass1234");
			// All three messages go from a to b, and only the first two IDs are kept because only
			// they are ticked for deletion.
			int m1 = Message(aid, bid, "收件一"), m2 = Message(aid, bid, "收件二");
			Message(aid, bid, "收件三");
			var s = SignedIn(b + "@x.test", "pass1234");

			var inbox = s.Get("/web/personal/message/default.aspx");
			Assert.Contains("收件一", inbox);
			Assert.Contains("收件三", inbox);
			// The unread badge reads 3 because every message from the helper is inserted with
			// isRead 0.
			Assert.Contains("站内消息<font color=yellow><b>(3)</b></font>", inbox);

			// Post takes flattened name/value pairs; repeating "Message" sends both IDs as one
			// multi-valued field, and returnurl sends the redirect back to the inbox, so the
			// response is the refreshed inbox.
			var after = s.Post("/web/service/message_action.aspx", "Command", "Delete", "Message", m1.ToString(), "Message", m2.ToString(),
				"returnurl", site.BaseUrl + "/web/personal/message/default.aspx");
			Assert.Contains("有 2 条被删除", after);
			Assert.DoesNotContain("收件一", after);
			Assert.Contains("收件三", after);
			// The badge drops to 1 because only the third message is left unread.
			Assert.Contains("站内消息<font color=yellow><b>(1)</b></font>", s.Get("/web/personal/message/default.aspx"));

			// 别人的消息删不掉；站外的返回地址换成收件箱
			int other = Message(bid, aid, "别人的");
			// The message goes from b to a, so the signed-in member b is its sender and not its
			// recipient.
			s.Post("/web/service/message_action.aspx", "Command", "Delete", "Message", other.ToString(), "returnurl", "http://127.0.0.2:1/");
			Assert.EndsWith("/web/personal/message/default.aspx", s.LastUrl);
			// COUNT comes back as a long, hence 1L; the row still exists after the refused delete.
			Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_USER_MESSAGE WHERE ID=@p0", other));
		}

		[Fact]
		public void InboxSearchFindsByTitleOrSender()
		{
			string a = SiteFixture.Unique("sa"), c = SiteFixture.Unique("sc"), b = SiteFixture.Unique("sb");
			int aid = site.Member(a + "@x.test", "pass1234"), cid = site.Member(c + "@x.test", "pass1234"), bid = site.Member(b + "@x.test", "pass1234");
			Message(aid, bid, "周末聚会");
			Message(cid, bid, "项目进度");
			var s = SignedIn(b + "@x.test", "pass1234");

			// The key is URL-escaped because it is not ASCII.
			var byTitle = s.Get("/web/personal/message/default.aspx?searchkey=" + Uri.EscapeDataString("聚会"));
			Assert.Contains("周末聚会", byTitle);
			Assert.DoesNotContain("项目进度", byTitle);
			// The total label confirms that exactly one message matched the title search.
			Assert.Contains("共有 <label>1</label>", byTitle);

			// The unique string c is the local part of the sender's email, and searching by it
			// matches the message sent by c and not by a.
			var bySender = s.Get("/web/personal/message/default.aspx?searchkey=" + c);
			Assert.Contains("项目进度", bySender);
			Assert.DoesNotContain("周末聚会", bySender);

			Assert.Contains("共有 <label>0</label>", s.Get("/web/personal/message/default.aspx?searchkey=nothing-like-this"));
		}

		[Fact]
		public void ReadingMarksReadLowersTheCountAndOffersAReplyToTheSender()
		{
			string a = SiteFixture.Unique("ra"), b = SiteFixture.Unique("rb");
			int aid = site.Member(a + "@x.test", "pass1234"), bid = site.Member(b + "@x.test", "pass1234");
			int mid = Message(aid, bid, "请阅读");
			// The title holds markup so that the escaping of the detail heading can be checked at
			// the end of the test.
			int marked = Message(aid, bid, "<i>另一条</i>");
			var s = SignedIn(b + "@x.test", "pass1234");
			Assert.Contains("站内消息<font color=yellow><b>(2)</b></font>", s.Get("/web/personal/message/default.aspx"));

			var detail = s.Get("/web/personal/message/detail.aspx?messageid=" + mid);
			Assert.Contains("内容：请阅读", detail);
			// The hidden sendid field carries the sender's ID, which the reply form below uses as
			// recvsid.
			Assert.Contains("id=\"sendid\" type=\"hidden\" value=\"" + aid + "\"", detail);
			// Opening the detail marks the message read before the badge is rendered, so the same
			// response already shows 1 instead of 2.
			Assert.Contains("站内消息<font color=yellow><b>(1)</b></font>", detail);
			Assert.Equal(1L, site.Sql("SELECT isRead FROM DB_USER_MESSAGE WHERE ID=@p0", mid));

			var reply = s.Get("/web/personal/message/post.aspx?recvsid=" + aid + "&title=" + Uri.EscapeDataString("回复：请阅读"));
			// The recipient box is read-only and shows a, resolved from the recvsid in the query
			// string.
			Assert.Contains("id=\"recvs\" type=\"text\" readonly=\"readonly\" value=\"" + a + "\"", reply);
			Assert.Contains("value=\"回复：请阅读\"", reply);

			int others = Message(bid, aid, "给别人的");
			// b only sent this message, so the detail page does not show its content and leaves
			// isRead at 0.
			Assert.DoesNotContain("内容：给别人的", s.Get("/web/personal/message/detail.aspx?messageid=" + others));
			Assert.Equal(0L, site.Sql("SELECT isRead FROM DB_USER_MESSAGE WHERE ID=@p0", others));
			Assert.Contains("<h2>&lt;i&gt;另一条&lt;/i&gt;</h2>", s.Get("/web/personal/message/detail.aspx?messageid=" + marked));
		}

		[Fact]
		public void WriteToSeveralRecipientsChosenWithThePicker()
		{
			// A fresh grade with canPost 1 holds all four members, so the Grader picker lists
			// exactly the other three; a, the signed-in member, is not in the result.
			site.Sql("INSERT INTO DB_GRADE (Name, canPost) VALUES ('消息组', 1)");
			int grade = Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_GRADE"));
			string a = SiteFixture.Unique("wa"), b = SiteFixture.Unique("wb"), c = SiteFixture.Unique("wc"), d = SiteFixture.Unique("wd");
			site.Member(a + "@x.test", "pass1234", grade);
			int bid = site.Member(b + "@x.test", "pass1234", grade), cid = site.Member(c + "@x.test", "pass1234", grade), did = site.Member(d + "@x.test", "pass1234", grade);
			var s = SignedIn(a + "@x.test", "pass1234");

			var grader = s.Get("/web/service/ajax_action.aspx?Command=User_Find&method=Grader&searchkey=&PageID=1");
			// Collects the ID from each selectable Recv checkbox in the picker HTML.
			var ids = Regex.Matches(grader, "name=\"Recv\" value=\"(\\d+)\" title=\"[^\"]*\" onclick=\"javascript:sc_select_state\\(this\\);\"").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			Assert.Equal(new[] { bid, cid, did }, ids.OrderBy(x => x).ToArray());
			Assert.Contains("value=\"" + did + "\" title=\"" + d + "\"", s.Get("/web/service/ajax_action.aspx?Command=User_Find&method=Nick&searchkey=" + d + "&PageID=1"));
			// The nickname is set to markup to check that the picker escapes it in the title
			// attribute.
			site.Sql("UPDATE DB_USER SET Nick=@p0 WHERE ID=@p1", "<b>" + d + "</b>", did);
			Assert.Contains("title=\"&lt;b&gt;" + d + "&lt;/b&gt;\"", s.Get("/web/service/ajax_action.aspx?Command=User_Find&method=Grader&searchkey=&PageID=1"));

			// Recipients are posted as a comma-joined ID list, and the handler creates one row per
			// recipient, so three IDs give the count of 3 checked below.
			var sent = s.Post("/web/service/message_action.aspx", "Command", "Post", "title", "三人同收", "recvsid", string.Join(",", ids), "recvsnick", b + "," + c + "," + d, "content", "大家好");
			Assert.Contains("发送3条新的站内消息成功", sent);
			foreach (var id in ids)
				Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_USER_MESSAGE WHERE RecvID=@p0 AND Title='三人同收'", id));
			Assert.Contains("三人同收", SignedIn(c + "@x.test", "pass1234").Get("/web/personal/message/default.aspx"));

			// From b's side, the Latest picker lists a, who has just sent b a message.
			var latest = SignedIn(b + "@x.test", "pass1234").Get("/web/service/ajax_action.aspx?Command=User_Find&method=Latest&searchkey=&PageID=1");
			Assert.Contains("title=\"" + a + "\"", latest);
		}

		[Fact]
		public void PostAndDeleteWithMissingFieldsAreRefused()
		{
			string a = SiteFixture.Unique("ea");
			site.Member(a + "@x.test", "pass1234");
			var s = SignedIn(a + "@x.test", "pass1234");
			// Counts every message in the table; nothing else runs during this test, so an
			// unchanged total shows that none of the refused posts stored a row.
			long before = (long)site.Sql("SELECT COUNT(*) FROM DB_USER_MESSAGE");

			// Each post leaves out one required field, and the reply names that field.
			Assert.Contains("您没有选择收件人", s.Post("/web/service/message_action.aspx", "Command", "Post", "title", "无人收", "recvsid", "", "content", "x"));
			Assert.Contains("标题不能为空", s.Post("/web/service/message_action.aspx", "Command", "Post", "title", "", "recvsid", "1", "content", "x"));
			Assert.Contains("消息内容不能为空", s.Post("/web/service/message_action.aspx", "Command", "Post", "title", "无内容", "recvsid", "1", "content", ""));
			Assert.Equal(before, site.Sql("SELECT COUNT(*) FROM DB_USER_MESSAGE"));
			// A Delete command with no Message values is refused with its own notice.
			Assert.Contains("您没有选择任何消息", s.Post("/web/service/message_action.aspx", "Command", "Delete"));
		}

		[Fact]
		public void InvitationMailLinkLetsItsEmailJoinButNotAnother()
		{
			string a = SiteFixture.Unique("ia"), e1 = SiteFixture.Unique("in") + "@y.test", e2 = SiteFixture.Unique("io") + "@y.test";
			int aid = site.Member(a + "@x.test", "pass1234");
			var s = SignedIn(a + "@x.test", "pass1234");

			var form = s.Get("/web/personal/invite/send.aspx");
			// Pulls the textarea body from the send form and HTML-decodes it, so the raw template
			// with its {1} email and {0} code placeholders is posted back unchanged.
			var content = System.Net.WebUtility.HtmlDecode(Regex.Match(form, "<textarea name=\"content\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
			Assert.Contains("/web/member/join.aspx?email={1}&code={0}", content);
			Assert.Contains("邀请您到 Obnomex", form);

			// The two addresses are separated by CRLF, which yields two invitations, two mail log
			// rows and two captured mails.
			var sent = s.Post("/web/service/personal_action.aspx", "Command", "Invite_Send", "email", e1 + "\r\n" + e2, "title", "来 Obnomex", "content", content);
			Assert.Contains("发送2个邀请喊成功", sent);
			Assert.Equal(2L, site.Sql("SELECT COUNT(*) FROM DB_LOG_MAIL WHERE UserID=@p0", aid));

			// Single fails unless exactly one captured mail goes to each address.
			string mail1 = site.Mails().Single(m => m.Contains("To: <" + e1 + ">"));
			Assert.Single(site.Mails(), m => m.Contains("To: <" + e2 + ">"));
			// Group 2 holds the email from the link and group 3 the invitation code.
			var link = Regex.Match(mail1, "href=\"(/web/member/join\\.aspx\\?email=([^&\"]+)&code=([^\"]+))\"");
			Assert.True(link.Success, mail1);
			Assert.Equal(e1, link.Groups[2].Value);
			string code = link.Groups[3].Value;

			// Uses e1's code with e2's email: the validation panel comes back, and e2's Member
			// column is not filled.
			var other = new Session(site).Post("/web/member/join_save.aspx", "email", e2, "Code", code, "nick", "冒用者", "password", "pw123456", "confirm", "pw123456", "sex", "0", "birthday", "1990-01-01");
			Assert.Contains("id=\"pValidate\"", other);
			Assert.Equal(DBNull.Value, site.Sql("SELECT Member FROM DB_USER WHERE Email=@p0", e2));

			// The first four characters of the code are added to the nickname to keep it unique
			// between runs.
			var joined = new Session(site).Post("/web/member/join_save.aspx", "email", e1, "Code", code, "nick", "新会员" + code.Substring(0, 4), "password", "pw123456", "confirm", "pw123456", "sex", "0", "birthday", "1990-01-01");
			Assert.Contains("id=\"pSuccess\"", joined);
			var member = SignedIn(e1, "pw123456");
			Assert.Contains("欢迎您，新会员" + code.Substring(0, 4), member.Get("/default.aspx"));
		}

		[Fact]
		public void InviteHistoryShowsWhoJoinedWithSearch()
		{
			string a = SiteFixture.Unique("ha"), joined = SiteFixture.Unique("hj"), waiting = SiteFixture.Unique("hw");
			int aid = site.Member(a + "@x.test", "pass1234");
			// Both rows point their InviteID at a; only the first has Member set, which the
			// history shows as 已加入 versus 未加入 for the second.
			site.Sql("INSERT INTO DB_USER (Email, Member, Nick, Code, InviteID) VALUES (@p0, @p1, @p1, 'c1', @p2)", joined + "@y.test", joined, aid);
			site.Sql("INSERT INTO DB_USER (Email, Code, InviteID) VALUES (@p0, 'c2', @p1)", waiting + "@y.test", aid);
			var s = SignedIn(a + "@x.test", "pass1234");

			var all = s.Get("/web/personal/invite/default.aspx");
			Assert.Contains("共发出 <label>2</label>", all);
			Assert.Matches("<td>" + joined + "@y.test</td>\\s*<td>已加入</td>", all);
			Assert.Matches("<td>" + waiting + "@y.test</td>\\s*<td>未加入</td>", all);

			// Searches by the joined member's nickname while sorting by Email, and only that
			// invitee is counted.
			var byNick = s.Get("/web/personal/invite/default.aspx?searchkey=" + joined + "&sorder=Email");
			Assert.Contains("共发出 <label>1</label>", byNick);
			Assert.DoesNotContain(waiting, byNick);
			// The waiting row has no nickname, so a match on its full email shows the search also
			// covers Email.
			Assert.Contains("共发出 <label>1</label>", s.Get("/web/personal/invite/default.aspx?searchkey=" + waiting + "@y.test"));
		}

		[Fact]
		public void SendInvitationNeedsAGradeThatCanInvite()
		{
			// A grade with canInvite 0 is created, so its member is sent from the invite form back
			// to the personal home page.
			site.Sql("INSERT INTO DB_GRADE (Name, canInvite) VALUES ('不可邀请', 0)");
			int grade = Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_GRADE"));
			string a = SiteFixture.Unique("na");
			site.Member(a + "@x.test", "pass1234", grade);
			var s = SignedIn(a + "@x.test", "pass1234");

			var page = s.Get("/web/personal/invite/send.aspx");
			Assert.EndsWith("/web/personal/default.aspx", s.LastUrl);
			Assert.DoesNotContain("name=\"content\"", page);
		}
	}
}
