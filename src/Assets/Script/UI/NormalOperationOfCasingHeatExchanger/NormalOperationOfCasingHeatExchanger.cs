/*
 * Runs the casing heat exchanger's normal-operation window. Init plays its narration, hooks the
 * return button, places the fixed devices from normalRunDeviceData and opens DeviceOperation.
 * Releasing the return button swaps this window for NormalRun. OnViewHide detaches the same
 * handlers and resets the devices, undoing Init. OnSave and OnLoad keep normalRunDeviceData as
 * JSON.
 */
using Cysharp.Threading.Tasks;
using DltFramework;
using System;
using UnityEngine;
using UnityEngine.UI;
using Microsoft.MixedReality.Toolkit.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class NormalOperationOfCasingHeatExchanger : BaseWindow
{
    /// <summary>
    /// 物理按钮_返回
    /// </summary>
    private Image _returnNoSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    /// <summary>
    /// Init reads its entity names and positions. Unless OnLoad runs before Init, DeviceInit gets
    /// this fresh object's default values.
    /// </summary>
    public NormalRunDeviceData normalRunDeviceData = new NormalRunDeviceData();
    public void OnSave()
    {
        // The file name comes from viewType, so each window type keeps its own JSON file in the
        // device storage folder.
        FileOperationComponent.SaveTextToLoad(RuntimeGlobal.GetDeviceStoragePath(),
            this.viewType + ".json", JsonUtility.ToJson(normalRunDeviceData));
    }
    public void OnLoad()
    {
        // Replaces the whole object rather than updating its fields, so a reference held to the
        // old one goes stale.
        normalRunDeviceData = JsonUtility.FromJson<NormalRunDeviceData>(FileOperationComponent.GetTextToLoad(RuntimeGlobal.GetDeviceStoragePath(),
            this.viewType + ".json"));
    }

    public override void Init()
    {
        AudioFrameComponent.Instance.PlayEffectAudio("3、套管换热器正常操作");
        #region MRTK按钮事件添加
        // Paired with RemoveListener in OnViewHide, which passes the same four handlers.
        MRTKButtonListener.AddListener(
        _returnInteractable, _returnPressableButtonHoloLens2,
        OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        #endregion

        #region 固定设备初始化
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.DeviceInit(
            normalRunDeviceData.frameEntityName, normalRunDeviceData.framePos, normalRunDeviceData.frameRot
            , normalRunDeviceData.deviceEntityName, normalRunDeviceData.devicePos, normalRunDeviceData.deviceRot
            , normalRunDeviceData.hotPipelineEntityName, normalRunDeviceData.hotPipelineEffectName, normalRunDeviceData.hotPos, normalRunDeviceData.hotRot
            , normalRunDeviceData.coldPipelineEntityName, normalRunDeviceData.coldPipelineEffectName, normalRunDeviceData.coldPos, normalRunDeviceData.coldRot);
        #endregion

        ShowView(typeof(DeviceOperation));
    }

    private void OnReturnEnter()
    {
        DisPlayObj(true, _returnSelect);
        DisPlayObj(false, _returnNoSelect);
    }

    private void OnReturnExit()
    {
        DisPlayObj(false, _returnSelect);
        DisPlayObj(true, _returnNoSelect);
    }
    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }
    private async void OnReturnRelease()
    {
        // The release counts only while a finger touches the button or the button has focus. With
        // neither, nothing happens.
        if (!_returnPressableButtonHoloLens2.IsTouching && !_returnInteractable.HasFocus) { return; }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The view switch comes 245 ms after the unpress sound starts.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(NormalRun));
    }

    protected override void InitView()
    {
        #region UI按钮取值
        BindUi(ref _returnNoSelect, "ReturnNoSelect");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
        #endregion
    }

    protected override void InitListener()
    {
    }

    public override void OnViewHide()
    {
        base.OnViewHide();
        #region MRTK按钮事件移除
        MRTKButtonListener.RemoveListener(
        _returnInteractable, _returnPressableButtonHoloLens2,
        OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        #endregion
        // Runs after the listeners are removed and puts the devices that Init set up back to their
        // default.
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.DeviceDefault();
    }

}
