/*
 * Static helpers for the web pages. The converters turn null, DBNull or blank input into a default
 * instead of throwing. Other helpers trim text and HTML, build URLs from the current request's
 * server variables, read and write files under the application root, and keep per-user state in
 * the ASP.NET cache, the session and an encrypted login cookie. The Server, Url, WebPath and
 * CacheOrSession members read HttpContext.Current, so they work only during a request. setTicket
 * stores the user name in the session and optionally in the cookie, getTicket reads it back, and
 * getSession rebuilds the session's user table from User.Detail when only the cookie is left.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Mail;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Text.RegularExpressions;

using Obnomex.Components.Data;

#pragma warning disable 1591 // XML Document

namespace Obnomex
{
	public class Base
	{
		/// <summary>
		/// Fixed text compiled into the assembly; Config.appVer reads a separately stored version
		/// from the settings file, so the two can differ.
		/// </summary>
		public const String appVer = "Ver 1.2.0";

		#region Alias

		///
		/// 是否为 Null 值
		///
		public static bool isNull(object _value)
		{
			// Null, DBNull and whitespace-only text all count as empty here; the to* converters
			// rely on this, so "  " yields their default.
			return (_value == null || _value == System.DBNull.Value || _value.ToString() == String.Empty || _value.ToString().Trim() == "");
		}

		///
		/// 是否为布尔值
		///
		public static bool isBool(object _value)
		{
			// Case is ignored by lower-casing first; blank input becomes "" and so returns false.
			String _word = (isNull(_value)) ? "" : _value.ToString().ToLower();
			// toBool parses with bool.Parse, which takes only true or false, so "yes", "1" and the
			// like pass here but convert to the default there.
			return (_word == "true" || _word == "false" || _word == "yes" || _word == "no" || _word == "1" || _word == "0");
		}

		///
		/// 是否为数值
		///
		public static bool isNumeric(object _value)
		{
			String _word = (isNull(_value)) ? "" : _value.ToString();
			// Optional leading minus, then digits with an optional point and fraction ("12",
			// "12.", "12.5") or a point followed by digits (".5"); plus signs, exponents, spaces
			// and separators fail, as do "-" and "." alone.
			return Regex.IsMatch(_word, "^(-?([0-9]+[.]?[0-9]*|[.][0-9]+))$");
		}

		///
		/// 是否为英文字母
		///
		public static bool isEnglish(object _value)
		{
			String _word = (isNull(_value)) ? "" : _value.ToString();
			// True when no character falls in the given CJK ideograph range, so digits,
			// punctuation and other scripts also pass, and blank input gives true.
			return (!Regex.IsMatch(_word, "[\u4e00-\u9fa5]"));
		}

		/// 
		/// 将指定对象转换为 Integer 类型
		/// 
		/// - 如果无法转换，则返回 默认值 0 -
		/// 
		/// 
		/// 指定的对象
		/// 转换后的 Integer 值
		public static int toInt(object _value)
		{
			// int.Parse failures of any kind, including overflow such as "3000000000" or decimal
			// text such as "1.5", are swallowed and yield 0.
			try
			{
				if (isNull(_value)) return 0;
				return int.Parse(_value.ToString());
			}
			catch
			{
				return 0;
			}
		}

		/// 
		/// 将指定对象转换为 Integer 类型
		/// 
		/// - 如果无法转换，则返回 _default -
		/// 
		/// 
		/// 指定的对象
		/// 无法转换时的默认值
		/// 转换后的 Integer 值
		public static int toInt(object _value, int _default)
		{
			// As above, but the caller chooses the value returned for blank or unparseable input.
			try
			{
				if (isNull(_value)) return _default;
				return int.Parse(_value.ToString());
			}
			catch
			{
				return _default;
			}
		}

		/// 
		/// 将指定对象转换为 Long 类型
		/// 
		/// - 如果无法转换，则返回 默认值 0 -
		/// 
		/// 
		/// 指定的对象
		/// 转换后的 Long 值
		public static long toLong(object _value)
		{
			try
			{
				if (isNull(_value)) return 0;
				return long.Parse(_value.ToString());
			}
			catch
			{
				return 0;
			}
		}

		/// 
		/// 将指定对象转换为 Long 类型
		/// 
		/// - 如果无法转换，则返回 _default -
		/// 
		/// 
		/// 指定的对象
		/// 无法转换时的默认值
		/// 转换后的 Long 值
		public static long toLong(object _value, long _default)
		{
			try
			{
				if (isNull(_value)) return _default;
				return long.Parse(_value.ToString());
			}
			catch
			{
				return _default;
			}
		}

		/// 
		/// 将指定对象转还为 Double 类型
		/// 
		/// - 如果无法转换，则返回 默认值 0 -
		/// 
		/// 
		/// 指定的对象
		/// 转换后的 Double 值
		public static Double toDouble(object _value)
		{
			try
			{
				if (isNull(_value)) return 0;
				// double.Parse follows the current culture, so whether "1,5" or "1.5" parses
				// depends on the server's locale settings.
				return double.Parse(_value.ToString());
			}
			catch
			{
				return 0;
			}
		}

		/// 
		/// 将指定对象转换为 Double 类型
		/// 
		/// - 如果无法转换，则返回 _default -
		/// 
		/// 
		/// 指定的对象
		/// 无法转换时的默认值
		/// 转换后的 Double 值
		public static Double toDouble(object _value, Double _default)
		{
			try
			{
				if (isNull(_value)) return _default;
				return double.Parse(_value.ToString());
			}
			catch
			{
				return _default;
			}
		}

		/// 
		/// 将指定对象转换为 Bool 类型
		/// 
		/// - 如果无法转换，则返回 false -
		/// 
		/// 
		/// 指定的对象
		/// 转换后的 Bool 值
		public static bool toBool(object _value)
		{
			try
			{
				if (isNull(_value)) return false;
				// Accepts only "true" or "false" in any case, with surrounding whitespace allowed;
				// anything else falls to the catch.
				return bool.Parse(_value.ToString());
			}
			catch
			{
				return false;
			}
		}

		/// 
		/// 将指定对象转换为 Bool 类型
		/// 
		/// - 如果无法转换，则返回 _default -
		/// 
		/// 
		/// 指定的对象
		/// 无法转换时的默认值
		/// 转换后的 Bool 值
		public static bool toBool(object _value, bool _default)
		{
			try
			{
				if (isNull(_value)) return _default;
				return bool.Parse(_value.ToString());
			}
			catch
			{
				return _default;
			}
		}

		/// 
		/// 将指定对象转换为 String 类型
		/// 
		/// - 如果无法转换，则返回 String.Empty -
		/// 
		/// 
		/// 指定的对象
		/// 转换后的 String 值
		public static string toString(object _value)
		{
			try
			{
				// Whitespace-only text counts as null, so "  " comes back as "" rather than
				// itself.
				if (isNull(_value)) return "";
				return _value.ToString();
			}
			catch
			{
				return "";
			}
		}

		/// 
		/// 将指定对象转换为 String 类型
		/// 
		/// - 如果无法转换，则返回 _default -
		/// 
		/// 
		/// 指定的对象
		/// 无法转换时的默认值
		/// 转换后的 String 值
		public static string toString(object _value, string _default)
		{
			try
			{
				if (isNull(_value)) return _default;
				return _value.ToString();
			}
			catch
			{
				return _default;
			}
		}

		/// 
		/// 将指定对象转换为 DateTime 类型
		/// 
		/// - 如果无法转换，则返回 当前时间 -
		/// 
		/// 
		/// 指定的对象
		/// 转换后的 DateTime 值
		public static DateTime toDateTime(object _value)
		{
			try
			{
				// Blank or unparseable input yields the current server time, so callers can't tell
				// a failed parse from now.
				if (isNull(_value)) return System.DateTime.Now;
				return System.DateTime.Parse(_value.ToString());
			}
			catch
			{
				return System.DateTime.Now;
			}
		}

		/// 
		/// 将指定对象转换为 DateTime 类型
		/// 
		/// - 如果无法转换，则返回 _default -
		/// 
		/// 
		/// 指定的对象
		/// 无法转换时的默认值
		/// 转换后的 DateTime 值
		public static DateTime toDateTime(object _value, DateTime _default)
		{
			try
			{
				if (isNull(_value)) return _default;
				return System.DateTime.Parse(_value.ToString());
			}
			catch
			{
				return _default;
			}
		}

		public static int getLength(String _value)
		{
			// Counts bytes in the system default code page, so on a double-byte code page a CJK
			// character counts 2 and a Latin letter 1.
			return Encoding.Default.GetBytes(_value).Length;
		}

		public static String getSubString(String _value, int length)
		{
			if (getLength(_value) > length)
			{
				var _bytes = Encoding.Default.GetBytes(_value);
				// Keeps length - 2 bytes so the two dots appended below bring the total back to
				// length; e.g. length 10 on a 14-byte value decodes 8 bytes and returns them plus
				// "..".
				var _word = Encoding.Default.GetString(_bytes, 0, length - 2);
				// A cut through the middle of a double-byte character decodes to "?", so one
				// trailing "?" is dropped; a real trailing question mark is dropped as well.
				if (_word.Substring(_word.Length - 1, 1) == "?") _word = _word.Substring(0, _word.Length - 1);
				return _word + "..";
			}
			return _value;
		}

		public static String formatSize(long length)
		{
			// Units switch at 1000 × 1024^n but divide by 1024^n, so numbers stay under four
			// digits: 999 gives "999 B", 1000 gives "0.98 KB", 1024000 gives "0.98 MB".
			if (length < 1000) return length + " B";
			if (length < 1024000) return Math.Round(Convert.ToDouble(length) / 1024, 2) + " KB";
			if (length < 1048576000) return Math.Round(Convert.ToDouble(length) / 1024 / 1024, 2) + " MB";
			return Math.Round(Convert.ToDouble(length) / 1024 / 1024 / 1024, 2) + " GB";
		}

		/// 
		/// 剔除 Html 标记后返回 Text 文本
		/// 
		public static String formatText(String html)
		{
			var _word = toString(html, "");
			// Removes every run from < to the next > that has no other angle bracket inside;
			// entities stay encoded and a lone < without > is kept.
			return Regex.Replace(_word, "<[^<>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
		}

		/// 
		/// 剔除 Html 中的恶意代码
		/// 
		public static String formatHtml(String html)
		{
			var _word = toString(html);
			// Single quotes become double quotes before the patterns run, so apostrophes in plain
			// text change too.
			_word = _word.Replace("'", "\"");
			// [\s\S]+ is greedy, so with two script blocks everything from the first <script to
			// the last </script> is removed, text between them included; the next three patterns
			// behave the same way.
			_word = Regex.Replace(_word, "<script[\\s\\S]+</script *>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			_word = Regex.Replace(_word, "<iframe[\\s\\S]+</iframe *>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			_word = Regex.Replace(_word, "<frameset[\\s\\S]+</frameset *>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			_word = Regex.Replace(_word, "<object[\\s\\S]+</object *>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			// These four patterns remove only the opening tags of form controls; closing tags and
			// any text between them remain.
			_word = Regex.Replace(_word, "<input.[^<>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			_word = Regex.Replace(_word, "<select.[^<>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			_word = Regex.Replace(_word, "<textarea.[^<>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			_word = Regex.Replace(_word, "<button.[^<>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			// Removes server-side <% ... %> blocks, greedily from the first opener to the last
			// closer.
			_word = Regex.Replace(_word, "<%[\\s\\S]+% *>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			// Removes comments and declarations such as <!DOCTYPE ...> that contain no angle
			// bracket.
			_word = Regex.Replace(_word, "<!.[^<>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			// From an href whose value reaches "script:" the rest of the tag is replaced by a
			// single ">", which drops every later attribute.
			_word = Regex.Replace(_word, " href *= *[\\s\\S]*script *:.[^<>]*>", ">");
			// A tag is cut from its first on...= attribute, such as onclick=, through the closing
			// >.
			_word = Regex.Replace(_word, " on\\w+ *= *.[^<>]*>", ">");
			return _word;
		}

		/// 
		/// 剔除 Sql 中的敏感字符
		/// 
		public static String formatSql(String _value)
		{
			// Plain removal of each listed fragment, ignoring case, wherever it appears; "select "
			// inside ordinary text vanishes too, as do every semicolon and single quote.
			return Regex.Replace(toString(_value, ""),
								"exec insert |select |delete |'|update |chr\\(|master\\(|mid\\(|truncate\\(|char\\(|declare\\(| or | and \t|;and | backup | nchar |drop table |delete from |net user | net \tlocalgroup |xp_cmdshell|;|<script>|</script>",
								"", RegexOptions.IgnoreCase);
		}

		/// 
		/// UrlEncode 转码
		/// 
		public static String urlEncode(String _value)
		{
			return HttpContext.Current.Server.UrlEncode(_value);
		}

		// 邮件地址转昵称

		public static String emailToNick(String email)
		{
			// Returns the text before the first @ only when @ is past position 0; text without @,
			// starting with @, or null comes back unchanged.
			if (toString(email, "").IndexOf("@") > 0)
				return email.Substring(0, email.IndexOf("@"));
			return email;
		}

		#endregion

		#region Server
		public static HttpRequest Request { get { return HttpContext.Current.Request; } }
		public static HttpResponse Response { get { return HttpContext.Current.Response; } }
		/// 
		/// 站点地址
		/// 
		public static String sysPage
		{
			get
			{
				String _sysPage;
				if (HttpContext.Current.Request.ServerVariables["HTTPS"].ToString().ToLower() == "off")
					_sysPage = "http://";
				else
					_sysPage = "https://";
				_sysPage += HttpContext.Current.Request.ServerVariables["SERVER_NAME"];
				if (Convert.ToInt32(HttpContext.Current.Request.ServerVariables["SERVER_PORT"]) != 80)
					_sysPage = _sysPage + ":" + HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
				// The URL variable is the path alone; sysUrl below adds the query string, and
				// sysHttp stops before the path.
				_sysPage += HttpContext.Current.Request.ServerVariables["URL"];
				return _sysPage;
			}
		}
		/// 
		/// 站点地址
		/// 
		public static String sysUrl
		{
			get
			{
				String _sysPage;
				if (HttpContext.Current.Request.ServerVariables["HTTPS"].ToString().ToLower() == "off")
					_sysPage = "http://";
				else
					_sysPage = "https://";
				_sysPage += HttpContext.Current.Request.ServerVariables["SERVER_NAME"];
				if (Convert.ToInt32(HttpContext.Current.Request.ServerVariables["SERVER_PORT"]) != 80)
					_sysPage = _sysPage + ":" + HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
				_sysPage += HttpContext.Current.Request.ServerVariables["URL"];
				// The raw query string is appended as received, after a "?".
				if (HttpContext.Current.Request.QueryString.ToString().Trim() != "")
					_sysPage = _sysPage + "?" + HttpContext.Current.Request.QueryString.ToString().Trim();
				return _sysPage;
			}
		}

		///
		/// 客户端 IP
		///
		public static String sysIp
		{
			get
			{
				// The X-Forwarded-For header is used as sent and can hold a comma-separated list;
				// REMOTE_ADDR is read only when it is absent or blank.
				var sysIp = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
				if (isNull(sysIp))
					sysIp = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
				return sysIp;
			}
		}

		///
		/// 应用程序路径
		///
		public static String sysLocal
		{
			get
			{
				// "" for an application at the site root and the virtual directory such as "/app"
				// otherwise, so callers can prefix paths that begin with "/" without producing
				// "//".
				return (HttpContext.Current.Request.ApplicationPath == "/") ? "" : HttpContext.Current.Request.ApplicationPath;
			}
		}

		///
		/// 域名地址
		///
		public static String sysHttp
		{
			get
			{
				String _sysHttp;
				if (HttpContext.Current.Request.ServerVariables["HTTPS"].ToString().ToLower() == "off")
					_sysHttp = "http://";
				else
					_sysHttp = "https://";
				_sysHttp += HttpContext.Current.Request.ServerVariables["SERVER_NAME"];
				if (Convert.ToInt32(HttpContext.Current.Request.ServerVariables["SERVER_PORT"]) != 80)
					_sysHttp = _sysHttp + ":" + HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
				return _sysHttp;
			}
		}
		#endregion

		#region Url
		///
		/// 过滤转向地址
		///
		public static String filterurl(params String[] prams)
		{
			// Rebuilds the current page URL while dropping query parameters named in prams. Names
			// are lower-cased before the lookup, so prams must be lower case. E.g.
			// page?id=3&Page=2 with prams "page" yields page?id=3. Values are appended as
			// QueryString decodes them, without re-encoding.
			String _filterurl;
			if (HttpContext.Current.Request.ServerVariables["HTTPS"].ToString().ToLower() == "off")
				_filterurl = "http://";
			else
				_filterurl = "https://";
			_filterurl += HttpContext.Current.Request.ServerVariables["SERVER_NAME"];
			if (Convert.ToInt32(HttpContext.Current.Request.ServerVariables["SERVER_PORT"]) != 80)
				_filterurl = _filterurl + ":" + HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
			_filterurl += HttpContext.Current.Request.ServerVariables["URL"];
			String _queryString = "";
			for (int i = 0; i < HttpContext.Current.Request.QueryString.Count; i++)
				if (Array.IndexOf(prams, HttpContext.Current.Request.QueryString.Keys[i].ToLower()) < 0)
					if (isNull(_queryString))
						_queryString = _queryString + "?" + HttpContext.Current.Request.QueryString.Keys[i] + "=" + HttpContext.Current.Request.QueryString[i];
					else
						_queryString = _queryString + "&" + HttpContext.Current.Request.QueryString.Keys[i] + "=" + HttpContext.Current.Request.QueryString[i];
			return (_filterurl + _queryString);
		}
		///
		/// 转向 returnurl 参数给的地址（其中的 | 换回 &），不是本站的地址时转向 fallback
		///
		public static String returnUrl(String fallback)
		{
			// "|" in the parameter stands for "&", so a nested query string can travel inside one
			// returnurl value; Params also searches form, cookie and server variables.
			String _url = toString(HttpContext.Current.Request.Params["returnurl"], "").Replace("|", "&").Trim();
			Uri _uri;
			// Falls back for blank values, values starting with a backslash or with "//" or "/\"
			// (which browsers read as another host), values with control characters, and text Uri
			// cannot parse.
			if (isNull(_url) || Regex.IsMatch(_url, @"^(\\|/[/\\])|\p{Cc}") || !Uri.TryCreate(_url, UriKind.RelativeOrAbsolute, out _uri))
				return fallback;
			// Relative paths such as /topic.aspx?id=3 are returned as given.
			if (_url.StartsWith("/") || !_uri.IsAbsoluteUri)
				return _url;
			// Absolute URLs must be http or https and name the current request's host, compared
			// ignoring case; the port is not compared.
			return ((_uri.Scheme == Uri.UriSchemeHttp || _uri.Scheme == Uri.UriSchemeHttps) && String.Equals(_uri.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase)) ? _url : fallback;
		}
		#endregion

		#region File
		///
		/// 检查文件名称
		///
		public static String fileName(String filepath)
		{
			String _filename = filepath;
			// Strips both backslash and slash directories, so "C:\dir\a.txt" and "dir/a.txt" both
			// give "a.txt".
			if (_filename.LastIndexOf(@"\") >= 0)
				_filename = _filename.Substring(_filename.LastIndexOf(@"\") + 1);
			if (_filename.LastIndexOf("/") >= 0)
				_filename = _filename.Substring(_filename.LastIndexOf("/") + 1);
			return _filename;
		}
		///
		/// 检查文件扩展名
		///
		public static String fileExtension(String filepath)
		{
			String _extension = toString(filepath, "");
			// Returns the text after the last dot, without the dot; with no dot the whole input
			// comes back, and "a.b/c" gives "b/c".
			if (_extension.LastIndexOf(".") >= 0)
				_extension = _extension.Substring(_extension.LastIndexOf(".") + 1);
			return _extension;
		}
		///
		/// 检查文件路径
		///
		public static String filePath(String filepath)
		{
			String _filepath = filepath;
			// Cuts at the last backslash, then at the last slash of what is left, so "a/b\c.txt"
			// becomes "a/b" and then "a".
			if (_filepath.LastIndexOf(@"\") >= 0)
				_filepath = _filepath.Substring(0, _filepath.LastIndexOf(@"\"));
			if (_filepath.LastIndexOf("/") >= 0)
				_filepath = _filepath.Substring(0, _filepath.LastIndexOf("/"));
			return _filepath;
		}
		///
		/// 生成唯一文件名
		///
		public static String markFilename(String extension)
		{
			// The GUID's default hyphenated form makes the name; pass the extension without a
			// leading dot, or the name gets two.
			Guid _filename = Guid.NewGuid();
			return _filename + "." + extension;
		}

		#endregion

		#region WebPath
		///
		/// 应用程序真实路径
		///
		public static String realPath(String filepath)
		{
			// Path.Combine returns filepath unchanged when it is rooted, e.g. starts with a
			// backslash, so pass paths relative to the application folder.
			return Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, filepath);
		}
		///
		/// 应用程序虚拟路径
		///
		public static String virtualPath(String pagepath)
		{
			return sysLocal + pagepath;
		}
		///
		/// 虚拟路径转为物理路径
		///
		public static String mapPath(String virtualpath)
		{
			return HttpContext.Current.Server.MapPath(virtualpath);
		}
		///
		/// 读取文件内容
		///
		public static String fileRead(String virual)
		{
			// The name goes through sysLocal first, so it should start with "/".
			String path = mapPath(virtualPath(virual));
			// Returns null for a missing file and "" when reading fails, so callers can tell the
			// two apart; text is decoded in the default code page.
			if (System.IO.File.Exists(path) == true)
			{
				StreamReader _file = new StreamReader(path, Encoding.Default);
				try
				{
					return _file.ReadToEnd();
				}
				catch
				{
					return "";
				}
				finally
				{
					_file.Close();
				}
			}
			else
				return null;
		}
		///
		/// 写入文件内容
		///
		public static void fileWrite(String virual, String content)
		{
			String path = mapPath(virtualPath(virual));
			// Only existing files are overwritten; a missing file is not created. The append flag
			// is false, so old content is replaced, in the same code page fileRead uses.
			if (System.IO.File.Exists(path) == true)
			{
				StreamWriter _file = new StreamWriter(path, false, Encoding.Default);
				_file.Write(content);
				_file.Close();
			}
		}
		#endregion

		#region CacheOrSession
		/// 
		/// 检索
		/// 
		public static object getCache(String name)
		{
			// Every key gets the Obnomex_ prefix; blank or DBNull entries read as null.
			if (HttpContext.Current.Cache["Obnomex_" + name] == null)
				return null;
			else if (isNull(HttpContext.Current.Cache["Obnomex_" + name]))
				return null;
			else
				return HttpContext.Current.Cache["Obnomex_" + name];
		}

		/// 
		/// 缓存
		/// 
		public static void setCache(String name, object _value, int hours)
		{
			// Cache.Add does not replace an existing key, hence the two branches. A blank value
			// removes the entry. A new entry expires absolutely after the given hours; replacing
			// through the indexer stores the value without that expiry.
			if (HttpContext.Current.Cache.Get("Obnomex_" + name) == null)
				if (isNull(_value))
					HttpContext.Current.Cache.Remove("Obnomex_" + name);
				else
					HttpContext.Current.Cache.Add("Obnomex_" + name, _value, null, System.DateTime.Now.AddHours(hours), System.TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
			else
				if (isNull(_value))
					HttpContext.Current.Cache.Remove("Obnomex_" + name);
				else
					HttpContext.Current.Cache["Obnomex_" + name] = _value;
		}

		/// 
		/// 设置登录票券（cookie = false 则删除 cookie，仅用 session）
		/// 
		public static void setTicket(String username, bool cookie)
		{
			// With cookie true the encrypted ticket is written for 14 days, as a new cookie when
			// the request had none, else by updating the response cookie of that name.
			if (cookie)
				if (HttpContext.Current.Request.Cookies["Obnomex_Ticket"] == null)
				{
					HttpCookie _userCookie = new HttpCookie("Obnomex_Ticket", encodeTicket(username));
					_userCookie.Expires = System.DateTime.Now.AddDays(14);
					HttpContext.Current.Response.Cookies.Add(_userCookie);
				}
				else
				{
					HttpContext.Current.Response.Cookies["Obnomex_Ticket"].Value = encodeTicket(username);
					HttpContext.Current.Response.Cookies["Obnomex_Ticket"].Expires = System.DateTime.Now.AddDays(14);
				}
			else
			{
				// With cookie false the cookie is dated a day back and emptied so the browser
				// discards it.
				HttpContext.Current.Response.Cookies["Obnomex_Ticket"].Expires = System.DateTime.Now.AddDays(-1);
				HttpContext.Current.Response.Cookies["Obnomex_Ticket"].Value = null;
			}
			// The session receives the plain user name whatever the cookie choice, and getTicket
			// prefers it.
			if (HttpContext.Current.Session["Obnomex_Ticket"] == null)
				HttpContext.Current.Session.Add("Obnomex_Ticket", username);
			else
				HttpContext.Current.Session["Obnomex_Ticket"] = username;
		}

		/// 
		/// 获取登录票券（为空则 session）
		/// 
		public static String getTicket(bool cookie)
		{
			// The session wins; the cookie is read only when the session has no name and cookie is
			// true, and an undecryptable or expired cookie gives null.
			if (HttpContext.Current.Session["Obnomex_Ticket"] == null)
				if (cookie)
					if (HttpContext.Current.Request.Cookies["Obnomex_Ticket"] == null)
						return null;
					else
						return decodeTicket(HttpContext.Current.Request.Cookies["Obnomex_Ticket"].Value);
				else
					return null;
			else
				return HttpContext.Current.Session["Obnomex_Ticket"].ToString();
		}

		private static String encodeTicket(String username)
		{
			if (username == null) return null;
			// A persistent forms ticket lasting 14 days (20160 minutes), matching the cookie
			// expiry, encrypted with the application's machine key settings.
			var _ticket = new FormsAuthenticationTicket(username, true, (int)TimeSpan.FromDays(14).TotalMinutes);
			return FormsAuthentication.Encrypt(_ticket);
		}

		private static String decodeTicket(String value)
		{
			if (isNull(value)) return null;
			try
			{
				// Decrypt throws on malformed or altered text; that case and an expired ticket
				// both map to null.
				var _ticket = FormsAuthentication.Decrypt(value);
				if (_ticket == null || _ticket.Expired) return null;
				return _ticket.Name;
			}
			catch
			{
				return null;
			}
		}

		/// 
		/// 退出登录
		/// 
		public static void signOut()
		{
			// Session.Clear drops the user name, the user table and the action values but keeps
			// the session itself.
			HttpContext.Current.Response.Cookies["Obnomex_Ticket"].Expires = System.DateTime.Now.AddDays(-1);
			HttpContext.Current.Response.Cookies["Obnomex_Ticket"].Value = null;
			HttpContext.Current.Session.Clear();
		}

		/// 
		/// 获取主题管理查询条件
		/// 
		public static String getTopicSql(int state)
		{
			// The fragment starts with And, for appending after an existing WHERE condition. A
			// topic qualifies when its sort has ReadPopem=0, when the sort is granted to the
			// user's GradeID, or when the user wrote it. Both ids pass through toInt, so they are
			// numbers, and 0 without a login.
			String _sql = "And ( Exists(Select * From DB_SORT Where ReadPopem=0 And ID=DB_TOPIC.SortID) ";
			_sql += "Or Exists(Select * From DB_SORT_GRADE Where SortID=DB_TOPIC.SortID And GradeID=" + toInt(Base.getSession("GradeID")) + ") ";
			_sql += "Or (UserID=" + toInt(Base.getSession("ID")) + ") ) ";
			// A state of -1 or lower leaves the state filter out.
			if (state > -1)
				_sql += "And State=" + state + " ";
			return _sql;
		}

		/// 
		/// 批量写入
		/// 
		public static void setSession(System.Collections.Hashtable detail)
		{
			// Replaces the whole per-user table at once; getSession reads entries from it by name.
			HttpContext.Current.Session["Obnomex_Table"] = detail;
		}
		/// 
		/// 设置 session 值
		/// 
		public static void setSession(String name, object _value)
		{
			// Adds or replaces one entry, creating the table when the session has none.
			if (HttpContext.Current.Session["Obnomex_Table"] == null)
			{
				System.Collections.Hashtable detail = new System.Collections.Hashtable();
				detail.Add(name, _value);
				HttpContext.Current.Session["Obnomex_Table"] = detail;
			}
			else
			{
				System.Collections.Hashtable detail = (System.Collections.Hashtable)HttpContext.Current.Session["Obnomex_Table"];
				if (detail.Contains(name))
					detail[name] = _value;
				else
					detail.Add(name, _value);
				HttpContext.Current.Session["Obnomex_Table"] = detail;
			}
		}

		/// 
		/// 获取 session 值
		/// 
		public static object getSession(String name)
		{
			// When the session has lost the table but a login ticket remains, the table is
			// reloaded from User.Detail for that name, so state returns after a session timeout
			// while the cookie lives; the cast below requires that result to be a Hashtable.
			if (HttpContext.Current.Session["Obnomex_Table"] == null && !isNull(getTicket(true)))
			{
				var _user = new User();
				var _detail = _user.Detail(getTicket(true));
				HttpContext.Current.Session["Obnomex_Table"] = _detail;
			}
			if (HttpContext.Current.Session["Obnomex_Table"] == null)
			{
				return null;
			}
			else
			{
				System.Collections.Hashtable detail = (System.Collections.Hashtable)HttpContext.Current.Session["Obnomex_Table"];
				if (detail[name] == null)
					return null;
				else
					return detail[name];
			}
		}
		/// 
		/// 获取 session 默认值
		/// 
		public static object getSession(String name, object _default)
		{
			// Same reload as above; a missing table or a missing key both yield _default.
			if (HttpContext.Current.Session["Obnomex_Table"] == null && !isNull(getTicket(true)))
			{
				var _user = new User();
				var _detail = _user.Detail(getTicket(true));
				HttpContext.Current.Session["Obnomex_Table"] = _detail;
			}
			if (HttpContext.Current.Session["Obnomex_Table"] == null)
			{
				return _default;
			}
			else
			{
				System.Collections.Hashtable detail = (System.Collections.Hashtable)HttpContext.Current.Session["Obnomex_Table"];
				if (detail[name] == null)
					return _default;
				else
					return detail[name];
			}
		}

		/// 
		/// 获取操作返回结果
		/// 
		public static int getActionResult()
		{
			// -1 means nothing is stored, e.g. after resetAction.
			return toInt(HttpContext.Current.Session["Result"], -1);
		}

		/// 
		/// 获取操作返回消息
		/// 
		public static String getActionMessage()
		{
			return toString(HttpContext.Current.Session["Message"]);
		}

		/// 
		/// 设置操作返回值
		/// 
		public static void setAction(int result, String message)
		{
			// Result and Message live directly in the session, outside Obnomex_Table, until
			// resetAction or signOut removes them.
			HttpContext.Current.Session["Result"] = result;
			HttpContext.Current.Session["Message"] = message;
		}

		/// 
		/// 重置操作返回值
		/// 
		public static void resetAction()
		{
			HttpContext.Current.Session.Remove("Result");
			HttpContext.Current.Session.Remove("Message");
		}

		#endregion
	}
}
