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
	}
}
