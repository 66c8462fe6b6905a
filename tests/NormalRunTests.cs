using System;
using System.Text.RegularExpressions;
using Xunit;

public class NormalRunTests : SceneTest
{
    private static readonly (string button, string window, string narration)[] Operations =
    {
        ("Operation1", "ParallelFlowOperationOfTubularHeatExchangers", "1、列管并流操作"),
        ("Operation2", "ReverseFlowOperationOfTubularHeatExchangers", "2、列管逆流操作"),
        ("Operation3", "NormalOperationOfCasingHeatExchanger", "3、套管换热器正常操作"),
        ("Operation4", "NormalOperationOfPlateHeatExchanger", "4、板式换热器正常操作"),
        ("Operation5", "ParallelFlowAndPlateHeatExchangerSeriesOperationOfTubularHeatExchangers", "5、并流串"),
        ("Operation6", "SeriesOperationOfReverseFlowAndPlateHeatExchangersInTubeAndTubeHeatExchangers", "6、逆流串"),
        ("Operation7", "ParallelOperationOfParallelFlowAndPlateHeatExchangersInTubularHeatExchangers", "7、并流并"),
        ("Operation8", "ParallelOperationOfReverseFlowAndPlateHeatExchangersInTubularHeatExchangers", "8、逆流并"),
    };

    private static int Count(string log, string line) => Regex.Matches(log, "^" + line + "$", RegexOptions.Multiline).Count;

    [Fact]
    public void EachButtonOpensItsOperationWindowAndReturnComesBack()
    {
        Run("click ModelSelect/Offline", "click MainMenu/NormalRun");
        Assert.Equal("NormalRun", Views());

        foreach (var (button, window, narration) in Operations)
        {
            string log = Run("click NormalRun/" + button);
            Assert.Equal("sound: MRTK_ButtonPress\nsound: MRTK_ButtonUnpress\naudio: " + narration + "\n", log);
            Assert.Equal(window + ", DeviceOperation", Views());

            Run("click " + window + "/Return");
            Assert.Equal("NormalRun", Views());
        }

        Run("click NormalRun/Return");
        Assert.Equal("MainMenu", Views());
    }

    [Fact]
    public void SecondVisitActsOnce()
    {
        Run("click ModelSelect/Offline", "click MainMenu/NormalRun", "click NormalRun/Return", "click MainMenu/NormalRun");

        string log = Run("click NormalRun/Return");
        Assert.Equal(1, Count(log, "sound: MRTK_ButtonUnpress"));
        log = Run("click MainMenu/NormalRun");
        Assert.Equal(1, Count(log, "sound: MRTK_ButtonUnpress"));

        Run("click NormalRun/Operation1", "click ParallelFlowOperationOfTubularHeatExchangers/Return", "click NormalRun/Operation1");
        log = Run("click DeviceOperation/FramePanel2/HideFrame2", "click DeviceOperation/FramePanel2/ShowFrame2");
        Assert.Equal(2, Count(log, "sound: MRTK_ButtonUnpress"));
    }
}
