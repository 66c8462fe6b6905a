using DltFramework;
using UnityEngine;
using Xunit;

public class QRPlacementTests : SceneTest
{
    [Fact]
    public void ScannedCodePlacesTheDeviceThenLaterCodesOnlyMoveIt()
    {
        Run("click ModelSelect/InKind");

        string log = Run("scan T1 1 2 3");

        // Only the first scan logs, and it logs the position where the device is placed.
        Assert.Equal("Env:(1.00, 2.00, 3.00)\n", log);
        Assert.True(Object("Env").activeSelf);
        Assert.Equal("MainMenu", Views());

        log = Run("scan T1 4 5 6", "scan T2 7 8 9");

        // Later scans log nothing. The last scan moves Env whatever its tag, so T2 at (7, 8, 9)
        // wins.
        Assert.Equal("", log);
        Assert.Equal(new Vector3(7, 8, 9), Object("Env").transform.position);
        Assert.Equal("MainMenu", Views());
    }

    [Fact]
    public void NoCodeIsSeenBeforeInKindNorAfterTheSceneEnds()
    {
        // Before InKind, a scan neither places Env nor leaves ModelSelect.
        Run("scan T1 1 2 3");
        Assert.Equal("ModelSelect", Views());
        Assert.False(Object("Env").activeSelf);

        Run("click ModelSelect/InKind", "click ScanQRCodeTips/Return");
        Assert.Equal("ModelSelect", Views());

        Run("click ModelSelect/InKind");
        // After EndScene, scans are ignored and the tips view stays shown.
        SceneFrameComponent.EndScene();
        Run("scan T1 1 2 3");
        Assert.Equal("ScanQRCodeTips", Views());
        Assert.False(Object("Env").activeSelf);
    }
}
