/*
 * Checks SubUtils' parsing of points and numbers: both pair separators, the defaults on unreadable
 * input, and a dot read as the decimal mark whatever the thread culture.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace ValdeFen.Tests
{
    /// <summary>
    /// The canvas part's code that loads without WPF: text to point/number parsing.
    /// </summary>
    public class EditingTests
    {
        [Fact]
        public void ToPointReadsSemicolonAndCommaPairs()
        {
            Assert.Equal(new System.Windows.Point(12.5, 40), SubUtils.toPoint("12.5;40"));
            Assert.Equal(new System.Windows.Point(3, 4), SubUtils.toPoint("3,4"));
        }

        [Fact]
        public void ToDoubleFallsBackToTheDefault()
        {
            Assert.Equal(7.0, SubUtils.ToDouble("abc", 7.0));
            Assert.Equal(0.0, SubUtils.ToDouble(null));
            // The empty part after the semicolon yields 0 for Y.
            Assert.Equal(0.0, SubUtils.toPoint("x;").Y);
        }

        [Fact]
        public void ToPointReadsADotAsTheDecimalMarkInACommaCulture()
        {
            // The culture is changed on the thread and restored in finally, so later tests on that
            // thread keep the old one.
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // de-DE alone reads "12.5" as 125 ("." groups thousands there).
                Assert.Equal(new System.Windows.Point(12.5, 40), SubUtils.toPoint("12.5;40"));
                // Under de-DE a comma is the decimal mark, so "1,5" gives 1.5.
                Assert.Equal(1.5, SubUtils.ToDouble("1,5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }
    }
}
