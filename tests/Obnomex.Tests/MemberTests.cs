/*
 * Tests registration, sign-in, remembered tickets, password recovery and the personal pages over
 * HTTP against the shared SiteFixture. Settings are changed by text replacement in Ini.config and
 * restored in finally blocks, because the file serves every test in the collection. Mail checks
 * read the messages the fixture captures through site.Mails. The default configuration is taken to
 * be invite-only, so open registration is tested only after onlyInvite is switched off.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Obnomex.Tests
{
	[Collection("site")]
	public class MemberTests
	{
		readonly SiteFixture site;
		public MemberTests(SiteFixture site) { this.site = site; }

		const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAECAIAAAA8r+mnAAAAEUlEQVR42mP4z8CAFTFQTwIAWl4f4Q122OMAAAAASUVORK5CYII=";

		/// <summary>改 Ini.config 的一个值（Config 每次读文件），返回还原的动作</summary>
		Action Ini(string from, string to)
		{
			var file = Path.Combine(site.WebRoot, "resource", "configs", "Ini.config");
			// Replaces every occurrence of from; if the text is absent, the file stays as it was.
			File.WriteAllText(file, File.ReadAllText(file).Replace(from, to));
			// The restore action rereads the current file and turns to back into from.
			return () => File.WriteAllText(file, File.ReadAllText(file).Replace(to, from));
		}

		string Mail(string email)
		{
			// The last captured mail whose To header names this address, or null if none was sent.
			return site.Mails().LastOrDefault(m => m.Contains("To: <" + email + ">"));
		}

		[Fact]
		public void InviteOnlyJoinRefusesWithoutCodeAndAcceptsInvitation()
		{
			var s = new Session(site);
			// Invite-only join redirects to join_save with Invite_Not_Exists, and a post without a
			// code creates no user.
			Assert.Contains("pValidate", s.Get("/web/member/join.aspx"));
			Assert.Contains("join_save.aspx?Result=Invite_Not_Exists", s.LastUrl);
			Assert.Contains("pValidate", s.Post("/web/member/join_save.aspx", "email", "nocode@x.local", "password", "p1", "confirm", "p1", "nick", "无码"));
			Assert.Null(site.Sql("SELECT ID FROM DB_USER WHERE Email='nocode@x.local'"));

			// Seeds a pending invitation: a user row holding only the email, the code and the
			// inviter.
			site.Sql("INSERT INTO DB_USER (Email, Code, InviteID) VALUES ('invited@x.local', 'c0de-1', 1)");
			Assert.Contains("pValidate", s.Post("/web/member/join_save.aspx", "email", "invited@x.local", "Code", "wrong", "password", "p1", "confirm", "p1", "nick", "受邀"));
			var form = s.Get("/web/member/join.aspx?email=invited@x.local&code=c0de-1");
			Assert.Contains("value=\"invited@x.local\"", form);
			Assert.Contains("value=\"c0de-1\"", form);
			// The nick with an ampersand comes back HTML-escaped, and Member is set to the part of
			// the email before @.
			var html = s.Post("/web/member/join_save.aspx", "email", "invited@x.local", "Code", "c0de-1", "password", "p1", "confirm", "p1", "nick", "受&邀", "sex", "1", "birthday", "1990-05-06");
			Assert.Contains("pSuccess", html);
			Assert.Contains("受&amp;邀", html);
			Assert.Equal("invited", site.Sql("SELECT Member FROM DB_USER WHERE Email='invited@x.local'"));
			Assert.Contains("受&amp;邀", new Session(site).SignIn("invited@x.local", "p1"));
			// Once the member has joined, the same invitation link no longer validates.
			s.Get("/web/member/join.aspx?email=invited@x.local&code=c0de-1");
			Assert.Contains("Result=Invite_Not_Validate", s.LastUrl);
		}

		[Fact]
		public void OpenJoinTakesNewEmailAndRefusesEmptyNickOrKnownEmail()
		{
			// Both edits rely on the exact attribute text in Ini.config; finally restores them in
			// reverse order.
			var restore = Ini("key=\"onlyInvite\" value=\"true\"", "key=\"onlyInvite\" value=\"false\"");
			var restoreMail = Ini("key=\"join\" value=\"false\"", "key=\"join\" value=\"true\"");
			try
			{
				var s = new Session(site);
				Assert.Contains("免费注册", s.Get("/web/member/join.aspx"));
				// Refusals are checked in turn: an empty nick, then mismatched passwords, then an
				// email already in use.
				Assert.Contains("会员昵称不能为空", s.Post("/web/member/join_save.aspx", "email", "open@x.local", "password", "p1", "confirm", "p1", "nick", ""));
				Assert.Null(site.Sql("SELECT ID FROM DB_USER WHERE Email='open@x.local'"));
				Assert.Contains("两次密码输入不相同", s.Post("/web/member/join_save.aspx", "email", "open@x.local", "password", "p1", "confirm", "p2", "nick", "开放"));
				Assert.Contains("会员账号已经被人使用", s.Post("/web/member/join_save.aspx", "email", "admin@obnomex.local", "password", "p1", "confirm", "p1", "nick", "开放"));

				var joined = s.Post("/web/member/join_save.aspx", "email", "open@x.local", "password", "p1", "confirm", "p1", "nick", "开&放", "sex", "0", "birthday", "1990-05-06");
				Assert.Contains("pSuccess", joined);
				Assert.Contains("开&amp;放", joined);
				// With join mail turned on, a message to the new address is captured.
				Assert.NotNull(Mail("open@x.local"));
				Assert.Contains("开&amp;放", new Session(site).SignIn("open@x.local", "p1"));
			}
			finally { restoreMail(); restore(); }
		}

		[Fact]
		public void SignInWrongPasswordAndSignOut()
		{
			site.Member("signer@x.local", "right1");
			var s = new Session(site);
			Assert.Contains("name=\"returnurl\"", s.Get("/web/member/signin.aspx"));
			var html = s.SignIn("signer@x.local", "wrong");
			// A wrong password returns to the sign-in page with a mismatch message, and an unknown
			// email gets its own message.
			Assert.Contains("/web/member/signin.aspx", s.LastUrl);
			Assert.Contains("登录失败，您输入的密码与帐号不匹配。", html);
			Assert.Contains("您输入的会员帐号不存在", s.SignIn("ghost@x.local", "right1"));

			Assert.Contains("欢迎您，signer", s.SignIn("signer@x.local", "right1"));
			// SignOut redirects to /default.aspx, and the welcome text is gone there and on a
			// later request.
			html = s.Get("/web/service/user_action.aspx?Command=SignOut");
			Assert.Equal(site.BaseUrl + "/default.aspx", s.LastUrl);
			Assert.DoesNotContain("欢迎您", html);
			Assert.DoesNotContain("欢迎您", s.Get("/default.aspx"));
		}

		[Fact]
		public void RememberKeepsMemberSignedInInNewSession()
		{
			site.Member("keep@x.local", "keep1");
			var s = new Session(site);
			s.Post("/web/service/user_action.aspx", "Command", "SignIn", "Email", "keep@x.local", "Password", "keep1", "remember", "1");
			var ticket = s.Cookies.GetCookies(new Uri(site.BaseUrl))["Obnomex_Ticket"];
			Assert.NotNull(ticket);
			var fresh = new Session(site);
			// Copying only the ticket value into a fresh cookie jar is enough to open the personal
			// page signed in, with no redirect.
			fresh.Cookies.Add(new Uri(site.BaseUrl), new Cookie("Obnomex_Ticket", ticket.Value));
			Assert.Contains("欢迎您，keep", fresh.Get("/web/personal/default.aspx"));
			Assert.EndsWith("/web/personal/default.aspx", fresh.LastUrl);

			var plain = new Session(site);
			plain.SignIn("keep@x.local", "keep1");
			Assert.Null(plain.Cookies.GetCookies(new Uri(site.BaseUrl))["Obnomex_Ticket"]);

			// 已有票券时再次记住登录仍保存 14 天；不记住登录则删除票券
			s.Post("/web/service/user_action.aspx", "Command", "SignIn", "Email", "keep@x.local", "Password", "keep1", "remember", "1");
			Assert.True(s.Cookies.GetCookies(new Uri(site.BaseUrl))["Obnomex_Ticket"].Expires > DateTime.Now.AddDays(13));
			s.SignIn("keep@x.local", "keep1");
			Assert.Null(s.Cookies.GetCookies(new Uri(site.BaseUrl))["Obnomex_Ticket"]);
		}

		[Fact]
		public void ForgottenPasswordMailCarriesPasswordThatSignsIn()
		{
			site.Member("forget@x.local", "lost-pw9");
			var s = new Session(site);
			Assert.Contains("forget_send.aspx", s.Get("/web/member/forget.aspx"));
			var sent = s.Post("/web/member/forget_send.aspx", "email", "forget@x.local", "nick", "忘&记");
			Assert.Contains("pSuccess", sent);
			Assert.Contains("忘&amp;记", sent);
			var mail = Mail("forget@x.local");
			Assert.NotNull(mail);
			// The mail carries the current password in bold, extracted with a lazy match; it must
			// equal the stored one and sign in.
			var password = Regex.Match(mail, "<b>(.*?)</b>").Groups[1].Value;
			Assert.Equal("lost-pw9", password);
			Assert.Contains("欢迎您，forget", new Session(site).SignIn("forget@x.local", password));

			// An unknown email gets a warning instead of success.
			var html = s.Post("/web/member/forget_send.aspx", "email", "nobody@x.local");
			Assert.Contains("pWarning", html);
			Assert.Contains("您输入的会员帐号不存在或已被删除", html);
		}

		[Fact]
		public void InvitePageShowsHowToGetInvitation()
		{
			Assert.Contains("如何获得邀请函", new Session(site).Get("/web/member/invite.aspx"));
		}

		[Fact]
		public void PersonalHomeShowsProfileMessagesAndMenu()
		{
			var visitor = new Session(site);
			visitor.Get("/web/personal/default.aspx");
			// Anonymous visits are sent to sign-in with a returnurl.
			Assert.Contains("/web/member/signin.aspx?returnurl=", visitor.LastUrl);

			int id = site.Member("home@x.local", "home1");
			// The mood and the unread message seeded here must both appear on the personal home,
			// whose menu marks the current page as selected.
			site.Sql("UPDATE DB_USER SET Mood='心情很好' WHERE ID=@p0", id);
			site.Sql("INSERT INTO DB_USER_MESSAGE (Title, SendID, RecvID, Content) VALUES ('未读的消息', 1, @p0, '内容')", id);
			var s = new Session(site);
			s.SignIn("home@x.local", "home1");
			var html = s.Get("/web/personal/default.aspx");
			Assert.Contains("心情很好", html);
			Assert.Contains("未读的消息", html);
			Assert.Contains("href=\"/web/personal/default.aspx\" class=\"selected\"", html);
			Assert.Contains("href=\"/web/personal/info/base.aspx\" class=\"selected\"", s.Get("/web/personal/info/base.aspx"));
		}

		[Fact]
		public void ProfileSavedWithAvatarAndRemoved()
		{
			int id = site.Member("face@x.local", "face1");
			var s = new Session(site);
			s.SignIn("face@x.local", "face1");
			Assert.Contains("value=\"face\"", s.Get("/web/personal/info/base.aspx"));

			var form = new MultipartFormDataContent();
			string[] fields = { "Command", "Base_Update", "nick", "新面孔", "sex", "1", "birthday", "1988-08-08", "mood", "晴", "remark", "简介" };
			for (int i = 0; i < fields.Length; i += 2) form.Add(new StringContent(fields[i + 1]), fields[i]);
			// The PNG goes in the header field, and the stored avatar is expected to be a 96 by 96
			// JPEG.
			form.Add(new ByteArrayContent(Convert.FromBase64String(Png)), "header", "face.png");
			var html = s.Post("/web/service/personal_action.aspx", form);
			Assert.Contains("恭喜您！修改基本资料成功。", html);
			Assert.Equal("新面孔", site.Sql("SELECT Nick FROM DB_USER WHERE ID=@p0", id));
			Assert.Equal(1L, site.Sql("SELECT Sex FROM DB_USER WHERE ID=@p0", id));
			var header = (string)site.Sql("SELECT Header FROM DB_USER WHERE ID=@p0", id);
			Assert.Contains("src=\"" + header + "\"", html);
			var image = File.ReadAllBytes(site.WebRoot + header);
			// Finds the first FF C0 start-of-frame marker. The height is the big-endian pair at
			// sof+5 and sof+6 and the width at sof+7 and sof+8; the range end keeps sof+8 inside
			// the array.
			int sof = Enumerable.Range(0, image.Length - 9).First(i => image[i] == 0xFF && image[i + 1] == 0xC0);
			Assert.Equal(96, image[sof + 5] * 256 + image[sof + 6]);
			Assert.Equal(96, image[sof + 7] * 256 + image[sof + 8]);

			// Removing sets Header to NULL, which is read back as DBNull, and deletes the file; a
			// second removal reports there is no avatar.
			Assert.Contains("恭喜您！重置头像图片成功。", s.Get("/web/service/personal_action.aspx?Command=Header_Remove"));
			Assert.IsType<DBNull>(site.Sql("SELECT Header FROM DB_USER WHERE ID=@p0", id));
			Assert.False(File.Exists(site.WebRoot + header));
			Assert.Contains("您当前并没有头像图片", s.Get("/web/service/personal_action.aspx?Command=Header_Remove"));
			Assert.Contains("会员昵称不能为空", s.Post("/web/service/personal_action.aspx", "Command", "Base_Update", "nick", ""));
		}

		[Fact]
		public void PasswordChangedAndUsed()
		{
			// formatSql 去掉 ; 与 '：旧密码要按保存时的方式比较
			site.Member("safe@x.local", "o;ld'pw");
			var s = new Session(site);
			s.SignIn("safe@x.local", "o;ld'pw");
			Assert.Contains("name=\"oldpass\"", s.Get("/web/personal/info/safe.aspx"));
			// A wrong old password and mismatched confirmation are both refused before a valid
			// change succeeds.
			Assert.Contains("您提供的旧密码不正确", s.Post("/web/service/personal_action.aspx", "Command", "Safe_Update", "oldpass", "bad", "password", "n1", "confirm", "n1"));
			Assert.Contains("您两次输入的密码不相同", s.Post("/web/service/personal_action.aspx", "Command", "Safe_Update", "oldpass", "o;ld'pw", "password", "n1", "confirm", "n2"));
			Assert.Contains("修改密码安全信息成功", s.Post("/web/service/personal_action.aspx", "Command", "Safe_Update", "oldpass", "o;ld'pw", "password", "n1", "confirm", "n1"));
			// After the change, the old password fails and the new one signs in.
			Assert.Contains("登录失败", new Session(site).SignIn("safe@x.local", "o;ld'pw"));
			Assert.Contains("欢迎您，safe", new Session(site).SignIn("safe@x.local", "n1"));
		}
	}
}
