using System.Collections.Generic;
using PenTouchCommon;
using Xunit;

namespace ValdeFen.Tests
{
    /// <summary>
    /// The menus' classes that load under Mono. The menus themselves, EventCommon (RoutedEventArgs)
    /// and SortNumberAsendingHelper (through RegHelperCom, whose fields are WPF types) do not.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void PenStateFromTheMainWindowReachesTheMenuThatRegisteredLast()
        {
            List<string> seen = new List<string>();
            CallBackCom.OnChangePenState(i => seen.Add("old " + i));
            // The menu registers again on every changePenState: only the new handler is called.
            CallBackCom.OnChangePenState(i => seen.Add("menu " + i));
            CallBackCom.ChangePenState(3);
            CallBackCom.ChangePenState(4);
            Assert.Equal(new[] { "menu 3", "menu 4" }, seen);
        }
    }
}
