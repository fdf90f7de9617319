using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void AnalyticsStartsWithTrackingCodeAndLogsEvents()
    {
        Assert.Contains("Analytics UA-0000000-1: screen Main_Menu", Start());
        string log = Run("click IntegrationManager LogEvent a,b,c", "click IntegrationManager LogEventWithValue a,b,c,7");
        Assert.Contains("event a,b,c,0", log);
        Assert.Contains("event a,b,c,7", log);
    }
}
