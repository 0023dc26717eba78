using System.Globalization;
using System.Threading;
using PenTouchCommon;
using Xunit;

namespace ValdeFen.Tests
{
    // The settings store's code that loads under Mono: CNativeWIN32's number parsing that every
    // setting is read through. RegiHelperSrc and RegHelperCom hold WPF-typed fields and cannot load here.
    public class SettingsTests
    {
        [Fact]
        public void StoredNumbersWithADotReadTheSameInACommaCulture()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // de-DE alone reads "1.5" as 15 ("." groups thousands there).
                Assert.Equal(1.5, CNativeWIN32.ToDouble("1.5", 0));
                Assert.Equal(0.5, CNativeWIN32.ToDouble("0,5", 0));
                Assert.Equal(-0.25, CNativeWIN32.ToDouble("-0.25", 0));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void TextThatIsNoNumberGivesTheDefault()
        {
            Assert.Equal(7.0, CNativeWIN32.ToDouble("abc", 7.0));
            Assert.Equal(7.0, CNativeWIN32.ToDouble(null, 7.0));
            Assert.Equal(7.0, CNativeWIN32.ToDouble("NaN", 7.0));
        }
    }
}
