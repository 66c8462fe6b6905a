/*
 * The start window, which lets the user pick the operation mode with two buttons handled in the
 * same way as MainMenu's. An accepted Offline release stores Offline, shows the Env entity and
 * opens MainMenu. An accepted InKind release stores InKind and opens ScanQRCodeTips without
 * showing Env. Other code reads the stored mode through the listener's GetOperationModel event.
 */
using Cysharp.Threading.Tasks;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class ModelSelect : BaseWindow
{
    private Image _offlineNoSelect;
    private Image _offlineSelect;
    private Interactable _offlineInteractable;
    private PressableButtonHoloLens2 _offlinePressableButtonHoloLens2;
    private Image _inKindNoSelect;
    private Image _inKindSelect;
    private Interactable _inKindInteractable;
    private PressableButtonHoloLens2 _inKindPressableButtonHoloLens2;

    /// <summary>
    /// Starts as None and is set only in the two release handlers, after their delay. Nothing here
    /// resets it, so it keeps the last choice.
    /// </summary>
    private OperationModel operationModel = OperationModel.None;

    /// <summary>
    /// 按钮监听初始化
    /// </summary>
    public override void Init()
    {
        // For each button, the pressed and release actions are registered on both the
        // Interactable's press receiver and the pressable button, so either source can invoke
        // them.
        MRTKButtonListener.AddListener(_offlineInteractable, _offlinePressableButtonHoloLens2, OnOfflineEnter, OnOfflineExit, OnOfflinePressed, OnOfflineRelease);
        MRTKButtonListener.AddListener(_inKindInteractable, _inKindPressableButtonHoloLens2, OnInKindEnter, OnInKindExit, OnInKindPressed, OnInKindRelease);
    }

    /// <summary>
    /// 获取当前操作模式
    /// </summary>
    [AddListenerEvent]
    private OperationModel GetOperationModel()
    {
        // Private, but marked [AddListenerEvent], so other code reads it as
        // ListenerFrameComponent.Instance.modelSelect.GetOperationModel().
        return operationModel;
    }

    private void OnOfflineEnter()
    {
        DisPlayObj(true, _offlineSelect);
        DisPlayObj(false, _offlineNoSelect);
    }

    private void OnOfflineExit()
    {
        DisPlayObj(false, _offlineSelect);
        DisPlayObj(true, _offlineNoSelect);
    }

    private void OnOfflinePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnOfflineRelease()
    {
        //检测是否点击
        if (!_offlinePressableButtonHoloLens2.IsTouching && !_offlineInteractable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        //离线模式直接显示虚拟设备
        operationModel = OperationModel.Offline;
        // Only Offline shows Env here. InKind goes to ScanQRCodeTips first, and the QR scan
        // component moves Env to where the code is seen.
        DisplayEntity(true, "Env");
        HideThisView();
        ShowView(typeof(MainMenu));
    }

    private void OnInKindEnter()
    {
        DisPlayObj(true, _inKindSelect);
        DisPlayObj(false, _inKindNoSelect);
    }

    private void OnInKindExit()
    {
        DisPlayObj(false, _inKindSelect);
        DisPlayObj(true, _inKindNoSelect);
    }

    private void OnInKindPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    private async void OnInKindRelease()
    {
        //检测是否点击
        if (!_inKindPressableButtonHoloLens2.IsTouching && !_inKindInteractable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        //实景模式先扫描二维码定位设备
        operationModel = OperationModel.InKind;
        HideThisView();
        ShowView(typeof(ScanQRCodeTips));
    }

    /// <summary>
    /// 组件绑定
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _offlineNoSelect, "OfflineNoSelect");
        BindUi(ref _offlineSelect, "OfflineSelect");
        // As in MainMenu, both the Interactable and the pressable button come from the one
        // "Offline" object; the InKind pair likewise comes from "InKind".
        BindUi(ref _offlineInteractable, "Offline");
        BindUi(ref _offlinePressableButtonHoloLens2, "Offline");
        BindUi(ref _inKindNoSelect, "InKindNoSelect");
        BindUi(ref _inKindSelect, "InKindSelect");
        BindUi(ref _inKindInteractable, "InKind");
        BindUi(ref _inKindPressableButtonHoloLens2, "InKind");
    }

    /// <summary>
    /// 组件添加监听
    /// </summary>
    protected override void InitListener()
    {
    }

    /// <summary>
    /// 隐藏按钮监听取消
    /// </summary>
    public override void OnViewHide()
    {
        base.OnViewHide();
        // Unhooks both buttons, so a hidden ModelSelect no longer reacts to focus, presses or
        // releases.
        MRTKButtonListener.RemoveListener(_offlineInteractable, _offlinePressableButtonHoloLens2, OnOfflineEnter, OnOfflineExit, OnOfflinePressed, OnOfflineRelease);
        MRTKButtonListener.RemoveListener(_inKindInteractable, _inKindPressableButtonHoloLens2, OnInKindEnter, OnInKindExit, OnInKindPressed, OnInKindRelease);
    }
}
