/// <summary>
/// 操作模式：未选择、离线（虚拟设备）、实景（二维码定位到实物设备）
/// </summary>
public enum OperationModel
{
    None,
    Offline,
    InKind
}
