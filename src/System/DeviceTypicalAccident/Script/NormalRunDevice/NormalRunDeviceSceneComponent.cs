/*
 * Drives the normal-run view of a device. It stores entity names and poses for a frame, the
 * device, and hot and cold pipelines, then switches those entities between their default look, a
 * transparent material, a hidden state and flow effects. DeviceInit must run first: it fills
 * normalRunDeviceData, passes the poses to ListenerFrameComponent.Instance.deviceOperation, and
 * snapshots each listed renderer's materials into three dictionaries that later handlers read
 * back. Most handlers branch on the current OperationModel; for pipelines, Offline swaps materials
 * while InKind toggles visibility. DeviceDefault chains several handlers to bring everything back
 * to its starting look.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DltFramework;
using Microsoft.MixedReality.Toolkit.CameraSystem;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using UnityEngine.Serialization;
using Resources = UnityEngine.Resources;

/// <summary>
/// Serializable holder of the lists and poses that DeviceInit receives. Entity lists name renderers
/// whose materials get captured, while effect lists name entities that are only shown or hidden.
/// </summary>
[Serializable]
public class NormalRunDeviceData
{
    public List<string> frameEntityName = new List<string>();
    public Vector3 framePos;
    public Vector3 frameRot;
    public List<string> deviceEntityName = new List<string>();
    public Vector3 devicePos;
    public Vector3 deviceRot;
    public List<string> hotPipelineEntityName = new List<string>();
    public List<string> hotPipelineEffectName = new List<string>();
    public Vector3 hotPos;
    public Vector3 hotRot;
    public List<string> coldPipelineEntityName = new List<string>();
    public List<string> coldPipelineEffectName = new List<string>();
    public Vector3 coldPos;
    public Vector3 coldRot;
}

public class NormalRunDeviceSceneComponent : SceneComponent
{
    /// <summary>
    /// Keyed by device entity name, with each value a copy of that renderer's materials taken in
    /// DeviceInit. The Switch handlers iterate these keys, so they touch exactly the device
    /// entities captured at the last DeviceInit.
    /// </summary>
    public Dictionary<string, List<Material>> deviceEntityDefaultMaterialDic = new Dictionary<string, List<Material>>();
    /// <summary>
    /// Cold and hot pipeline snapshots. They are read only by the Offline branch of
    /// ColdPipelineDefault and HotPipelineDefault to put the original materials back.
    /// </summary>
    public Dictionary<string, List<Material>> coldPipelineEntityDefaultMaterialDic = new Dictionary<string, List<Material>>();
    public Dictionary<string, List<Material>> hotPipelineEntityDefaultMaterialDic = new Dictionary<string, List<Material>>();
    /// <summary>
    /// The only material used for transparency. A renderer switched to it gets a one-element array,
    /// whatever slot count it had before.
    /// </summary>
    public Material transparentMaterial;

    public NormalRunDeviceData normalRunDeviceData = new NormalRunDeviceData();
    /// <summary>
    /// Filled by InKindInit with each device entity's parent before reparenting, and emptied by
    /// InKindRecovery after restoring them.
    /// </summary>
    private Dictionary<string, Transform> deviceEntityDefaultParentDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Starts true, so ShowFrame does nothing until HideFrame has run once. Both handlers check the
    /// flag first, which makes a repeated call a no-op.
    /// </summary>
    private bool isShowFrame = true;

#region 事件监听

    [AddListenerEvent()]
    private void DeviceInit(List<string> frameEntityName, Vector3 framePos, Vector3 frameRot, List<string> deviceEntityName, Vector3 devicePos,
        Vector3 deviceRot, List<string> hotPipelineEntityName, List<string> hotPipelineEffectName, Vector3 hotPos, Vector3 hotRot,
        List<string> coldPipelineEntityName, List<string> coldPipelineEffectName, Vector3 coldPos, Vector3 coldRot)
    {
        // The lists are assigned by reference, so later changes to the caller's lists show up in
        // every handler that reads normalRunDeviceData.
        normalRunDeviceData.frameEntityName = frameEntityName;
        normalRunDeviceData.framePos = framePos;
        normalRunDeviceData.frameRot = frameRot;
        normalRunDeviceData.deviceEntityName = deviceEntityName;
        normalRunDeviceData.devicePos = devicePos;
        normalRunDeviceData.deviceRot = deviceRot;
        normalRunDeviceData.hotPipelineEntityName = hotPipelineEntityName;
        normalRunDeviceData.hotPipelineEffectName = hotPipelineEffectName;
        normalRunDeviceData.hotPos = hotPos;
        normalRunDeviceData.hotRot = hotRot;
        normalRunDeviceData.coldPipelineEntityName = coldPipelineEntityName;
        normalRunDeviceData.coldPipelineEffectName = coldPipelineEffectName;
        normalRunDeviceData.coldPos = coldPos;
        normalRunDeviceData.coldRot = coldRot;

        ListenerFrameComponent.Instance.deviceOperation.SetFramePos(framePos, frameRot);
        ListenerFrameComponent.Instance.deviceOperation.SetDevicePos(devicePos, deviceRot);
        // Each dictionary is cleared before it is refilled, so a repeated DeviceInit replaces the
        // old snapshot. Dictionary.Add throws ArgumentException if a list names the same entity
        // twice. The snapshot holds whatever materials the renderers carry at call time.
        deviceEntityDefaultMaterialDic.Clear();
        for (int i = 0; i < deviceEntityName.Count; i++)
        {
            // The material array is copied into a new List, so a later assignment to the
            // renderer's materials does not change the stored defaults.
            List<Material> entityMaterials = new List<Material>(GetEntity<MeshRenderer>(deviceEntityName[i]).materials);
            deviceEntityDefaultMaterialDic.Add(deviceEntityName[i], entityMaterials);
        }
        ListenerFrameComponent.Instance.deviceOperation.SetColdPipelinePos(coldPos, coldRot);
        coldPipelineEntityDefaultMaterialDic.Clear();
        for (int i = 0; i < coldPipelineEntityName.Count; i++)
        {
            List<Material> entityMaterials = new List<Material>(GetEntity<MeshRenderer>(coldPipelineEntityName[i]).materials);
            coldPipelineEntityDefaultMaterialDic.Add(coldPipelineEntityName[i], entityMaterials);
        }
        ListenerFrameComponent.Instance.deviceOperation.SetHotPipelinePos(hotPos, hotRot);
        hotPipelineEntityDefaultMaterialDic.Clear();
        for (int i = 0; i < hotPipelineEntityName.Count; i++)
        {
            List<Material> entityMaterials = new List<Material>(GetEntity<MeshRenderer>(hotPipelineEntityName[i]).materials);
            hotPipelineEntityDefaultMaterialDic.Add(hotPipelineEntityName[i], entityMaterials);
        }
    }

#endregion

#region 生命周期

    public override void StartComponent()
    {
    }

#endregion

#region FrameHandle

    [AddListenerEvent()]
    private void ShowFrame()
    {
        if (isShowFrame)
        {
            return;
        }
        isShowFrame = true;
        // The mode is read after the flag is set. In None the flag still changes although no
        // entity does, and a mode outside the listed cases throws with the flag already true.
        OperationModel mode = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
        switch (mode)
        {
            case OperationModel.Offline:
                for (int i = 0; i < normalRunDeviceData.frameEntityName.Count; i++)
                {
                    DisplayEntity(true, normalRunDeviceData.frameEntityName[i]);
                }
                break;
            case OperationModel.InKind:
                // InKind shows three fixed entities plus the device entities instead of the frame
                // list.
                DisplayEntity(true, "SX_crsx", "blcakO", "SX_czdn");
                for (int i = 0; i < normalRunDeviceData.deviceEntityName.Count; i++)
                {
                    DisplayEntity(true, normalRunDeviceData.deviceEntityName[i]);
                }

                break;
            case OperationModel.None:
                break;
            default: throw new ArgumentOutOfRangeException();
        }
    }

    [AddListenerEvent()]
    private void HideFrame()
    {
        if (!isShowFrame)
        {
            return;
        }
        isShowFrame = false;
        OperationModel mode = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
        switch (mode)
        {
            case OperationModel.Offline:
                for (int i = 0; i < normalRunDeviceData.frameEntityName.Count; i++)
                {
                    DisplayEntity(false, normalRunDeviceData.frameEntityName[i]);
                }
                break;
            case OperationModel.InKind:
                DisplayEntity(false, "SX_crsx", "blcakO", "SX_czdn");
                // When deviceOperation reports the device as transparent, the device entities stay
                // visible and only the three fixed entities are hidden.
                if (ListenerFrameComponent.Instance.deviceOperation.GetIsDeviceTransparent())
                {
                    break;
                }
                for (int i = 0; i < normalRunDeviceData.deviceEntityName.Count; i++)
                {
                    DisplayEntity(false, normalRunDeviceData.deviceEntityName[i]);
                }

                break;
            case OperationModel.None:
                break;
            default: throw new ArgumentOutOfRangeException();
        }
    }

    [AddListenerEvent()]
    private bool GetIsShowFrame()
    {
        return isShowFrame;
    }

#endregion

#region DeviceHandle

    [AddListenerEvent()]
    private void InKindInit()
    {
        // The map is cleared first so it holds only the parents recorded by this call.
        deviceEntityDefaultParentDic.Clear();
        for (int i = 0; i < normalRunDeviceData.deviceEntityName.Count; i++)
        {
            // The parent is recorded before SetParent runs. SetParent with one argument keeps each
            // entity's world pose, so moving it under "Clone" does not move it visibly.
            deviceEntityDefaultParentDic.Add(normalRunDeviceData.deviceEntityName[i],GetEntity<Transform>(normalRunDeviceData.deviceEntityName[i]).parent);
            GetEntity<Transform>(normalRunDeviceData.deviceEntityName[i]).SetParent(GetEntity<Transform>("Clone"));
        }
    }

    [AddListenerEvent()]
    private void InKindRecovery()
    {
        // Each entity returns to the parent recorded by InKindInit. With an empty map, as after an
        // earlier recovery, nothing moves.
        foreach (var kv in deviceEntityDefaultParentDic)
        {
            GetEntity<Transform>(kv.Key).SetParent(kv.Value);
        }
        deviceEntityDefaultParentDic.Clear();
    }
    
    [AddListenerEvent()]
    private void SwitchTransparentMaterial()
    {
        foreach (var kv in deviceEntityDefaultMaterialDic)
        {
            // The whole material array is replaced by a single-element array holding
            // transparentMaterial. The originals survive only in the dictionary, which
            // SwitchDefaultMaterial reads back.
            GetEntity<MeshRenderer>(kv.Key).materials = new Material[] { transparentMaterial };
        }
    }

    [AddListenerEvent()]
    private void SwitchHide()
    {
        foreach (var kv in deviceEntityDefaultMaterialDic)
        {
            // Only visibility changes here and the materials stay as they are, so SwitchShow later
            // brings each entity back with whatever material it had.
            DisplayEntity(false, kv.Key);
        }
    }

    [AddListenerEvent()]
    private void SwitchDefaultMaterial()
    {
        foreach (var kv in deviceEntityDefaultMaterialDic)
        {
            // ToArray gives the renderer a fresh array built from the snapshot taken in
            // DeviceInit.
            GetEntity<MeshRenderer>(kv.Key).materials=kv.Value.ToArray();
        }
    }

    [AddListenerEvent()]
    private void SwitchShow()
    {
        foreach (var kv in deviceEntityDefaultMaterialDic)
        {
            DisplayEntity(true, kv.Key);
        }
    }

    [AddListenerEvent()]
    private void ShowColdPipeline()
    {
        // Restores the pipeline's default look for the current mode, then hides the flow effects.
        // In Offline this means the default materials; in InKind it means visible pipes.
        ColdPipelineDefault();
        HideColdLogistics();
    }

    private void HideColdPipeline()
    {
        for (int i = 0; i < normalRunDeviceData.coldPipelineEntityName.Count; i++)
        {
            DisplayEntity(false, normalRunDeviceData.coldPipelineEntityName[i]);
        }
        for (int i = 0; i < normalRunDeviceData.coldPipelineEffectName.Count; i++)
        {
            DisplayEntity(false, normalRunDeviceData.coldPipelineEffectName[i]);
        }
    }

    private void ColdPipelineTransparent()
    {
        for (int i = 0; i < normalRunDeviceData.coldPipelineEntityName.Count; i++)
        {
            GetEntity<MeshRenderer>(normalRunDeviceData.coldPipelineEntityName[i]).materials=new Material[]{transparentMaterial} ;
        }
    }

    private void ColdPipelineHide()
    {
        for (int i = 0; i < normalRunDeviceData.coldPipelineEntityName.Count; i++)
        {
            DisplayEntity(false, normalRunDeviceData.coldPipelineEntityName[i]);
        }
    }

    private void ColdPipelineDefault()
    {
        // Offline restores materials without touching visibility, and InKind makes pipes visible
        // without touching materials. Modes outside the three listed cases fall through with no
        // change.
        OperationModel mode = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
        switch (mode)
        {
            case OperationModel.InKind:
                for (int i = 0; i < normalRunDeviceData.coldPipelineEntityName.Count; i++)
                {
                    DisplayEntity(true,normalRunDeviceData.coldPipelineEntityName[i]);
                }
                break;
            case OperationModel.Offline:
                for (int i = 0; i < normalRunDeviceData.coldPipelineEntityName.Count; i++)
                {
                    // The indexer throws KeyNotFoundException for a pipe name that was not in the
                    // list at the last DeviceInit.
                    GetEntity<MeshRenderer>(normalRunDeviceData.coldPipelineEntityName[i]).materials=coldPipelineEntityDefaultMaterialDic[normalRunDeviceData.coldPipelineEntityName[i]].ToArray();
                }
                break;
            case OperationModel.None:
                break;
        }
    }
    
    [AddListenerEvent()]
    private void ShowColdLogistics()
    {
        // Offline keeps the pipes visible but transparent, and InKind hides them. Example: in
        // Offline, this makes the cold pipes transparent and shows the cold effects, and
        // ShowColdPipeline later restores the snapshot materials and hides the effects again.
        OperationModel mode = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
        switch (mode)
        {
            case OperationModel.Offline:
                ColdPipelineTransparent();
                break;
            case OperationModel.InKind:
                ColdPipelineHide();
                break;
            case OperationModel.None:
                break;
            default: throw new ArgumentOutOfRangeException();
        }

        // The effects are shown in Offline, InKind and None alike. A mode outside these throws
        // above, before any effect is shown.
        for (int i = 0; i < normalRunDeviceData.coldPipelineEffectName.Count; i++)
        {
            DisplayEntity(true,normalRunDeviceData.coldPipelineEffectName[i]);
        }
    }
    private void HideColdLogistics()
    {
        // Hides only the effect entities and leaves the pipes as they are.
        for (int i = 0; i < normalRunDeviceData.coldPipelineEffectName.Count; i++)
        {
            DisplayEntity(false,normalRunDeviceData.coldPipelineEffectName[i]);
        }
    }

    [AddListenerEvent()]
    private void ShowHotPipeline()
    {
        // Uses the same order as ShowColdPipeline: the default look for the mode first, then the
        // effects hidden.
        HotPipelineDefault();
        HideHotLogistics();
    }
    
    
    private void HideHotPipeline()
    {
        for (int i = 0; i < normalRunDeviceData.hotPipelineEntityName.Count; i++)
        {
            DisplayEntity(false, normalRunDeviceData.hotPipelineEntityName[i]);
        }
        for (int i = 0; i < normalRunDeviceData.hotPipelineEffectName.Count; i++)
        {
            DisplayEntity(false, normalRunDeviceData.hotPipelineEffectName[i]);
        }
    }

    private void HotPipelineTransparent()
    {
        for (int i = 0; i < normalRunDeviceData.hotPipelineEntityName.Count; i++)
        {
            GetEntity<MeshRenderer>(normalRunDeviceData.hotPipelineEntityName[i]).materials=new Material[]{transparentMaterial} ;
        }
    }
    private void HotPipelineHide()
    {
        for (int i = 0; i < normalRunDeviceData.hotPipelineEntityName.Count; i++)
        {
            DisplayEntity(false, normalRunDeviceData.hotPipelineEntityName[i]);
        }
    }
    private void HotPipelineDefault()
    {
        // Offline restores the snapshot materials and InKind makes the pipes visible. Any other
        // mode throws ArgumentOutOfRangeException.
        OperationModel mode = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
        switch (mode)
        {
            case OperationModel.Offline:
                for (int i = 0; i < normalRunDeviceData.hotPipelineEntityName.Count; i++)
                {
                    GetEntity<MeshRenderer>(normalRunDeviceData.hotPipelineEntityName[i]).materials=hotPipelineEntityDefaultMaterialDic[normalRunDeviceData.hotPipelineEntityName[i]].ToArray();
                }
                break;
            case OperationModel.InKind:
                for (int i = 0; i < normalRunDeviceData.hotPipelineEntityName.Count; i++)
                {
                    DisplayEntity(true,normalRunDeviceData.hotPipelineEntityName[i]);
                }
                break;
            case OperationModel.None:
                break;
            default: throw new ArgumentOutOfRangeException();
        }
    }
    [AddListenerEvent()]
    private void ShowHotLogistics()
    {
        // This switch has no default case, so a mode outside the three listed skips the pipe
        // change but still shows the hot effects below.
        OperationModel mode = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
        switch (mode)
        {
            case OperationModel.Offline:
                HotPipelineTransparent();
                break;
            case OperationModel.InKind:
                HotPipelineHide();
                break;
            case OperationModel.None:
                break;
        }

        for (int i = 0; i < normalRunDeviceData.hotPipelineEffectName.Count; i++)
        {
            DisplayEntity(true,normalRunDeviceData.hotPipelineEffectName[i]);
        }
    }
    private void HideHotLogistics()
    {
        for (int i = 0; i < normalRunDeviceData.hotPipelineEffectName.Count; i++)
        {
            DisplayEntity(false,normalRunDeviceData.hotPipelineEffectName[i]);
        }
    }
#endregion
    
#region 生命周期

    public override void EndComponent()
    {
    }

#endregion

#region 事件

    [AddListenerEvent()]
    private void DeviceDefault()
    {
        // Effects are hidden here and hidden again inside ShowHotPipeline and ShowColdPipeline, so
        // no hot or cold effect entity is left visible.
        HideColdLogistics();
        HideHotLogistics();
        // ShowFrame acts only if HideFrame has run since the frame was last shown.
        // SwitchDefaultMaterial and SwitchShow then undo any transparent or hidden state on the
        // entities keyed in deviceEntityDefaultMaterialDic.
        ShowFrame();
        SwitchDefaultMaterial();
        SwitchShow();
        ShowHotPipeline();
        ShowColdPipeline();
        // SX_crsx is shown in every mode here, including Offline, where ShowFrame does not touch
        // it.
        DisplayEntity(true,"SX_crsx");
        // Parents are restored after visibility and materials have been reset, and then the
        // DeviceOperation view is hidden.
        InKindRecovery();
        HideView(typeof(DeviceOperation));
    }
    #endregion
}
