/*
 * Unit tests that call the static Base helpers directly, without the site: formatHtml must strip
 * script blocks and event attributes but keep text, and isNumeric must require a digit.
 */
using Xunit;

namespace Obnomex.Tests
{
	public class BaseTests
	{
		[Fact]
		public void FormatHtmlDropsScriptBlockAndKeepsText()
		{
			var html = Base.formatHtml("<p>前</p><script type=\"text/javascript\">alert(1)</script><p>后</p>");
			Assert.Equal("<p>前</p><p>后</p>", html);
		}

		[Fact]
		public void FormatHtmlDropsEventHandlerAttribute()
		{
			Assert.Equal("<p>文字</p>", Base.formatHtml("<p onclick=\"show()\">文字</p>"));
		}

		[Fact]
		public void IsNumericNeedsADigit()
		{
			foreach (var word in new object[] { null, "", "-", "..", "1.2.3" })
				Assert.False(Base.isNumeric(word));
			foreach (var word in new object[] { "12", "-3.5", ".5", 7 })
				Assert.True(Base.isNumeric(word));
		}
	}
}
