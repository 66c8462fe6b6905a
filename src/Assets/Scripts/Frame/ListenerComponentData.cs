// 自动生成的监听事件调用（DltFramework 的监听生成器），请勿手动修改
using System.Collections.Generic;
using UnityEngine;

namespace DltFramework
{
    public partial class ListenerFrameComponent
    {
        /// <summary>
        /// Each field holds one proxy. Callers reach a component's [AddListenerEvent] methods as
        /// ListenerFrameComponent.Instance.&lt;field&gt;.&lt;Method&gt;(), as MainMenu does with
        /// buttonAudioSceneComponent.PlayButtonPressAudio(). The proxies keep no state and hold no
        /// reference to their target; every call goes through the static Instance.
        /// </summary>
        public DeviceOperation deviceOperation = new DeviceOperation();
        public ModelSelect modelSelect = new ModelSelect();
        public NormalRunDeviceSceneComponent normalRunDeviceSceneComponent = new NormalRunDeviceSceneComponent();
        public ButtonAudioSceneComponent buttonAudioSceneComponent = new ButtonAudioSceneComponent();
        public ScanQRCodeSceneComponent scanQRCodeSceneComponent = new ScanQRCodeSceneComponent();
        public TypicalAccidentOperationSceneComponent typicalAccidentOperationSceneComponent = new TypicalAccidentOperationSceneComponent();
        public DeviceToolTipSceneComponent deviceToolTipSceneComponent = new DeviceToolTipSceneComponent();

        /// <summary>
        /// The nested classes share their names with the scene types they address. Inside
        /// ListenerFrameComponent, a bare DeviceOperation or ModelSelect therefore means this
        /// nested proxy, and the global window class has to be written as global::ModelSelect.
        /// </summary>
        public class DeviceOperation
        {
            /// <summary>
            /// Every method passes the target type's name and the method's name as strings,
            /// followed by its own arguments in order. The strings must match the target exactly,
            /// since nothing checks them at compile time. Program.Call sends the same pair taken
            /// from its command line.
            /// </summary>
            public void ChangeOfflineLabelContent()
            {
                Instance.ExecuteEvent("DeviceOperation", "ChangeOfflineLabelContent");
            }

            public void ChangeInKindLabelContent()
            {
                Instance.ExecuteEvent("DeviceOperation", "ChangeInKindLabelContent");
            }

            /// <summary>
            /// The four Set...Pos methods each pass a position and then a rotation. Both are
            /// Vector3, so swapping them compiles but delivers the values to the wrong parameters.
            /// </summary>
            public void SetFramePos(Vector3 pos, Vector3 rot)
            {
                Instance.ExecuteEvent("DeviceOperation", "SetFramePos", pos, rot);
            }

            public void SetDevicePos(Vector3 pos, Vector3 rot)
            {
                Instance.ExecuteEvent("DeviceOperation", "SetDevicePos", pos, rot);
            }

            public void SetColdPipelinePos(Vector3 pos, Vector3 rot)
            {
                Instance.ExecuteEvent("DeviceOperation", "SetColdPipelinePos", pos, rot);
            }

            public void SetHotPipelinePos(Vector3 pos, Vector3 rot)
            {
                Instance.ExecuteEvent("DeviceOperation", "SetHotPipelinePos", pos, rot);
            }

            /// <summary>
            /// HideFrame and ShowFrame exist on three proxies with three different type names, so
            /// each reaches only the component named in its own string.
            /// </summary>
            public void HideFrame()
            {
                Instance.ExecuteEvent("DeviceOperation", "HideFrame");
            }

            public void ShowFrame()
            {
                Instance.ExecuteEvent("DeviceOperation", "ShowFrame");
            }

            /// <summary>
            /// Calls with a result go through ExecuteReturnEvent&lt;T&gt;, with T set to the proxy
            /// method's return type, here bool.
            /// </summary>
            public bool GetIsDeviceTransparent()
            {
                return Instance.ExecuteReturnEvent<bool>("DeviceOperation", "GetIsDeviceTransparent");
            }
        }

        public class ModelSelect
        {
            /// <summary>
            /// Returns ModelSelect's current mode. It stays None until one of that window's mode
            /// buttons has been released past its touch-or-focus check and delay, and afterwards it
            /// is Offline or InKind.
            /// </summary>
            public OperationModel GetOperationModel()
            {
                return Instance.ExecuteReturnEvent<OperationModel>("ModelSelect", "GetOperationModel");
            }
        }

        public class NormalRunDeviceSceneComponent
        {
            /// <summary>
            /// The fourteen arguments are forwarded in declared order. The frame, device, hot
            /// pipeline and cold pipeline each get entity names plus a position and rotation, and
            /// the two pipelines also get effect names. The target's parameter list has to keep
            /// this same order, because no parameter names travel with the call.
            /// </summary>
            public void DeviceInit(List<string> frameEntityName, Vector3 framePos, Vector3 frameRot, List<string> deviceEntityName, Vector3 devicePos, Vector3 deviceRot, List<string> hotPipelineEntityName, List<string> hotPipelineEffectName, Vector3 hotPos, Vector3 hotRot, List<string> coldPipelineEntityName, List<string> coldPipelineEffectName, Vector3 coldPos, Vector3 coldRot)
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "DeviceInit", frameEntityName, framePos, frameRot, deviceEntityName, devicePos, deviceRot, hotPipelineEntityName, hotPipelineEffectName, hotPos, hotRot, coldPipelineEntityName, coldPipelineEffectName, coldPos, coldRot);
            }

            public void ShowFrame()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "ShowFrame");
            }

            public void HideFrame()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "HideFrame");
            }

            /// <summary>
            /// Reads a bool back from the target, in the same way as GetIsDeviceTransparent on the
            /// DeviceOperation proxy.
            /// </summary>
            public bool GetIsShowFrame()
            {
                return Instance.ExecuteReturnEvent<bool>("NormalRunDeviceSceneComponent", "GetIsShowFrame");
            }

            public void InKindInit()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "InKindInit");
            }

            public void InKindRecovery()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "InKindRecovery");
            }

            /// <summary>
            /// The target was given the shared Transparent material when the scene was loaded; this
            /// event and SwitchDefaultMaterial carry no material themselves.
            /// </summary>
            public void SwitchTransparentMaterial()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "SwitchTransparentMaterial");
            }

            public void SwitchHide()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "SwitchHide");
            }

            public void SwitchDefaultMaterial()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "SwitchDefaultMaterial");
            }

            public void SwitchShow()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "SwitchShow");
            }

            public void ShowColdPipeline()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "ShowColdPipeline");
            }

            public void ShowColdLogistics()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "ShowColdLogistics");
            }

            public void ShowHotPipeline()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "ShowHotPipeline");
            }

            public void ShowHotLogistics()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "ShowHotLogistics");
            }

            public void DeviceDefault()
            {
                Instance.ExecuteEvent("NormalRunDeviceSceneComponent", "DeviceDefault");
            }
        }

        public class ButtonAudioSceneComponent
        {
            /// <summary>
            /// The two audio events carry no clip; ButtonAudioSceneComponent plays the clips it was
            /// given at load, on its own AudioSource.
            /// </summary>
            public void PlayButtonPressAudio()
            {
                Instance.ExecuteEvent("ButtonAudioSceneComponent", "PlayButtonPressAudio");
            }

            public void PlayButtonUnpressAudio()
            {
                Instance.ExecuteEvent("ButtonAudioSceneComponent", "PlayButtonUnpressAudio");
            }
        }

        public class ScanQRCodeSceneComponent
        {
            /// <summary>
            /// Sends no arguments. The target resets its first-scan flag and resubscribes before
            /// starting tracking, so calling this again restarts with a fresh first scan.
            /// </summary>
            public void StartQRTracking()
            {
                Instance.ExecuteEvent("ScanQRCodeSceneComponent", "StartQRTracking");
            }
        }

        public class TypicalAccidentOperationSceneComponent
        {
            /// <summary>
            /// The TypicalAccidentData object is forwarded as a single argument; the proxy reads
            /// nothing from it.
            /// </summary>
            public void Init(TypicalAccidentData typicalAccidentData)
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Init", typicalAccidentData);
            }

            public void ShowFrame()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "ShowFrame");
            }

            public void HideFrame()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "HideFrame");
            }

            public void InKindInit()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "InKindInit");
            }

            /// <summary>
            /// Both InKindInit overloads send the same event name, "InKindInit". They differ only
            /// in whether operationEntity is appended, so the argument list is the only thing the
            /// target side sees that tells them apart.
            /// </summary>
            public void InKindInit(List<string> operationEntity)
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "InKindInit", operationEntity);
            }

            public void InKindRecovery()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "InKindRecovery");
            }

            public void SwitchTransparentMaterial()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "SwitchTransparentMaterial");
            }

            public void ShowAbnormalPhenomenon()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "ShowAbnormalPhenomenon");
            }

            public void SwitchDefaultMaterial()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "SwitchDefaultMaterial");
            }

            public void ShowAbnormalPhenomenonEffect()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "ShowAbnormalPhenomenonEffect");
            }

            public void HideAbnormalPhenomenonEffect()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "HideAbnormalPhenomenonEffect");
            }

            public void PlayAbnormalPhenomenonAudio()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "PlayAbnormalPhenomenonAudio");
            }

            public void ShowFaultCauseAnalysis()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "ShowFaultCauseAnalysis");
            }

            public void PlayFaultCauseAnalysisAudioNameAudio()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "PlayFaultCauseAnalysisAudioNameAudio");
            }

            public void ShowFaultHandlingMethods()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "ShowFaultHandlingMethods");
            }

            public void PlayFaultHandlingMethodsAudioNameAudio()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "PlayFaultHandlingMethodsAudioNameAudio");
            }

            public void InKindHideMesh()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "InKindHideMesh");
            }

            public void InKindCancelHideMesh()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "InKindCancelHideMesh");
            }

            /// <summary>
            /// Accident1 to Accident4 each have a FaultHandlingMethods event and a Revert event.
            /// The accident number is part of the method name string, not an argument.
            /// </summary>
            public void Accident1FaultHandlingMethods()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident1FaultHandlingMethods");
            }

            public void Accident1Revert()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident1Revert");
            }

            public void Accident2FaultHandlingMethods()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident2FaultHandlingMethods");
            }

            public void Accident2Revert()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident2Revert");
            }

            public void Accident3FaultHandlingMethods()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident3FaultHandlingMethods");
            }

            public void Accident3Revert()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident3Revert");
            }

            public void Accident4FaultHandlingMethods()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident4FaultHandlingMethods");
            }

            public void Accident4Revert()
            {
                Instance.ExecuteEvent("TypicalAccidentOperationSceneComponent", "Accident4Revert");
            }
        }

        public class DeviceToolTipSceneComponent
        {
            public void Init()
            {
                // Sends "Init", the same method name used by
                // TypicalAccidentOperationSceneComponent.Init. The type name differs, so the two
                // events do not reach each other.
                Instance.ExecuteEvent("DeviceToolTipSceneComponent", "Init");
            }
        }
    }
}
