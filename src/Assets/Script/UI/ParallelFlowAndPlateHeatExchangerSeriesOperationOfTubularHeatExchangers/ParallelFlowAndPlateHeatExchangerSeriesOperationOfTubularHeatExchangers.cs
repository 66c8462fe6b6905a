/*
 * A window for one operation mode of the device. Init plays an effect clip, registers the return
 * button, places the frame, device, hot pipeline and cold pipeline from normalRunDeviceData, and
 * opens DeviceOperation. OnSave and OnLoad store and restore normalRunDeviceData as JSON, in a
 * file named after viewType. Releasing the return button goes back to NormalRun, and OnViewHide
 * removes the listener and calls DeviceDefault.
 */
using Cysharp.Threading.Tasks;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class ParallelFlowAndPlateHeatExchangerSeriesOperationOfTubularHeatExchangers : BaseWindow
{
    private Image _returnNoSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    /// <summary>
    /// Every argument to DeviceInit in Init comes from this object. OnLoad replaces it completely.
    /// </summary>
    public NormalRunDeviceData normalRunDeviceData = new NormalRunDeviceData();

    public void OnSave()
    {
        // JsonUtility serializes the public fields into a file named viewType plus ".json". OnLoad
        // reads back that same name from the same GetDeviceStoragePath(false) folder.
        FileOperationComponent.SaveTextToLoad(RuntimeGlobal.GetDeviceStoragePath(false), viewType + ".json", JsonUtility.ToJson(normalRunDeviceData));
    }

    public void OnLoad()
    {
        // FromJson builds a new object, so any values set before this call are discarded.
        normalRunDeviceData = JsonUtility.FromJson<NormalRunDeviceData>(FileOperationComponent.GetTextToLoad(RuntimeGlobal.GetDeviceStoragePath(false),viewType + ".json"));
    }

    /// <summary>
    /// 按钮监听初始化
    /// </summary>
    public override void Init()
    {
        // The clip is played by its string key as it stands.
        AudioFrameComponent.Instance.PlayEffectAudio("5、并流串");
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        // The arguments come in four groups: frame, device, hot pipeline and cold pipeline. Each
        // group has an entity name and then a position and rotation, and the two pipeline groups
        // also have an effect name.
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.DeviceInit(normalRunDeviceData.frameEntityName, normalRunDeviceData.framePos, normalRunDeviceData.frameRot,
                        normalRunDeviceData.deviceEntityName, normalRunDeviceData.devicePos, normalRunDeviceData.deviceRot,
                        normalRunDeviceData.hotPipelineEntityName, normalRunDeviceData.hotPipelineEffectName, normalRunDeviceData.hotPos, normalRunDeviceData.hotRot, 
                        normalRunDeviceData.coldPipelineEntityName, normalRunDeviceData.coldPipelineEffectName, normalRunDeviceData.coldPos, normalRunDeviceData.coldRot);
        // DeviceOperation is opened without hiding this window.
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

    /// <summary>
    /// Same release guard and 245 ms delay as the NormalRun buttons.
    /// </summary>
    private async void OnReturnRelease()
    {
        //检测是否点击
        if (!_returnPressableButtonHoloLens2.IsTouching && !_returnInteractable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(NormalRun));
    }

    /// <summary>
    /// 组件绑定
    /// </summary>
    protected override void InitView()
    {
        BindUi(ref _returnNoSelect, "ReturnNoSelect");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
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
        MRTKButtonListener.RemoveListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        // This runs after the listener is removed, returning the device scene from the DeviceInit
        // call in Init to its default state.
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.DeviceDefault();
    }
}
