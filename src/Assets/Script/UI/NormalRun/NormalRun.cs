/*
 * A menu window with eight operation buttons and a return button, each of which switches to a
 * different window. Each button has a selected image and an unselected image, and these are
 * swapped when the pointer enters or exits the button. A release plays the unpress sound, waits
 * 245 ms, hides this window and shows the target window, but only if the button is still being
 * touched or has focus. InitView fills the fields by child-object name, Init hands those fields
 * and four callbacks per button to MRTKButtonListener.AddListener, and OnViewHide passes the
 * identical arguments to RemoveListener. Init therefore depends on InitView having bound every
 * field first.
 */
using Cysharp.Threading.Tasks;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds a BaseWindowGenerateScripts component automatically whenever this window is added to
/// a GameObject, and it refuses to remove that component while this one is attached.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class NormalRun : BaseWindow
{
    /// <summary>
    /// These images are shown while the pointer is outside the matching operation button. The Exit
    /// handler turns them on and the Enter handler turns them off.
    /// </summary>
    private Image _operation1NoSelect;
    private Image _operation2NoSelect;
    private Image _operation3NoSelect;
    private Image _operation4NoSelect;
    private Image _operation5NoSelect;
    private Image _operation6NoSelect;
    private Image _operation7NoSelect;
    private Image _operation8NoSelect;
    /// <summary>
    /// These are the highlighted counterparts of the NoSelect images above. The Enter and Exit
    /// handlers always set each pair to opposite visibility.
    /// </summary>
    private Image _operation1Select;
    private Image _operation2Select;
    private Image _operation3Select;
    private Image _operation4Select;
    private Image _operation5Select;
    private Image _operation6Select;
    private Image _operation7Select;
    private Image _operation8Select;
    /// <summary>
    /// Each Interactable and PressableButtonHoloLens2 pair is bound to the same child object, for
    /// example "Operation1". The release handler reads IsTouching from the PressableButtonHoloLens2
    /// and HasFocus from the Interactable.
    /// </summary>
    private Interactable _operation1Interactable;
    private PressableButtonHoloLens2 _operation1PressableButtonHoloLens2;
    private Interactable _operation2Interactable;
    private PressableButtonHoloLens2 _operation2PressableButtonHoloLens2;
    private Interactable _operation3Interactable;
    private PressableButtonHoloLens2 _operation3PressableButtonHoloLens2;
    private Interactable _operation4Interactable;
    private PressableButtonHoloLens2 _operation4PressableButtonHoloLens2;
    private Interactable _operation5Interactable;
    private PressableButtonHoloLens2 _operation5PressableButtonHoloLens2;
    private Interactable _operation6Interactable;
    private PressableButtonHoloLens2 _operation6PressableButtonHoloLens2;
    private Interactable _operation7Interactable;
    private PressableButtonHoloLens2 _operation7PressableButtonHoloLens2;
    private Interactable _operation8Interactable;
    private PressableButtonHoloLens2 _operation8PressableButtonHoloLens2;
    /// <summary>
    /// The return button follows the same four-field layout as the operation buttons and leads back
    /// to MainMenu.
    /// </summary>
    private Image _returnNoSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    /// <summary>
    /// 按钮监听初始化
    /// </summary>
    public override void Init()
    {
        // Each call registers enter, exit, pressed and release callbacks for one button.
        // OnViewHide removes the same method groups in the same argument order, so a change to any
        // handler here must also be made there.
        MRTKButtonListener.AddListener(_operation1Interactable, _operation1PressableButtonHoloLens2, OnOperation1Enter, OnOperation1Exit, OnOperation1Pressed, OnOperation1Release);
        MRTKButtonListener.AddListener(_operation2Interactable, _operation2PressableButtonHoloLens2, OnOperation2Enter, OnOperation2Exit, OnOperation2Pressed, OnOperation2Release);
        MRTKButtonListener.AddListener(_operation3Interactable, _operation3PressableButtonHoloLens2, OnOperation3Enter, OnOperation3Exit, OnOperation3Pressed, OnOperation3Release);
        MRTKButtonListener.AddListener(_operation4Interactable, _operation4PressableButtonHoloLens2, OnOperation4Enter, OnOperation4Exit, OnOperation4Pressed, OnOperation4Release);
        MRTKButtonListener.AddListener(_operation5Interactable, _operation5PressableButtonHoloLens2, OnOperation5Enter, OnOperation5Exit, OnOperation5Pressed, OnOperation5Release);
        MRTKButtonListener.AddListener(_operation6Interactable, _operation6PressableButtonHoloLens2, OnOperation6Enter, OnOperation6Exit, OnOperation6Pressed, OnOperation6Release);
        MRTKButtonListener.AddListener(_operation7Interactable, _operation7PressableButtonHoloLens2, OnOperation7Enter, OnOperation7Exit, OnOperation7Pressed, OnOperation7Release);
        MRTKButtonListener.AddListener(_operation8Interactable, _operation8PressableButtonHoloLens2, OnOperation8Enter, OnOperation8Exit, OnOperation8Pressed, OnOperation8Release);
        MRTKButtonListener.AddListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
    }

    /// <summary>
    /// Hover feedback. The selected image is shown and the unselected image is hidden, and
    /// OnReturnExit reverses this.
    /// </summary>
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

    /// <summary>
    /// A press only plays the press sound. Navigation happens on release, so pressing and then
    /// sliding off the button leaves the menu open.
    /// </summary>
    private void OnReturnPressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// This is an async void handler, so the listener that calls it does not wait for the delay
    /// below, and the caller cannot observe any exception raised after the await.
    /// </summary>
    private async void OnReturnRelease()
    {
        //检测是否点击
        if (!_returnPressableButtonHoloLens2.IsTouching && !_returnInteractable.HasFocus) return;
        // This line is reached only when the button is still touched or still has focus at
        // release. If both checks fail, for example when the finger has moved off the button and
        // gaze or pointer focus has left it, the handler returns without a sound or navigation.
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        // The 245 ms wait uses UniTask and does not block the frame. Every release handler in this
        // window uses the same delay before switching.
        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        // This window is hidden before the target is shown. Every release handler in this file
        // keeps this order.
        HideThisView();
        ShowView(typeof(MainMenu));
    }

    /// <summary>
    /// Operation buttons 1 to 8 repeat the return button's pattern exactly. They differ only in the
    /// fields they touch and in the window type passed to ShowView.
    /// </summary>
    private void OnOperation1Enter()
    {
        DisPlayObj(true, _operation1Select);
        DisPlayObj(false, _operation1NoSelect);
    }

    private void OnOperation1Exit()
    {
        DisPlayObj(false, _operation1Select);
        DisPlayObj(true, _operation1NoSelect);
    }

    /// <summary>
    /// Same press feedback as the return button, with the sound only and no state change.
    /// </summary>
    private void OnOperation1Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// The guard, the unpress sound, the 245 ms delay and the hide-then-show order match
    /// OnReturnRelease.
    /// </summary>
    private async void OnOperation1Release()
    {
        //检测是否点击
        if (!_operation1PressableButtonHoloLens2.IsTouching && !_operation1Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        // Operation button 1 leads to this window.
        ShowView(typeof(ParallelFlowOperationOfTubularHeatExchangers));
    }

    private void OnOperation2Enter()
    {
        DisPlayObj(true, _operation2Select);
        DisPlayObj(false, _operation2NoSelect);
    }

    private void OnOperation2Exit()
    {
        DisPlayObj(false, _operation2Select);
        DisPlayObj(true, _operation2NoSelect);
    }

    private void OnOperation2Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 2 handler, which follows the same sequence as button 1 with its own fields.
    /// </summary>
    private async void OnOperation2Release()
    {
        //检测是否点击
        if (!_operation2PressableButtonHoloLens2.IsTouching && !_operation2Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(ReverseFlowOperationOfTubularHeatExchangers));
    }

    private void OnOperation3Enter()
    {
        DisPlayObj(true, _operation3Select);
        DisPlayObj(false, _operation3NoSelect);
    }

    private void OnOperation3Exit()
    {
        DisPlayObj(false, _operation3Select);
        DisPlayObj(true, _operation3NoSelect);
    }

    private void OnOperation3Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 3 handler.
    /// </summary>
    private async void OnOperation3Release()
    {
        //检测是否点击
        if (!_operation3PressableButtonHoloLens2.IsTouching && !_operation3Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(NormalOperationOfCasingHeatExchanger));
    }

    private void OnOperation4Enter()
    {
        DisPlayObj(true, _operation4Select);
        DisPlayObj(false, _operation4NoSelect);
    }

    private void OnOperation4Exit()
    {
        DisPlayObj(false, _operation4Select);
        DisPlayObj(true, _operation4NoSelect);
    }

    private void OnOperation4Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 4 handler.
    /// </summary>
    private async void OnOperation4Release()
    {
        //检测是否点击
        if (!_operation4PressableButtonHoloLens2.IsTouching && !_operation4Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(NormalOperationOfPlateHeatExchanger));
    }

    private void OnOperation5Enter()
    {
        DisPlayObj(true, _operation5Select);
        DisPlayObj(false, _operation5NoSelect);
    }

    private void OnOperation5Exit()
    {
        DisPlayObj(false, _operation5Select);
        DisPlayObj(true, _operation5NoSelect);
    }

    private void OnOperation5Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 5 handler.
    /// </summary>
    private async void OnOperation5Release()
    {
        //检测是否点击
        if (!_operation5PressableButtonHoloLens2.IsTouching && !_operation5Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        // The window opened here is defined in the second file. Its own return button shows
        // NormalRun again, which completes the round trip.
        ShowView(typeof(ParallelFlowAndPlateHeatExchangerSeriesOperationOfTubularHeatExchangers));
    }

    private void OnOperation6Enter()
    {
        DisPlayObj(true, _operation6Select);
        DisPlayObj(false, _operation6NoSelect);
    }

    private void OnOperation6Exit()
    {
        DisPlayObj(false, _operation6Select);
        DisPlayObj(true, _operation6NoSelect);
    }

    private void OnOperation6Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 6 handler.
    /// </summary>
    private async void OnOperation6Release()
    {
        //检测是否点击
        if (!_operation6PressableButtonHoloLens2.IsTouching && !_operation6Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(SeriesOperationOfReverseFlowAndPlateHeatExchangersInTubeAndTubeHeatExchangers));
    }

    private void OnOperation7Enter()
    {
        DisPlayObj(true, _operation7Select);
        DisPlayObj(false, _operation7NoSelect);
    }

    private void OnOperation7Exit()
    {
        DisPlayObj(false, _operation7Select);
        DisPlayObj(true, _operation7NoSelect);
    }

    private void OnOperation7Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 7 handler.
    /// </summary>
    private async void OnOperation7Release()
    {
        //检测是否点击
        if (!_operation7PressableButtonHoloLens2.IsTouching && !_operation7Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(ParallelOperationOfParallelFlowAndPlateHeatExchangersInTubularHeatExchangers));
    }

    private void OnOperation8Enter()
    {
        DisPlayObj(true, _operation8Select);
        DisPlayObj(false, _operation8NoSelect);
    }

    private void OnOperation8Exit()
    {
        DisPlayObj(false, _operation8Select);
        DisPlayObj(true, _operation8NoSelect);
    }

    private void OnOperation8Pressed()
    {
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonPressAudio();
    }

    /// <summary>
    /// Operation button 8 handler, the last of the eight.
    /// </summary>
    private async void OnOperation8Release()
    {
        //检测是否点击
        if (!_operation8PressableButtonHoloLens2.IsTouching && !_operation8Interactable.HasFocus) return;
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();

        await UniTask.Delay(System.TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(ParallelOperationOfReverseFlowAndPlateHeatExchangersInTubularHeatExchangers));
    }

    /// <summary>
    /// 组件绑定
    /// </summary>
    protected override void InitView()
    {
        // BindUi receives each field by ref and looks it up by the given child name. The string
        // must match the object name in the window's hierarchy, or the field will not be filled
        // for Init.
        BindUi(ref _operation1NoSelect, "Operation1NoSelect");
        BindUi(ref _operation2NoSelect, "Operation2NoSelect");
        BindUi(ref _operation3NoSelect, "Operation3NoSelect");
        BindUi(ref _operation4NoSelect, "Operation4NoSelect");
        BindUi(ref _operation5NoSelect, "Operation5NoSelect");
        BindUi(ref _operation6NoSelect, "Operation6NoSelect");
        BindUi(ref _operation7NoSelect, "Operation7NoSelect");
        BindUi(ref _operation8NoSelect, "Operation8NoSelect");
        // These names differ from the NoSelect names above only by the "Select" suffix, and each
        // pairs with the image of the same number.
        BindUi(ref _operation1Select, "Operation1Select");
        BindUi(ref _operation2Select, "Operation2Select");
        BindUi(ref _operation3Select, "Operation3Select");
        BindUi(ref _operation4Select, "Operation4Select");
        BindUi(ref _operation5Select, "Operation5Select");
        BindUi(ref _operation6Select, "Operation6Select");
        BindUi(ref _operation7Select, "Operation7Select");
        BindUi(ref _operation8Select, "Operation8Select");
        // Both components of a button are fetched from the same name, so the Interactable and the
        // PressableButtonHoloLens2 must sit on one object.
        BindUi(ref _operation1Interactable, "Operation1");
        BindUi(ref _operation1PressableButtonHoloLens2, "Operation1");
        BindUi(ref _operation2Interactable, "Operation2");
        BindUi(ref _operation2PressableButtonHoloLens2, "Operation2");
        BindUi(ref _operation3Interactable, "Operation3");
        BindUi(ref _operation3PressableButtonHoloLens2, "Operation3");
        BindUi(ref _operation4Interactable, "Operation4");
        BindUi(ref _operation4PressableButtonHoloLens2, "Operation4");
        BindUi(ref _operation5Interactable, "Operation5");
        BindUi(ref _operation5PressableButtonHoloLens2, "Operation5");
        BindUi(ref _operation6Interactable, "Operation6");
        BindUi(ref _operation6PressableButtonHoloLens2, "Operation6");
        BindUi(ref _operation7Interactable, "Operation7");
        BindUi(ref _operation7PressableButtonHoloLens2, "Operation7");
        BindUi(ref _operation8Interactable, "Operation8");
        BindUi(ref _operation8PressableButtonHoloLens2, "Operation8");
        // The return button uses the same naming scheme: "ReturnNoSelect", "ReturnSelect" and one
        // "Return" object that carries both components.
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
        // The base hide logic runs first, and the nine button registrations are removed after it.
        base.OnViewHide();
        // This detaches, one button at a time, the same nine callback sets that Init attached. The
        // arguments must stay identical to those in Init for each removal to match its
        // registration.
        MRTKButtonListener.RemoveListener(_operation1Interactable, _operation1PressableButtonHoloLens2, OnOperation1Enter, OnOperation1Exit, OnOperation1Pressed, OnOperation1Release);
        MRTKButtonListener.RemoveListener(_operation2Interactable, _operation2PressableButtonHoloLens2, OnOperation2Enter, OnOperation2Exit, OnOperation2Pressed, OnOperation2Release);
        MRTKButtonListener.RemoveListener(_operation3Interactable, _operation3PressableButtonHoloLens2, OnOperation3Enter, OnOperation3Exit, OnOperation3Pressed, OnOperation3Release);
        MRTKButtonListener.RemoveListener(_operation4Interactable, _operation4PressableButtonHoloLens2, OnOperation4Enter, OnOperation4Exit, OnOperation4Pressed, OnOperation4Release);
        MRTKButtonListener.RemoveListener(_operation5Interactable, _operation5PressableButtonHoloLens2, OnOperation5Enter, OnOperation5Exit, OnOperation5Pressed, OnOperation5Release);
        MRTKButtonListener.RemoveListener(_operation6Interactable, _operation6PressableButtonHoloLens2, OnOperation6Enter, OnOperation6Exit, OnOperation6Pressed, OnOperation6Release);
        MRTKButtonListener.RemoveListener(_operation7Interactable, _operation7PressableButtonHoloLens2, OnOperation7Enter, OnOperation7Exit, OnOperation7Pressed, OnOperation7Release);
        MRTKButtonListener.RemoveListener(_operation8Interactable, _operation8PressableButtonHoloLens2, OnOperation8Enter, OnOperation8Exit, OnOperation8Pressed, OnOperation8Release);
        MRTKButtonListener.RemoveListener(_returnInteractable, _returnPressableButtonHoloLens2, OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
    }
}
