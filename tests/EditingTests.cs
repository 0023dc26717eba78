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
            Assert.Equal(0.0, SubUtils.toPoint("x;").Y);
        }
    }
}
