/// <summary>
/// 二维码识别回调，由显示中的窗口实现
/// </summary>
public interface IQRCode
{
    /// <summary>
    /// 开启跟踪后第一次识别到二维码
    /// </summary>
    void FirstScan(string scanContent);

    /// <summary>
    /// 之后再次识别到二维码
    /// </summary>
    void UpdateScan(string scanContent);

    /// <summary>
    /// 是否识别成功
    /// </summary>
    void IsRecogniszeSucceed(bool isRecogniszeSucceed);

    /// <summary>
    /// 二维码内容
    /// </summary>
    void QRContent(string QRContent);
}
