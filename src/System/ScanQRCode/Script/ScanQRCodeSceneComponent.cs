/*
 * Places the Env entity at each QR code sighting and notifies shown windows that implement
 * IQRCode. The first sighting after StartQRTracking sends QRContent, IsRecogniszeSucceed(true) and
 * FirstScan; later sightings send UpdateScan. EndComponent unsubscribes and stops tracking.
 */
using System.Linq;
using DltFramework;
using QRCodeSample;
using UnityEngine;

/// <summary>
/// 二维码定位：识别到二维码时把设备环境Env放到二维码位置，并通知显示中的IQRCode窗口
/// </summary>
public class ScanQRCodeSceneComponent : SceneComponent
{
    private bool isFirstScan = true;

#region 生命周期

    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
        QRCodesManager.Instance.QRCodeAdded -= OnQRCodeScanned;
        QRCodesManager.Instance.QRCodeUpdated -= OnQRCodeScanned;
        QRCodesManager.Instance.StopQRTracking();
    }

#endregion

#region 事件监听

    /// <summary>
    /// 开启二维码跟踪服务
    /// </summary>
    [AddListenerEvent]
    private void StartQRTracking()
    {
        isFirstScan = true;
        // Removing before adding keeps one subscription per event when StartQRTracking is called
        // more than once.
        QRCodesManager.Instance.QRCodeAdded -= OnQRCodeScanned;
        QRCodesManager.Instance.QRCodeUpdated -= OnQRCodeScanned;
        QRCodesManager.Instance.QRCodeAdded += OnQRCodeScanned;
        QRCodesManager.Instance.QRCodeUpdated += OnQRCodeScanned;
        QRCodesManager.Instance.StartQRTracking();
    }

#endregion

#region 事件

    private void OnQRCodeScanned(string qrContent, Vector3 position)
    {
        GetEntity<Transform>("Env").position = position;
        // Without includeInactive only active windows are found. isFirstScan clears even if none
        // of them implements IQRCode, so a window shown later receives only UpdateScan.
        IQRCode[] qrCodeViews = FindObjectsOfType<BaseWindow>().OfType<IQRCode>().ToArray();
        if (isFirstScan)
        {
            isFirstScan = false;
            foreach (IQRCode qrCodeView in qrCodeViews)
            {
                qrCodeView.QRContent(qrContent);
                qrCodeView.IsRecogniszeSucceed(true);
                qrCodeView.FirstScan(qrContent);
            }
        }
        else
        {
            foreach (IQRCode qrCodeView in qrCodeViews)
            {
                qrCodeView.UpdateScan(qrContent);
            }
        }
    }

#endregion
}
