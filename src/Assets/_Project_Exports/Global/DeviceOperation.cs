/*
 * Runs a control window whose buttons come in either-or pairs: show or hide the frame (on two
 * frame panels kept in step), normal or transparent device, and pipeline or logistics view for the
 * hot and cold groups. InitView binds every image, label and button by its hierarchy path. Init
 * then hooks each button's enter, exit, press and release callbacks through MRTKButtonListener and
 * adapts labels and scene to the current operation model. Each release waits 245 ms, plays the
 * unpress sound, swaps its pair's Select/UnSelect images, calls normalRunDeviceSceneComponent and
 * records the choice in a flag that the exit handlers read. OnViewHide unhooks the same callbacks
 * and puts flags and images back to their defaults.
 */
using System;
using Cysharp.Threading.Tasks;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds a BaseWindowGenerateScripts component when this component is added to a GameObject,
/// and won't remove it while this one is attached.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class DeviceOperation : BaseWindow
{
    /// <summary>
    /// First frame panel. Each button has a Select image (highlight or chosen state), an UnSelect
    /// image, a label, and an Interactable plus a PressableButtonHoloLens2 bound from the same
    /// object; Init and OnViewHide pass that pair to MRTKButtonListener together.
    /// </summary>
    private Image _framePanel;
    private Image _showFrameSelect;
    private Image _showFrameUnSelect;
    private TMPro.TextMeshProUGUI _showFrameLabel;
    private Interactable _showFrameInteractable;
    private PressableButtonHoloLens2 _showFramePressableButtonHoloLens2;

    private Image _hideFrameSelect;
    private Image _hideFrameUnSelect;
    private TMPro.TextMeshProUGUI _hideFrameLabel;
    private Interactable _hideFrameInteractable;
    private PressableButtonHoloLens2 _hideFramePressableButtonHoloLens2;
    
    /// <summary>
    /// Second frame panel with the same layout; every frame release, from either panel, updates
    /// both panels so they stay in step.
    /// </summary>
    private Image _framePanel2;
    private Image _showFrameSelect2;
    private Image _showFrameUnSelect2;
    private TMPro.TextMeshProUGUI _showFrameLabel2;
    private Interactable _showFrame2Interactable;
    private PressableButtonHoloLens2 _showFrame2PressableButtonHoloLens2;

    private Image _hideFrameSelect2;
    private Image _hideFrameUnSelect2;
    private TMPro.TextMeshProUGUI _hideFrameLabel2;
    private Interactable _hideFrame2Interactable;
    private PressableButtonHoloLens2 _hideFrame2PressableButtonHoloLens2;

    /// <summary>
    /// Device pair: ShowDevice goes back to the default material, DeviceTransparent switches to the
    /// transparent one; isShowDevice and isDeviceTransparent track the choice.
    /// </summary>
    private Image _devicePanel;
    private Image _showDeviceSelect;
    private Image _showDeviceUnSelect;
    private TMPro.TextMeshProUGUI _showDeviceLabel;
    private Interactable _showDeviceInteractable;
    private PressableButtonHoloLens2 _showDevicePressableButtonHoloLens2;

    private Image _deviceTransparentSelect;
    private Image _deviceTransparentUnSelect;
    private TMPro.TextMeshProUGUI _deviceTransparentDeviceLabel;
    private Interactable _deviceTransparentDeviceInteractable;
    private PressableButtonHoloLens2 _deviceTransparentDevicePressableButtonHoloLens2;
    
    /// <summary>
    /// Hot group: the pipeline and logistics buttons form one either-or pair, both tracked by
    /// isShowHotPipeline.
    /// </summary>
    private Image _hotPipeline;
    private Image _showHotPipelineSelect;
    private Image _showHotPipelineUnSelect;
    private TMPro.TextMeshProUGUI _showHotPipelineLabel;
    private Interactable _showHotPipelineInteractable;
    private PressableButtonHoloLens2 _showHotPipelinePressableButtonHoloLens2;

    /// <summary>
    /// Logistics half of the hot group, counted as chosen when isShowHotPipeline is false.
    /// </summary>
    private Image _showHotLogisticsSelect;
    private TMPro.TextMeshProUGUI _showHotLogisticsDeviceLabel;
    private Interactable _showHotLogisticsDeviceInteractable;
    private PressableButtonHoloLens2 _showHotLogisticsDevicePressableButtonHoloLens2;
    private Image _showHotLogisticsUnSelect;

    /// <summary>
    /// Cold group, the same either-or layout as the hot group, tracked by isShowColdPipeline.
    /// </summary>
    private Image _coldPipeline;
    private Image _showColdPipelineSelect;
    private Image _showColdPipelineUnSelect;
    private TMPro.TextMeshProUGUI _showColdPipelineLabel;
    private Interactable _showColdPipelineInteractable;
    private PressableButtonHoloLens2 _showColdPipelinePressableButtonHoloLens2;

    /// <summary>
    /// Logistics half of the cold group, counted as chosen when isShowColdPipeline is false.
    /// </summary>
    private Image _showColdLogisticsSelect;
    private TMPro.TextMeshProUGUI _showColdLogisticsDeviceLabel;
    private Interactable _showColdLogisticsDeviceInteractable;
    private PressableButtonHoloLens2 _showColdLogisticsDevicePressableButtonHoloLens2;
    private Image _showColdLogisticsUnSelect;

    private Image _title;
    private TMPro.TextMeshProUGUI _titleLabel;

    /// <summary>
    /// True while the transparent device material is chosen. It is serialized so it shows in the
    /// Inspector, and GetIsDeviceTransparent returns it to other components.
    /// </summary>
    [SerializeField]
    private bool isDeviceTransparent = false;

    /// <summary>
    /// Each flag records which side of its pair is chosen (true means frame shown, normal device,
    /// pipeline view). Exit handlers read it so the chosen button keeps its highlight, and
    /// OnViewHide sets all four back to true.
    /// </summary>
    public bool isShowFrame = true;
    public bool isShowDevice = true;
    public bool isShowHotPipeline = true;
    public bool isShowColdPipeline = true;

    /// <summary>
    /// Callback sets are registered first, then the operation model is applied. OnViewHide removes
    /// the same ten sets, so a new button must be added to both lists.
    /// </summary>
    public override void Init()
    {
        // Argument order is Interactable, pressable button, then enter, exit, pressed and release
        // callbacks.
        MRTKButtonListener.AddListener(_showFrameInteractable, _showFramePressableButtonHoloLens2, OnShowFrameEnter, OnShowFrameExit, OnShowFramePressed, OnShowFrameRelease);
        MRTKButtonListener.AddListener(_hideFrameInteractable, _hideFramePressableButtonHoloLens2, OnHideFrameEnter, OnHideFrameExit, OnHideFramePressed, OnHideFrameRelease);
        MRTKButtonListener.AddListener(_showFrame2Interactable, _showFrame2PressableButtonHoloLens2, OnShowFrame2Enter, OnShowFrame2Exit, OnShowFrame2Pressed, OnShowFrame2Release);
        MRTKButtonListener.AddListener(_hideFrame2Interactable, _hideFrame2PressableButtonHoloLens2, OnHideFrame2Enter, OnHideFrame2Exit, OnHideFrame2Pressed, OnHideFrame2Release);
        MRTKButtonListener.AddListener(_showDeviceInteractable, _showDevicePressableButtonHoloLens2, OnShowDeviceEnter, OnShowDeviceExit, OnShowDevicePressed, OnShowDeviceRelease);
        MRTKButtonListener.AddListener(_deviceTransparentDeviceInteractable, _deviceTransparentDevicePressableButtonHoloLens2, OnDeviceTransparentDeviceEnter, OnDeviceTransparentDeviceExit, OnDeviceTransparentDevicePressed, OnDeviceTransparentDeviceRelease);
        MRTKButtonListener.AddListener(_showHotPipelineInteractable, _showHotPipelinePressableButtonHoloLens2, OnShowHotPipelineEnter, OnShowHotPipelineExit, OnShowHotPipelinePressed, OnShowHotPipelineRelease);
        MRTKButtonListener.AddListener(_showHotLogisticsDeviceInteractable, _showHotLogisticsDevicePressableButtonHoloLens2, OnShowHotLogisticsDeviceEnter, OnShowHotLogisticsDeviceExit, OnShowHotLogisticsDevicePressed, OnShowHotLogisticsDeviceRelease);
        MRTKButtonListener.AddListener(_showColdPipelineInteractable, _showColdPipelinePressableButtonHoloLens2, OnShowColdPipelineEnter, OnShowColdPipelineExit, OnShowColdPipelinePressed, OnShowColdPipelineRelease);
        MRTKButtonListener.AddListener(_showColdLogisticsDeviceInteractable, _showColdLogisticsDevicePressableButtonHoloLens2, OnShowColdLogisticsDeviceEnter, OnShowColdLogisticsDeviceExit, OnShowColdLogisticsDevicePressed, OnShowColdLogisticsDeviceRelease);

        // None leaves the labels as bound from the hierarchy. Any value outside the three cases
        // throws ArgumentOutOfRangeException, which stops the rest of Init.
        switch (ListenerFrameComponent.Instance.modelSelect.GetOperationModel())
        {
            case OperationModel.None:
                break;
            case OperationModel.Offline:
                ChangeOfflineLabelContent();
                break;
            case OperationModel.InKind:
                ChangeInKindLabelContent();
                // Only InKind also initializes the scene component at this point.
                ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.InKindInit();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    [AddListenerEvent]
    void ChangeOfflineLabelContent()
    {
        // Offline labels read "Show frame" and "Hide frame" on both panels.
        _showFrameLabel.text = "显示框架";
        _showFrameLabel2.text = "显示框架";
        _hideFrameLabel.text = "隐藏框架";
        _hideFrameLabel2.text = "隐藏框架";
    }

    [AddListenerEvent]
    void ChangeInKindLabelContent()
    {
        // InKind labels read "Show device" and "Hide device". Only the text changes: the buttons
        // still call ShowFrame and HideFrame.
        _showFrameLabel.text = "显示装置";
        _showFrameLabel2.text = "显示装置";
        _hideFrameLabel.text = "隐藏装置";
        _hideFrameLabel2.text = "隐藏装置";
    }

    void OnShowFrameEnter()
    {
        // The hover highlight always turns on; the matching exit handler decides whether it stays.
        DisPlayObj(true, _showFrameSelect);
    }

    void OnShowFrameExit()
    {
        // Removes the highlight only when the frame is hidden, because while isShowFrame is true
        // this Select image marks the chosen state.
        if (!isShowFrame)
        {
            DisPlayObj(false, _showFrameSelect);
        }
    }

    void OnShowFramePressed()
    {
        // Press only plays the sound; every state change waits for release.
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowFrameRelease()
    {
        // Returns only when the hand is neither touching nor focusing the button, so either one is
        // enough for the release to count.
        if (_showFramePressableButtonHoloLens2.IsTouching == false && _showFrameInteractable.HasFocus == false)
        {
            return;
        }

        // UI, flag and scene change only after 245 ms. A hover exit inside that gap still sees the
        // old isShowFrame: if the frame was hidden, exit turns _showFrameSelect off and this
        // method turns it back on afterwards.
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Both panels change the same way: hide highlight off, hide UnSelect and show highlight
        // on, first on panel 1, then on panel 2.
        DisPlayObj(false, _hideFrameSelect.gameObject);
        DisPlayObj(true, _hideFrameUnSelect.gameObject, _showFrameSelect.gameObject);
        DisPlayObj(false, _hideFrameSelect2.gameObject);
        DisPlayObj(true, _hideFrameUnSelect2.gameObject, _showFrameSelect2.gameObject);
        // Records the choice that the exit handlers and OnViewHide rely on.
        isShowFrame = true;
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.ShowFrame();
    }

    void OnHideFrameEnter()
    {
        DisPlayObj(true, _hideFrameSelect);
    }

    void OnHideFrameExit()
    {
        // Keeps the hide highlight only while the frame is hidden, which is when it marks the
        // chosen side.
        if (isShowFrame)
        {
            DisPlayObj(false, _hideFrameSelect);
        }
    }

    void OnHideFramePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnHideFrameRelease()
    {
        // Same touch-or-focus guard as the show button.
        if (_hideFramePressableButtonHoloLens2.IsTouching == false && _hideFrameInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Reverse of the show release: show highlight off, show UnSelect and hide highlight on, on
        // both panels.
        DisPlayObj(false, _showFrameSelect);
        DisPlayObj(true, _showFrameUnSelect, _hideFrameSelect);
        DisPlayObj(false, _showFrameSelect2);
        DisPlayObj(true, _showFrameUnSelect2, _hideFrameSelect2);
        // Here the scene is told first and isShowFrame is cleared afterwards; the show handlers
        // set the flag before calling ShowFrame.
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.HideFrame();
        isShowFrame = false;
    }

    void OnShowFrame2Enter()
    {
        // Enter and exit on the second panel only touch its own highlight, while release changes
        // both panels.
        DisPlayObj(true, _showFrameSelect2);
    }

    void OnShowFrame2Exit()
    {
        if (!isShowFrame)
        {
            DisPlayObj(false, _showFrameSelect2);
        }
    }

    void OnShowFrame2Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowFrame2Release()
    {
        // Same release path as OnShowFrameRelease, so the show button on either panel leaves both
        // panels in the same end state.
        if (_showFrame2PressableButtonHoloLens2.IsTouching == false && _showFrame2Interactable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        DisPlayObj(false, _hideFrameSelect.gameObject);
        DisPlayObj(true, _hideFrameUnSelect.gameObject, _showFrameSelect.gameObject);
        DisPlayObj(false, _hideFrameSelect2.gameObject);
        DisPlayObj(true, _hideFrameUnSelect2.gameObject, _showFrameSelect2.gameObject);
        isShowFrame = true;
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.ShowFrame();
    }

    void OnHideFrame2Enter()
    {
        // Second-panel hide highlight; its exit keeps it while isShowFrame is false.
        DisPlayObj(true, _hideFrameSelect2);
    }

    void OnHideFrame2Exit()
    {
        if (isShowFrame)
        {
            DisPlayObj(false, _hideFrameSelect2);
        }
    }

    void OnHideFrame2Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnHideFrame2Release()
    {
        if (_hideFrame2PressableButtonHoloLens2.IsTouching == false && _hideFrame2Interactable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Panel 2 is updated before panel 1; the end state matches OnHideFrameRelease.
        DisPlayObj(false, _showFrameSelect2);
        DisPlayObj(true, _showFrameUnSelect2, _hideFrameSelect2);
        DisPlayObj(false, _showFrameSelect);
        DisPlayObj(true, _showFrameUnSelect, _hideFrameSelect);
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.HideFrame();
        isShowFrame = false;
    }

    void OnShowDeviceEnter()
    {
        // Highlight for the normal device button.
        DisPlayObj(true, _showDeviceSelect);
    }

    void OnShowDeviceExit()
    {
        // Keeps the highlight only while the normal device is chosen.
        if (!isShowDevice)
        {
            DisPlayObj(false, _showDeviceSelect);
        }
    }

    void OnShowDevicePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowDeviceRelease()
    {
        // Same touch-or-focus guard as the other buttons.
        if (_showDevicePressableButtonHoloLens2.IsTouching == false && _showDeviceInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Transparent highlight off, then show highlight and transparent UnSelect on.
        DisPlayObj(false, _deviceTransparentSelect);
        DisPlayObj(true, _showDeviceSelect, _deviceTransparentUnSelect);

        // Offline only restores the default material. InKind also re-applies visibility from the
        // scene's own frame state: GetIsShowFrame true calls SwitchShow, false calls SwitchHide.
        // None changes nothing in the scene, yet the images and flags still switch.
        switch (ListenerFrameComponent.Instance.modelSelect.GetOperationModel())
        {
            case OperationModel.None:
                break;
            case OperationModel.Offline:
                ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchDefaultMaterial();
                break;
            case OperationModel.InKind:
                ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchDefaultMaterial();
                if (ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.GetIsShowFrame())
                {
                    ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchShow();
                }
                else
                {
                    ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchHide();
                }
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Both flags change together, so isDeviceTransparent stays the inverse of isShowDevice.
        isDeviceTransparent = false;
        isShowDevice = true;
    }

    void OnDeviceTransparentDeviceEnter()
    {
        DisPlayObj(true, _deviceTransparentSelect);
    }

    void OnDeviceTransparentDeviceExit()
    {
        // isShowDevice true means transparency isn't chosen, so its highlight is removed.
        if (isShowDevice)
        {
            DisPlayObj(false, _deviceTransparentSelect);
        }
    }

    void OnDeviceTransparentDevicePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnDeviceTransparentDeviceRelease()
    {
        // Same touch-or-focus guard as the other buttons.
        if (_deviceTransparentDevicePressableButtonHoloLens2.IsTouching == false && _deviceTransparentDeviceInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // In InKind, SwitchShow runs before the transparent material is applied; Offline only
        // swaps the material. The scene changes before the images here, the opposite order to
        // OnShowDeviceRelease.
        switch (ListenerFrameComponent.Instance.modelSelect.GetOperationModel())
        {
            case OperationModel.None:
                break;
            case OperationModel.Offline:
                ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchTransparentMaterial();
                break;
            case OperationModel.InKind:
                ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchShow();
                ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.SwitchTransparentMaterial();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Show-device highlight off, then show UnSelect and transparent highlight on.
        DisPlayObj(false, _showDeviceSelect);
        DisPlayObj(true, _showDeviceUnSelect, _deviceTransparentSelect);
        isShowDevice = false;
        isDeviceTransparent = true;
    }

    void OnShowHotPipelineEnter()
    {
        // Highlight for the hot pipeline button.
        DisPlayObj(true, _showHotPipelineSelect);
    }

    void OnShowHotPipelineExit()
    {
        // Keeps the highlight while the pipeline view is chosen.
        if (!isShowHotPipeline)
        {
            DisPlayObj(false, _showHotPipelineSelect);
        }
    }

    void OnShowHotPipelinePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowHotPipelineRelease()
    {
        // Same touch-or-focus guard as the other buttons.
        if (_showHotPipelinePressableButtonHoloLens2.IsTouching == false && _showHotPipelineInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Scene first, then images: logistics highlight off, logistics UnSelect and pipeline
        // highlight on.
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.ShowHotPipeline();
        DisPlayObj(false, _showHotLogisticsSelect);
        DisPlayObj(true, _showHotLogisticsUnSelect, _showHotPipelineSelect);
        isShowHotPipeline = true;
    }

    void OnShowHotLogisticsDeviceEnter()
    {
        // Highlight for the hot logistics button.
        DisPlayObj(true, _showHotLogisticsSelect);
    }

    void OnShowHotLogisticsDeviceExit()
    {
        // The logistics highlight stays only when logistics is chosen, which is when
        // isShowHotPipeline is false.
        if (isShowHotPipeline)
        {
            DisPlayObj(false, _showHotLogisticsSelect);
        }
    }

    void OnShowHotLogisticsDevicePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowHotLogisticsDeviceRelease()
    {
        if (_showHotLogisticsDevicePressableButtonHoloLens2.IsTouching == false && _showHotLogisticsDeviceInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Pipeline highlight off, then pipeline UnSelect and logistics highlight on, before the
        // scene switches to logistics.
        DisPlayObj(false, _showHotPipelineSelect);
        DisPlayObj(true, _showHotPipelineUnSelect, _showHotLogisticsSelect);
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.ShowHotLogistics();
        // There is no separate logistics flag: false on the pipeline flag means logistics is
        // chosen.
        isShowHotPipeline = false;
    }

    void OnShowColdPipelineEnter()
    {
        // Highlight for the cold pipeline button.
        DisPlayObj(true, _showColdPipelineSelect);
    }

    void OnShowColdPipelineExit()
    {
        // Keeps the highlight while the cold pipeline view is chosen.
        if (!isShowColdPipeline)
        {
            DisPlayObj(false, _showColdPipelineSelect);
        }
    }

    void OnShowColdPipelinePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowColdPipelineRelease()
    {
        // Same touch-or-focus guard as the other buttons.
        if (_showColdPipelinePressableButtonHoloLens2.IsTouching == false && _showColdPipelineInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();


        // Same order as the hot pipeline release: scene call, then logistics highlight off and
        // pipeline highlight on.
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.ShowColdPipeline();
        DisPlayObj(false, _showColdLogisticsSelect);
        DisPlayObj(true, _showColdLogisticsUnSelect, _showColdPipelineSelect);
        isShowColdPipeline = true;
    }

    void OnShowColdLogisticsDeviceEnter()
    {
        // Highlight for the cold logistics button.
        DisPlayObj(true, _showColdLogisticsSelect);
    }

    void OnShowColdLogisticsDeviceExit()
    {
        // Logistics highlight stays only when isShowColdPipeline is false.
        if (isShowColdPipeline)
        {
            DisPlayObj(false, _showColdLogisticsSelect);
        }
    }

    void OnShowColdLogisticsDevicePressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    async void OnShowColdLogisticsDeviceRelease()
    {
        // Same touch-or-focus guard as the other buttons.
        if (_showColdLogisticsDevicePressableButtonHoloLens2.IsTouching == false && _showColdLogisticsDeviceInteractable.HasFocus == false)
        {
            return;
        }

        await UniTask.Delay(TimeSpan.FromMilliseconds(245));
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        // Images swap before ShowColdLogistics, and the flag is cleared last.
        DisPlayObj(false, _showColdPipelineSelect);
        DisPlayObj(true, _showColdPipelineUnSelect, _showColdLogisticsSelect);
        ListenerFrameComponent.Instance.normalRunDeviceSceneComponent.ShowColdLogistics();
        isShowColdPipeline = false;
    }

    protected override void InitView()
    {
        // Paths are relative to this window's hierarchy. A button's Interactable and
        // PressableButtonHoloLens2 come from the same object, for example both from
        // "FramePanel/ShowFrame". Renaming or moving an object in the prefab means changing its
        // path here.
        this.BindUi(ref _framePanel, "FramePanel");
        this.BindUi(ref _showFrameSelect, "FramePanel/ShowFrameSelect");
        this.BindUi(ref _showFrameUnSelect, "FramePanel/ShowFrameUnSelect");
        this.BindUi(ref _showFrameLabel, "FramePanel/ShowFrameLabel");
        this.BindUi(ref _showFrameInteractable, "FramePanel/ShowFrame");
        this.BindUi(ref _showFramePressableButtonHoloLens2, "FramePanel/ShowFrame");
        this.BindUi(ref _hideFrameSelect, "FramePanel/HideFrameSelect");
        this.BindUi(ref _hideFrameUnSelect, "FramePanel/HideFrameUnSelect");
        this.BindUi(ref _hideFrameLabel, "FramePanel/HideFrameLabel");
        this.BindUi(ref _hideFrameInteractable, "FramePanel/HideFrame");
        this.BindUi(ref _hideFramePressableButtonHoloLens2, "FramePanel/HideFrame");
        this.BindUi(ref _framePanel2, "FramePanel2");
        this.BindUi(ref _showFrameSelect2, "FramePanel2/ShowFrameSelect2");
        this.BindUi(ref _showFrameUnSelect2, "FramePanel2/ShowFrameUnSelect2");
        this.BindUi(ref _showFrameLabel2, "FramePanel2/ShowFrameLabel2");
        this.BindUi(ref _showFrame2Interactable, "FramePanel2/ShowFrame2");
        this.BindUi(ref _showFrame2PressableButtonHoloLens2, "FramePanel2/ShowFrame2");
        this.BindUi(ref _hideFrameSelect2, "FramePanel2/HideFrameSelect2");
        this.BindUi(ref _hideFrameUnSelect2, "FramePanel2/HideFrameUnSelect2");
        this.BindUi(ref _hideFrameLabel2, "FramePanel2/HideFrameLabel2");
        this.BindUi(ref _hideFrame2Interactable, "FramePanel2/HideFrame2");
        this.BindUi(ref _hideFrame2PressableButtonHoloLens2, "FramePanel2/HideFrame2");
        // The device, pipeline and title groups sit under OperationPanel, while the two frame
        // panels sit at the top level.
        this.BindUi(ref _devicePanel, "OperationPanel/DevicePanel");
        this.BindUi(ref _showDeviceSelect, "OperationPanel/DevicePanel/ShowDeviceSelect");
        this.BindUi(ref _showDeviceUnSelect, "OperationPanel/DevicePanel/ShowDeviceUnSelect");
        this.BindUi(ref _showDeviceLabel, "OperationPanel/DevicePanel/ShowDeviceLabel");
        this.BindUi(ref _showDeviceInteractable, "OperationPanel/DevicePanel/ShowDevice");
        this.BindUi(ref _showDevicePressableButtonHoloLens2, "OperationPanel/DevicePanel/ShowDevice");
        
        this.BindUi(ref _deviceTransparentSelect, "OperationPanel/DevicePanel/DeviceTransparentSelect");
        this.BindUi(ref _deviceTransparentUnSelect, "OperationPanel/DevicePanel/DeviceTransparentUnSelect");
        this.BindUi(ref _deviceTransparentDeviceLabel, "OperationPanel/DevicePanel/DeviceTransparentDeviceLabel");
        this.BindUi(ref _deviceTransparentDeviceInteractable, "OperationPanel/DevicePanel/DeviceTransparentDevice");
        this.BindUi(ref _deviceTransparentDevicePressableButtonHoloLens2, "OperationPanel/DevicePanel/DeviceTransparentDevice");
        this.BindUi(ref _hotPipeline, "OperationPanel/HotPipeline");
        this.BindUi(ref _showHotPipelineSelect, "OperationPanel/HotPipeline/ShowHotPipelineSelect");
        this.BindUi(ref _showHotPipelineUnSelect, "OperationPanel/HotPipeline/ShowHotPipelineUnSelect");
        this.BindUi(ref _showHotPipelineLabel, "OperationPanel/HotPipeline/ShowHotPipelineLabel");
        this.BindUi(ref _showHotPipelineInteractable, "OperationPanel/HotPipeline/ShowHotPipeline");
        this.BindUi(ref _showHotPipelinePressableButtonHoloLens2, "OperationPanel/HotPipeline/ShowHotPipeline");
        this.BindUi(ref _showHotLogisticsSelect, "OperationPanel/HotPipeline/ShowHotLogisticsSelect");
        this.BindUi(ref _showHotLogisticsDeviceLabel, "OperationPanel/HotPipeline/ShowHotLogisticsDeviceLabel");
        this.BindUi(ref _showHotLogisticsDeviceInteractable, "OperationPanel/HotPipeline/ShowHotLogisticsDevice");
        this.BindUi(ref _showHotLogisticsDevicePressableButtonHoloLens2, "OperationPanel/HotPipeline/ShowHotLogisticsDevice");
        this.BindUi(ref _showHotLogisticsUnSelect, "OperationPanel/HotPipeline/ShowHotLogisticsUnSelect");
        this.BindUi(ref _coldPipeline, "OperationPanel/ColdPipeline");
        this.BindUi(ref _showColdPipelineSelect, "OperationPanel/ColdPipeline/ShowColdPipelineSelect");
        this.BindUi(ref _showColdPipelineUnSelect, "OperationPanel/ColdPipeline/ShowColdPipelineUnSelect");
        this.BindUi(ref _showColdPipelineLabel, "OperationPanel/ColdPipeline/ShowColdPipelineLabel");
        this.BindUi(ref _showColdPipelineInteractable, "OperationPanel/ColdPipeline/ShowColdPipeline");
        this.BindUi(ref _showColdPipelinePressableButtonHoloLens2, "OperationPanel/ColdPipeline/ShowColdPipeline");
        this.BindUi(ref _showColdLogisticsSelect, "OperationPanel/ColdPipeline/ShowColdLogisticsSelect");
        this.BindUi(ref _showColdLogisticsDeviceLabel, "OperationPanel/ColdPipeline/ShowColdLogisticsDeviceLabel");
        this.BindUi(ref _showColdLogisticsDeviceInteractable, "OperationPanel/ColdPipeline/ShowColdLogisticsDevice");
        this.BindUi(ref _showColdLogisticsDevicePressableButtonHoloLens2, "OperationPanel/ColdPipeline/ShowColdLogisticsDevice");
        this.BindUi(ref _showColdLogisticsUnSelect, "OperationPanel/ColdPipeline/ShowColdLogisticsUnSelect");
        this.BindUi(ref _title, "OperationPanel/Title");
        this.BindUi(ref _titleLabel, "OperationPanel/Title/TitleLabel");
    }

    protected override void InitListener()
    {
    }

    [AddListenerEvent]
    void SetFramePos(Vector3 pos, Vector3 rot)
    {
        // Places the first frame panel in its parent's space; rot is in Euler degrees. FramePanel2
        // isn't moved here.
        _framePanel.transform.localPosition = pos;
        _framePanel.transform.localEulerAngles = rot;
    }

    [AddListenerEvent]
    void SetDevicePos(Vector3 pos, Vector3 rot)
    {
        // Same as SetFramePos, applied to the device panel.
        _devicePanel.transform.localPosition = pos;
        _devicePanel.transform.localEulerAngles = rot;
    }

    //冷管道
    [AddListenerEvent]
    void SetColdPipelinePos(Vector3 pos, Vector3 rot)
    {
        // Same as SetFramePos, applied to the cold pipeline group.
        _coldPipeline.transform.localPosition = pos;
        _coldPipeline.transform.localEulerAngles = rot;
    }

    //热管道
    [AddListenerEvent]
    void SetHotPipelinePos(Vector3 pos, Vector3 rot)
    {
        // Same as SetFramePos, applied to the hot pipeline group.
        _hotPipeline.transform.localPosition = pos;
        _hotPipeline.transform.localEulerAngles = rot;
    }

    [AddListenerEvent]
    void HideFrame()
    {
    }

    [AddListenerEvent]
    void ShowFrame()
    {
    }

    /// <summary>
    /// Lets other components read the transparency choice without reaching the field.
    /// </summary>
    [AddListenerEvent]
    bool GetIsDeviceTransparent() => isDeviceTransparent;

    public override void OnViewHide()
    {
        // Base hide runs first, then the ten callback sets are removed with the same arguments
        // Init used to add them.
        base.OnViewHide();
        MRTKButtonListener.RemoveListener(_showFrameInteractable, _showFramePressableButtonHoloLens2, OnShowFrameEnter, OnShowFrameExit, OnShowFramePressed, OnShowFrameRelease);
        MRTKButtonListener.RemoveListener(_hideFrameInteractable, _hideFramePressableButtonHoloLens2, OnHideFrameEnter, OnHideFrameExit, OnHideFramePressed, OnHideFrameRelease);
        MRTKButtonListener.RemoveListener(_showFrame2Interactable, _showFrame2PressableButtonHoloLens2, OnShowFrame2Enter, OnShowFrame2Exit, OnShowFrame2Pressed, OnShowFrame2Release);
        MRTKButtonListener.RemoveListener(_hideFrame2Interactable, _hideFrame2PressableButtonHoloLens2, OnHideFrame2Enter, OnHideFrame2Exit, OnHideFrame2Pressed, OnHideFrame2Release);
        MRTKButtonListener.RemoveListener(_showDeviceInteractable, _showDevicePressableButtonHoloLens2, OnShowDeviceEnter, OnShowDeviceExit, OnShowDevicePressed, OnShowDeviceRelease);
        MRTKButtonListener.RemoveListener(_deviceTransparentDeviceInteractable, _deviceTransparentDevicePressableButtonHoloLens2, OnDeviceTransparentDeviceEnter, OnDeviceTransparentDeviceExit, OnDeviceTransparentDevicePressed, OnDeviceTransparentDeviceRelease);
        MRTKButtonListener.RemoveListener(_showHotPipelineInteractable, _showHotPipelinePressableButtonHoloLens2, OnShowHotPipelineEnter, OnShowHotPipelineExit, OnShowHotPipelinePressed, OnShowHotPipelineRelease);
        MRTKButtonListener.RemoveListener(_showHotLogisticsDeviceInteractable, _showHotLogisticsDevicePressableButtonHoloLens2, OnShowHotLogisticsDeviceEnter, OnShowHotLogisticsDeviceExit, OnShowHotLogisticsDevicePressed, OnShowHotLogisticsDeviceRelease);
        MRTKButtonListener.RemoveListener(_showColdPipelineInteractable, _showColdPipelinePressableButtonHoloLens2, OnShowColdPipelineEnter, OnShowColdPipelineExit, OnShowColdPipelinePressed, OnShowColdPipelineRelease);
        MRTKButtonListener.RemoveListener(_showColdLogisticsDeviceInteractable, _showColdLogisticsDevicePressableButtonHoloLens2, OnShowColdLogisticsDeviceEnter, OnShowColdLogisticsDeviceExit, OnShowColdLogisticsDevicePressed, OnShowColdLogisticsDeviceRelease);

        // Back to the fields' starting values: frame shown, normal device, both pipeline views,
        // not transparent.
        isShowFrame = true;
        isShowDevice = true;
        isShowHotPipeline = true;
        isShowColdPipeline = true;
        isDeviceTransparent = false;
        // Images follow the reset flags: in each pair, the chosen side's Select and the other
        // side's UnSelect go on and the other two go off. No normalRunDeviceSceneComponent method
        // is called, so only the window's state is reset.
        DisPlayObj(true, _showFrameSelect, _hideFrameUnSelect);
        DisPlayObj(false, _hideFrameSelect, _showFrameUnSelect);
        DisPlayObj(true, _showFrameSelect2, _hideFrameUnSelect2);
        DisPlayObj(false, _hideFrameSelect2, _showFrameUnSelect2);
        DisPlayObj(true, _showDeviceSelect, _deviceTransparentUnSelect);
        DisPlayObj(false, _deviceTransparentSelect, _showDeviceUnSelect);
        DisPlayObj(true, _showHotPipelineSelect, _showHotLogisticsUnSelect);
        DisPlayObj(false, _showHotLogisticsSelect, _showHotPipelineUnSelect);
        DisPlayObj(true, _showColdPipelineSelect, _showColdLogisticsUnSelect);
        DisPlayObj(false, _showColdLogisticsSelect, _showColdPipelineUnSelect);
    }
}
