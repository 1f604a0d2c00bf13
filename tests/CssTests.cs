/*
 * Tests the two public methods of csscreate on small inline stylesheets. brightstring wraps CSS in
 * HTML spans for display. AllIntegrationStyle rewrites a stylesheet, and its tests check only
 * substrings of the returned text.
 */
using Xunit;

namespace Tests
{
    public class CssTests
    {
        [Fact]
        public void BrightstringMarksSelectorsAndProperties()
        {
            string html = new csscreate.csscreate().brightstring(".a{color:red;}\n#b{margin:0;}");
            Assert.Contains("<span class='title'>.a</span>", html);
            Assert.Contains("<span class='content1'>color:</span>", html);
            Assert.Contains("<span class='content1'>margin:</span>", html);
            Assert.Contains("<span class='content2'>}<br></span>", html);
        }

        [Fact]
        public void AllIntegrationStyleMergesAndShortens()
        {
            // Rules .a and .b have identical declarations and .c is empty, so the test expects .c
            // dropped, the two selectors joined, and bold written as 700.
            string css = new csscreate.csscreate().AllIntegrationStyle(".a{color:#ff0000;font-weight:bold;}.b{color:#ff0000;font-weight:bold;}.c{}");
            Assert.DoesNotContain(".c", css);
            Assert.Contains(".a,.b", css.Replace(" ", ""));
            Assert.Contains("font-weight:700", css);
            Assert.Contains("#f00000", new csscreate.csscreate().AllIntegrationStyle(".a{color:#f00000;}"));
            Assert.Contains("margin:0", new csscreate.csscreate().AllIntegrationStyle(".a{color:red;/* x\ny */margin:0;}"));
        }
    }
}
