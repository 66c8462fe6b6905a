/*
 * Shows a QR-code scanning prompt. Init starts QR tracking through the scan scene component and
 * wires the Return button. As an IQRCode receiver, the window acts only in FirstScan: it shows the
 * Env entity, logs its position, then hides itself and opens MainMenu without reading the scan
 * text. Return goes back to ModelSelect after the unpress sound and a 245 ms wait. OnViewHide
 * removes the button handlers.
 */
using Cysharp.Threading.Tasks;
using DltFramework;
using System;
using UnityEngine;
using UnityEngine.UI;
using Microsoft.MixedReality.Toolkit.UI;

//1.自动绑定脚本生成器将自动添加
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class ScanQRCodeTips : BaseWindow, IQRCode
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    private Image _returnNoSelect;
    private Image _returnSelect;
    private Interactable _returnInteractable;
    private PressableButtonHoloLens2 _returnPressableButtonHoloLens2;

    public Vector3 pos;
    public Vector3 rot;
    //2.视图初始化 --- 在组件Add或者初始化时调用
    public override void Init()
    {
        // Tracking is started each time this window initialises, before the button handlers are
        // added.
        ListenerFrameComponent.Instance.scanQRCodeSceneComponent.StartQRTracking();//开启二维码跟踪服务
        #region MRTK按钮事件添加
        MRTKButtonListener.AddListener(
        _returnInteractable, _returnPressableButtonHoloLens2,
        OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        #endregion
    }

    //3.绑定UI
    protected override void InitView()
    {
        #region UI按钮取值
        BindUi(ref _returnNoSelect, "ReturnNoSelect");
        BindUi(ref _returnSelect, "ReturnSelect");
        BindUi(ref _returnInteractable, "Return");
        BindUi(ref _returnPressableButtonHoloLens2, "Return");
        #endregion
    }

    //4.监听UI事件，所有监听事件应该在这里添加，且将监听器从其他地方移除（如果不是需要一直存在的话）！ --- 在监听事件初始化时调用
    protected override void InitListener()
    {
    }

    public void FirstScan(string scanContent)
    {
        // Env is made visible before its position is read for the log line, then the view switches
        // to MainMenu.
        DisplayEntity(true, "Env");
        Debug.Log("Env:" + GetEntity<Transform>("Env").position.ToString());
        HideThisView();
        ShowView(typeof(MainMenu));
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
        // Ignores a release when the button has neither touch nor focus, so moving off before
        // letting go does not navigate.
        if (!_returnPressableButtonHoloLens2.IsTouching && !_returnInteractable.HasFocus) { return; }
        ListenerFrameComponent.Instance.buttonAudioSceneComponent.PlayButtonUnpressAudio();
        await UniTask.Delay(TimeSpan.FromMilliseconds(245));

        HideThisView();
        ShowView(typeof(ModelSelect));
    }

    /// <summary>
    /// Scan updates after the first one leave the view unchanged. Only FirstScan changes it.
    /// </summary>
    public void UpdateScan(string scanContent)
    {

    }

    public void IsRecogniszeSucceed(bool isRecogniszeSucceed)
    {
    }

    public void QRContent(string QRContent)
    {
    }
    public override void OnViewHide()
    {
        base.OnViewHide();
        #region MRTK按钮事件移除
        // Passes the same arguments as the AddListener call in Init, so those registrations are
        // removed.
        MRTKButtonListener.RemoveListener(
        _returnInteractable, _returnPressableButtonHoloLens2,
        OnReturnEnter, OnReturnExit, OnReturnPressed, OnReturnRelease);
        #endregion
    }
}
