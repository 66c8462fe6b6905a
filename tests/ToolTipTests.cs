using DltFramework;
using Xunit;

public class ToolTipTests : SceneTest
{
    private static readonly string[] Equipment =
        { "dj_1_1", "dj_2_1", "crsx_lnq1", "crsx_lnq", "zhfq_zhut", "tghrq_waik", "bshrq_zhut", "lghrq_waik" };

    [Fact]
    public void HoverShowsItsOwnTooltipUntilTheSceneEnds()
    {
        // Env stays hidden, so tooltips work without a placed device.
        Assert.False(Object("Env").activeSelf);
        foreach (string equipment in Equipment)
        {
            Run("focus " + equipment);
            Assert.True(Object(equipment + "Tooltip").activeSelf);
            foreach (string other in Equipment)
            {
                // A name with no tooltip object counts as hidden.
                if (other != equipment) Assert.False(Object(other + "Tooltip")?.activeSelf ?? false);
            }

            Run("unfocus " + equipment);
            Assert.False(Object(equipment + "Tooltip").activeSelf);
        }

        // Clicking equipment must neither throw nor leave ModelSelect.
        Assert.DoesNotContain("exception", Run("click dj_1_1"));
        Assert.Equal("ModelSelect", Views());

        // Once the scene ends, hovering shows nothing.
        SceneFrameComponent.EndScene();
        Run("focus dj_1_1");
        Assert.False(Object("dj_1_1Tooltip").activeSelf);
    }
}
