using System.IO;
using DltFramework;
using UnityEngine;
using Xunit;

public class OperationWindowTests : SceneTest
{
    private const string Window = "ParallelFlowOperationOfTubularHeatExchangers";
    private const string Panel = "DeviceOperation/OperationPanel/";

    private const string Data = "{\"frameEntityName\":[\"kj_1\",\"kj_2\"],\"deviceEntityName\":[\"lghrq_waik\"]," +
                                "\"hotPipelineEntityName\":[\"hot_gd1\"],\"hotPipelineEffectName\":[\"hot_tx1\"]," +
                                "\"coldPipelineEntityName\":[\"cold_gd1\"],\"coldPipelineEffectName\":[\"cold_tx1\"]}";

    private void OpenOperation1(string data, params string[] modeCommands)
    {
        Directory.CreateDirectory(StoragePath);
        File.WriteAllText(Path.Combine(StoragePath, Window + ".json"), data);
        Run("call " + Window + " OnLoad");
        Run(modeCommands);
        Run("click MainMenu/NormalRun", "click NormalRun/Operation1");
    }

    private static string Materials(string name) => string.Join(", ", System.Linq.Enumerable.Select(
        Object(name).GetComponent<MeshRenderer>().materials, m => m.name));

    private static string Label(string path) => Object(path).GetComponent<TMPro.TextMeshProUGUI>().text;

    [Fact]
    public void OfflinePanelShowsAndHidesAndReturnResetsTheDevice()
    {
        OpenOperation1(Data, "click ModelSelect/Offline");
        Assert.Equal(Window + ", DeviceOperation", Views());
        Assert.Equal("显示框架", Label("DeviceOperation/FramePanel/ShowFrameLabel"));
        Assert.Equal("隐藏框架", Label("DeviceOperation/FramePanel2/HideFrameLabel2"));

        Run("click DeviceOperation/FramePanel/HideFrame");
        Assert.False(Object("kj_1").activeSelf);
        Assert.False(Object("kj_2").activeSelf);
        Run("click DeviceOperation/FramePanel2/ShowFrame2");
        Assert.True(Object("kj_2").activeSelf);

        Run("click " + Panel + "DevicePanel/DeviceTransparentDevice");
        Assert.Equal("Transparent", Materials("lghrq_waik"));
        Run("click " + Panel + "DevicePanel/ShowDevice");
        Assert.Equal("lghrq_waik", Materials("lghrq_waik"));

        Run("click " + Panel + "HotPipeline/ShowHotLogisticsDevice", "click " + Panel + "ColdPipeline/ShowColdLogisticsDevice");
        Assert.Equal("Transparent", Materials("hot_gd1"));
        Assert.True(Object("hot_tx1").activeSelf);
        Assert.True(Object("cold_tx1").activeSelf);
        Run("click " + Panel + "HotPipeline/ShowHotPipeline");
        Assert.Equal("hot_gd1", Materials("hot_gd1"));
        Assert.False(Object("hot_tx1").activeSelf);

        Run("click DeviceOperation/FramePanel/HideFrame", "click " + Panel + "DevicePanel/DeviceTransparentDevice");
        Run("click " + Window + "/Return");

        Assert.Equal("NormalRun", Views());
        Assert.True(Object("kj_1").activeSelf);
        Assert.Equal("lghrq_waik", Materials("lghrq_waik"));
        Assert.Equal("cold_gd1", Materials("cold_gd1"));
        Assert.False(Object("cold_tx1").activeSelf);
        Assert.True(Object("DeviceOperation/FramePanel2/ShowFrameSelect2").activeSelf);
        Assert.False(Object("DeviceOperation/FramePanel2/HideFrameSelect2").activeSelf);
    }

    [Fact]
    public void InKindPanelHidesTheRealFrameAndKeepsATransparentDevice()
    {
        OpenOperation1(Data, "click ModelSelect/InKind", "scan T1 0 0 0");
        Assert.Equal("显示装置", Label("DeviceOperation/FramePanel/ShowFrameLabel"));
        Assert.Equal("Clone", Object("lghrq_waik").transform.parent.name);

        Run("click DeviceOperation/FramePanel/HideFrame");
        Assert.False(Object("SX_crsx").activeSelf);
        Assert.False(Object("blcakO").activeSelf);
        Assert.False(Object("SX_czdn").activeSelf);
        Assert.False(Object("lghrq_waik").activeSelf);

        Run("click DeviceOperation/FramePanel/ShowFrame", "click " + Panel + "DevicePanel/DeviceTransparentDevice",
            "click DeviceOperation/FramePanel2/HideFrame2");
        Assert.False(Object("SX_crsx").activeSelf);
        Assert.True(Object("lghrq_waik").activeSelf);

        Run("click " + Panel + "HotPipeline/ShowHotLogisticsDevice");
        Assert.False(Object("hot_gd1").activeSelf);
        Assert.True(Object("hot_tx1").activeSelf);

        Run("click " + Window + "/Return");
        Assert.Null(Object("lghrq_waik").transform.parent);
        Assert.True(Object("hot_gd1").activeSelf);
        Assert.True(Object("SX_crsx").activeSelf);
    }

    [Fact]
    public void DeviceDataPlacesTheFrameAndPipelinePanels()
    {
        OpenOperation1("{\"framePos\":{\"x\":0.1,\"y\":0.2,\"z\":0.0},\"frameRot\":{\"x\":0.0,\"y\":90.0,\"z\":0.0}," +
                       "\"coldPos\":{\"x\":0.0,\"y\":-0.3,\"z\":0.0},\"coldRot\":{\"x\":0.0,\"y\":-45.0,\"z\":0.0}}",
            "click ModelSelect/Offline");

        Assert.Equal(new Vector3(0.1f, 0.2f, 0), Object("DeviceOperation/FramePanel").transform.localPosition);
        Assert.Equal(new Vector3(0, 90, 0), Object("DeviceOperation/FramePanel").transform.localEulerAngles);
        Assert.Equal(new Vector3(0, -0.3f, 0), Object(Panel + "ColdPipeline").transform.localPosition);
        Assert.Equal(new Vector3(0, -45, 0), Object(Panel + "ColdPipeline").transform.localEulerAngles);
    }

    [Fact]
    public void SaveAndLoadRoundTripAndAMissingFileKeepsTheData()
    {
        string log = Run("call NormalOperationOfPlateHeatExchanger OnLoad");
        Assert.Contains("error: file not found", log);
        Assert.Contains("exception: file not found", log);

        NormalOperationOfPlateHeatExchanger window = Object("NormalOperationOfPlateHeatExchanger").GetComponent<NormalOperationOfPlateHeatExchanger>();
        window.normalRunDeviceData.deviceEntityName.Add("bshrq_zhut");
        window.normalRunDeviceData.devicePos = new Vector3(1, 2, 0.5f);
        Run("call NormalOperationOfPlateHeatExchanger OnSave");
        Assert.Contains("\"devicePos\":{\"x\":1.0,\"y\":2.0,\"z\":0.5}",
            File.ReadAllText(Path.Combine(StoragePath, "NormalOperationOfPlateHeatExchanger.json")));

        window.normalRunDeviceData = new NormalRunDeviceData();
        Run("call NormalOperationOfPlateHeatExchanger OnLoad");
        Assert.Equal(new[] { "bshrq_zhut" }, window.normalRunDeviceData.deviceEntityName);
        Assert.Equal(new Vector3(1, 2, 0.5f), window.normalRunDeviceData.devicePos);
    }
}
