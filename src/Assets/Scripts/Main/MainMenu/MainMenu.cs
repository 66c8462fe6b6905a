/*
 * A window with a single NormalRun button. InitView binds its images, Interactable and pressable
 * button from children by name, Init hooks the focus, press and release handlers through
 * MRTKButtonListener, and OnViewHide unhooks them. Focus swaps the Select and NoSelect images,
 * press and release play the button sounds, and a release that passes the check moves on to
 * NormalRun.
 */
using Cysharp.Threading.Tasks;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class MainMenu : BaseWindow
{
    private Image _normalRunNoSelect;
    private Image _normalRunSelect;
    private Interactable _normalRunInteractable;
    private PressableButtonHoloLens2 _normalRunPressableButtonHoloLens2;

    /// <summary>
    /// 按钮监听初始化
    /// </summary>
    public override void Init()
    {
        // Uses fields filled by InitView, so binding has to have run before Init.
        MRTKButtonListener.AddListener(_normalRunInteractable, _normalRunPressableButtonHoloLens2, OnNormalRunEnter, OnNormalRunExit, OnNormalRunPressed, OnNormalRunRelease);
    }

    private void OnNormalRunEnter()
    {
        DisPlayObj(true, _normalRunSelect);
        DisPlayObj(false, _normalRunNoSelect);
    }

    private void OnNormalRunExit()
    {
        DisPlayObj(false, _normalRunSelect);
        DisPlayObj(true, _normalRunNoSelect);
    }

    private void OnNormalRunPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// A release is ignored once neither a touch nor focus remains on the button. Otherwise the
    /// unpress sound starts, and the window switch happens 245 ms later.
    /// </summary>
    private async void OnNormalRunRelease()
    {
        //检测是否点击
        if (!_normalRunPressableButtonHoloLens2.IsTouching && !_normalRunInteractable.HasFocus) return;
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
        BindUi(ref _normalRunNoSelect, "NormalRunNoSelect");
        BindUi(ref _normalRunSelect, "NormalRunSelect");
        // The Interactable and the PressableButtonHoloLens2 are both bound from the same
        // "NormalRun" object, which must carry both components.
        BindUi(ref _normalRunInteractable, "NormalRun");
        BindUi(ref _normalRunPressableButtonHoloLens2, "NormalRun");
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
        // Delegates compare equal by target and method, so the method-group delegates created here
        // match those added in Init and are removed.
        MRTKButtonListener.RemoveListener(_normalRunInteractable, _normalRunPressableButtonHoloLens2, OnNormalRunEnter, OnNormalRunExit, OnNormalRunPressed, OnNormalRunRelease);
    }
}
