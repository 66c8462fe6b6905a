using Xunit;

public class ModeSelectTests : SceneTest
{
    [Fact]
    public void OfflineShowsTheDeviceAndTheMainMenu()
    {
        Assert.False(Object("Env").activeSelf);

        string log = Run("click ModelSelect/Offline");

        Assert.Equal("sound: MRTK_ButtonPress\nsound: MRTK_ButtonUnpress\n", log);
        Assert.Equal("MainMenu", Views());
        Assert.Equal(OperationModel.Offline, Mode());
        Assert.True(Object("Env").activeSelf);
    }

    [Fact]
    public void InKindStartsTheQRCodeScan()
    {
        Run("click ModelSelect/InKind");

        Assert.Equal("ScanQRCodeTips", Views());
        Assert.Equal(OperationModel.InKind, Mode());
        Assert.False(Object("Env").activeSelf);
    }

    [Fact]
    public void ReleaseAfterTheFocusLeftIsNoClick()
    {
        string log = Run("press ModelSelect/Offline", "unfocus ModelSelect/Offline", "release ModelSelect/Offline");

        Assert.Equal("sound: MRTK_ButtonPress\n", log);
        Assert.Equal("ModelSelect", Views());
        Assert.Equal(OperationModel.None, Mode());
    }

    [Fact]
    public void HoverShowsTheSelectImage()
    {
        Run("focus ModelSelect/Offline");
        Assert.True(Object("ModelSelect/OfflineSelect").activeSelf);
        Assert.False(Object("ModelSelect/OfflineNoSelect").activeSelf);

        Run("unfocus ModelSelect/Offline");
        Assert.False(Object("ModelSelect/OfflineSelect").activeSelf);
        Assert.True(Object("ModelSelect/OfflineNoSelect").activeSelf);
    }
}
