/*
 * Runs step-by-step accident walkthroughs. Each accident plays audio, swaps its fault entities to
 * a transparent material and shows effect entities, then the user clicks or touches highlighted
 * entities that rotate through named tasks until a follow-up shows or hides result entities. Init
 * must run before the material-switch handlers, because they read the cache it fills. In InKind
 * mode the InKindInit overloads move entities under "Clone" and record their parents and
 * rotations, and InKindRecovery puts them back. The shared isShowFrame flag, set by ShowFrame and
 * HideFrame, decides whether each step cuts its operable entities down to their outline material.
 * Each AccidentNRevert undoes its accident's rotations, listeners, tasks, materials and parents.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using Microsoft.MixedReality.Toolkit.Utilities;
using QRCodeSample;
using UnityEngine;
using Random = UnityEngine.Random;

public class TypicalAccidentOperationSceneComponent : SceneComponent
{
    /// <summary>
    /// SwitchTransparentMaterial assigns this material as the only slot of every cached fault
    /// entity, however many slots that entity had before.
    /// </summary>
    public Material transparentMaterial;

    /// <summary>
    /// Keyed by abnormal-phenomenon entity name, holding that entity's material list captured in
    /// Init. Its keys also decide which entities SwitchTransparentMaterial and
    /// SwitchDefaultMaterial touch, so an entity missing here is never switched.
    /// </summary>
    public Dictionary<string, List<Material>> abnormalPhenomenonEntityDefaultMaterialDic =
        new Dictionary<string, List<Material>>();

    /// <summary>
    /// Init copies the incoming fields into this separate instance, so later handlers read names
    /// and audio from here and not from the caller's object.
    /// </summary>
    public TypicalAccidentData typicalAccidentData = new TypicalAccidentData();

    /// <summary>
    /// Holds the parent each reparented entity had before InKindInit moved it under "Clone".
    /// InKindRecovery iterates this dictionary, so only entities recorded here are put back.
    /// </summary>
    private Dictionary<string, Transform> deviceEntityDefaultParentDic = new Dictionary<string, Transform>();

    /// <summary>
    /// Holds the local Euler angles captured together with each parent. InKindRecovery looks up
    /// every parent key here, so a key missing from this dictionary throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, Vector3> deviceEntityDefaultLocalRotationDic = new Dictionary<string, Vector3>();

    /// <summary>
    /// Names passed to InKindInit(List&lt;string&gt;). ShowFrame and HideFrame toggle their
    /// visibility in InKind mode.
    /// </summary>
    [SerializeField] private List<string> operationEntity = new List<string>();

    /// <summary>
    /// Entities the current accident step lets the user operate. Each step clears and refills it.
    /// InKindHideMesh, the follow-ups and InKindRecovery's outline shutoff act on whatever it holds
    /// at that moment.
    /// </summary>
    [SerializeField] private List<string> currentOperationEntity = new List<string>();

    /// <summary>
    /// Full material arrays saved by InKindHideMesh before it reduces the renderers.
    /// InKindCancelHideMesh writes them back and empties this dictionary.
    /// </summary>
    private Dictionary<string, Material[]> currentOperationEntityMaterialTemp = new Dictionary<string, Material[]>();

    /// <summary>
    /// Starts true, so the first ShowFrame returns at once. While it is false in InKind mode, every
    /// step hides the meshes of its operable entities down to the outline material.
    /// </summary>
    [SerializeField] private bool isShowFrame = true;

    /// <summary>
    /// Generation counter raised by Accident2Revert. Accident2ProcessingCompleted compares against
    /// it after each await, so a revert during the delays cancels the rest of that follow-up.
    /// </summary>
    private int accident2RevertCount;

    /// <summary>
    /// Must run before any material switch, since those read the cache filled here. The cache is
    /// cleared first. Add throws ArgumentException if a name appears twice in
    /// abnormalPhenomenonEntityName. Every listed entity needs a MeshRenderer for the materials
    /// read.
    /// </summary>
    [AddListenerEvent]
    private void Init(TypicalAccidentData typicalAccidentData)
    {
        this.typicalAccidentData.frameEntityName = typicalAccidentData.frameEntityName;
        this.typicalAccidentData.abnormalPhenomenonAudioName = typicalAccidentData.abnormalPhenomenonAudioName;
        this.typicalAccidentData.abnormalPhenomenonEntityName = typicalAccidentData.abnormalPhenomenonEntityName;
        this.typicalAccidentData.abnormalPhenomenonEffectEntityName = typicalAccidentData.abnormalPhenomenonEffectEntityName;
        this.typicalAccidentData.faultCauseAnalysisAudioName = typicalAccidentData.faultCauseAnalysisAudioName;
        this.typicalAccidentData.faultHandlingMethodsAudioName = typicalAccidentData.faultHandlingMethodsAudioName;
        
        //缓存异常现象设备默认材质链接
        abnormalPhenomenonEntityDefaultMaterialDic.Clear();
        // The renderer's array is copied into a new List, so later assignments to .materials leave
        // the cached defaults unchanged.
        for (int i = 0; i < typicalAccidentData.abnormalPhenomenonEntityName.Count; i++)
        {
            //缓存
            List<Material> originMaterials = new List<Material>(GetEntity<MeshRenderer>(typicalAccidentData.abnormalPhenomenonEntityName[i]).materials);
            abnormalPhenomenonEntityDefaultMaterialDic.Add(typicalAccidentData.abnormalPhenomenonEntityName[i],
                originMaterials);
        }
    }

    /// <summary>
    /// Nothing happens on start or end; setup runs through Init and the InKindInit handlers
    /// instead.
    /// </summary>
    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }

    /// <summary>
    /// Returns when the frame is already shown. Offline mode only reshows the frame entities.
    /// InKind mode also reshows the fault and operation entities and then puts back the materials
    /// HideFrame reduced. None changes only the flag, and any other mode value throws.
    /// </summary>
    [AddListenerEvent]
        private void ShowFrame()
        {
            if (isShowFrame)
            {
                return;
            }
            
            // The flag is set before the mode switch, so it ends up true even in None mode or when
            // the default branch throws.
            isShowFrame = true;
            
            OperationModel currentOperationModel = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();

            switch (currentOperationModel)
            {
                case OperationModel.Offline:
                    for (int i = 0; i < typicalAccidentData.frameEntityName.Count; i++)
                    {
                        DisplayEntity(true, typicalAccidentData.frameEntityName[i]);
                    }
                
                    break;
                case OperationModel.InKind:
                    //额外显示二次盘和框
                    DisplayEntity(true, "SX_crsx", "blcakO");
                    for (int i = 0; i < typicalAccidentData.frameEntityName.Count; i++)
                    {
                        DisplayEntity(true, typicalAccidentData.frameEntityName[i]);
                    }

                    for (int i = 0; i < typicalAccidentData.abnormalPhenomenonEntityName.Count; i++)
                    {
                        DisplayEntity(true, typicalAccidentData.abnormalPhenomenonEntityName[i]);
                    }

                    for (int i = 0; i < operationEntity.Count; i++)
                    {
                        DisplayEntity(true, operationEntity[i]);
                    }
                    // Runs after the entities are visible again. When HideFrame reduced nothing
                    // the cache is empty, and this call does nothing.
                    InKindCancelHideMesh();
                    break;
                case OperationModel.None:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Mirrors ShowFrame: returns when already hidden, hides the same sets, and in InKind mode
        /// reduces the current operable entities to their outline material.
        /// </summary>
        [AddListenerEvent]
        private void HideFrame()
        {
            if (!isShowFrame)
            {
                return;
            }
            
            isShowFrame = false;
            
            OperationModel currentOperationModel = ListenerFrameComponent.Instance.modelSelect.GetOperationModel();

            switch (currentOperationModel)
            {
                case OperationModel.Offline:
                    for (int i = 0; i < typicalAccidentData.frameEntityName.Count; i++)
                    {
                        DisplayEntity(false, typicalAccidentData.frameEntityName[i]);
                    }
                
                    break;
                case OperationModel.InKind:
                    //额外隐藏二次盘和框
                    DisplayEntity(false, "SX_crsx", "blcakO");
                    for (int i = 0; i < typicalAccidentData.frameEntityName.Count; i++)
                    {
                        DisplayEntity(false, typicalAccidentData.frameEntityName[i]);
                    }

                    for (int i = 0; i < typicalAccidentData.abnormalPhenomenonEntityName.Count; i++)
                    {
                        DisplayEntity(false, typicalAccidentData.abnormalPhenomenonEntityName[i]);
                    }

                    for (int i = 0; i < operationEntity.Count; i++)
                    {
                        DisplayEntity(false, operationEntity[i]);
                    }
                    // InKindHideMesh shows every entity in currentOperationEntity again after the
                    // loops above may have hidden it, so the operable entity stays displayed with
                    // its reduced material.
                    InKindHideMesh();
                    break;
                case OperationModel.None:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// 变成实景模式初始化
        /// </summary>
        [AddListenerEvent]
        private void InKindInit()
        {
            //缓存异常现象设备的默认父物体对象
            deviceEntityDefaultParentDic.Clear();

            // This overload clears the parent dictionary, so it must run before the list overload,
            // which only appends. The rotation dictionary is not cleared here, so it relies on
            // InKindRecovery having emptied it; otherwise Add throws on a repeated name.
            for (int i = 0; i < typicalAccidentData.abnormalPhenomenonEntityName.Count; i++)
            {
                // Parent and rotation are read before reparenting, so they describe the original
                // hierarchy. Assigning Transform.parent keeps the world pose, which changes the
                // local values.
                deviceEntityDefaultParentDic.Add(typicalAccidentData.abnormalPhenomenonEntityName[i],
                    GetEntity<Transform>(typicalAccidentData.abnormalPhenomenonEntityName[i]).parent);

                deviceEntityDefaultLocalRotationDic.Add(typicalAccidentData.abnormalPhenomenonEntityName[i],
                    GetEntity<Transform>(typicalAccidentData.abnormalPhenomenonEntityName[i]).localEulerAngles);

                //嵌入Sample到根目录
                GetEntity<Transform>(typicalAccidentData.abnormalPhenomenonEntityName[i]).parent =
                    GetEntity<Transform>("Clone");
            }
        }

        /// <summary>
        /// 变成实景模式初始化
        /// </summary>
        [AddListenerEvent]
        private void InKindInit(List<string> operationEntity)
        {
            // The field now refers to the caller's list itself, so later changes the caller makes
            // to it also affect ShowFrame and HideFrame.
            this.operationEntity = operationEntity;
            
            //缓存异常现象设备的默认父物体对象
            for (int i = 0; i < operationEntity.Count; i++)
            {
                // Adds without clearing. A name that is also in abnormalPhenomenonEntityName, or a
                // call before InKindRecovery, throws on Add. SetParent with true keeps the world
                // pose, as the property setter does in the other overload.
                deviceEntityDefaultParentDic.Add(operationEntity[i],
                    GetEntity<Transform>(operationEntity[i]).parent);

                deviceEntityDefaultLocalRotationDic.Add(operationEntity[i],
                    GetEntity<Transform>(operationEntity[i]).localEulerAngles);

                //嵌入Sample到根目录
                GetEntity<Transform>(operationEntity[i]).SetParent(GetEntity<Transform>("Clone"), true);
            }
        }
        
        /// <summary>
        /// Undoes both InKindInit overloads. It reparents each recorded entity, restores its local
        /// rotation and turns off outlines on the current operable entities. It then clears both
        /// dictionaries so the next InKindInit can add the same names again.
        /// </summary>
        [AddListenerEvent]
        private void InKindRecovery()
        {
            foreach (var pair in deviceEntityDefaultParentDic)
            {
                // The local rotation is written after SetParent, because reparenting with the
                // world pose kept recomputes the local values. Only rotation is restored from the
                // cache; position comes from the world-preserving reparent.
                GetEntity<Transform>(pair.Key).SetParent(pair.Value, true);
                GetEntity<Transform>(pair.Key).localEulerAngles = deviceEntityDefaultLocalRotationDic[pair.Key];
            }
            //关闭描边
            for (int i = 0; i < currentOperationEntity.Count; i++)
            {
                GetEntity<MeshOutline>(currentOperationEntity[i]).enabled = false;
            }
            deviceEntityDefaultParentDic.Clear();
            deviceEntityDefaultLocalRotationDic.Clear();
        }

        /// <summary>
        /// 将异常现象设备的材质转换为透明材质
        /// </summary>
        [AddListenerEvent]
        private void SwitchTransparentMaterial()
        {
            // Replaces the whole material array with one transparent slot. The originals stay
            // reachable only through the cache this loop iterates.
            foreach (var pair in abnormalPhenomenonEntityDefaultMaterialDic)
            {
                GetEntity<MeshRenderer>(pair.Key).materials = new[] {transparentMaterial};
            }
        }
        
        /// <summary>
        /// Shows a fault in three parts: audio first, then transparent materials, then the effect
        /// entities. Each part is also a handler that can be called on its own.
        /// </summary>
        [AddListenerEvent]
        private void ShowAbnormalPhenomenon()
        {
            PlayAbnormalPhenomenonAudio();
            SwitchTransparentMaterial();
            ShowAbnormalPhenomenonEffect();
        }

        /// <summary>
        /// 将异常现象设备的材质恢复为默认材质
        /// </summary>
        [AddListenerEvent]
        private void SwitchDefaultMaterial()
        {
            // Does nothing if Init has not filled the cache. ToArray builds a fresh array from the
            // cached list on each call.
            foreach (var pair in abnormalPhenomenonEntityDefaultMaterialDic)
            {
                GetEntity<MeshRenderer>(pair.Key).materials = pair.Value.ToArray();
            }
        }

        /// <summary>
        /// Shows every effect entity. The reverts call HideAbnormalPhenomenonEffect to take them
        /// away again.
        /// </summary>
        [AddListenerEvent]
        private void ShowAbnormalPhenomenonEffect()
        {
            for (int i = 0; i < typicalAccidentData.abnormalPhenomenonEffectEntityName.Count; i++)
            {
                DisplayEntity(true, typicalAccidentData.abnormalPhenomenonEffectEntityName[i]);
            }
        }

        [AddListenerEvent]
        private void HideAbnormalPhenomenonEffect()
        {
            for (int i = 0; i < typicalAccidentData.abnormalPhenomenonEffectEntityName.Count; i++)
            {
                DisplayEntity(false, typicalAccidentData.abnormalPhenomenonEffectEntityName[i]);
            }
        }

        /// <summary>
        /// Plays the name copied in Init. The two fault steps below are likewise just their audio
        /// calls.
        /// </summary>
        [AddListenerEvent]
        private void PlayAbnormalPhenomenonAudio()
        {
            AudioFrameComponent.Instance.PlayEffectAudio(typicalAccidentData.abnormalPhenomenonAudioName);
        }

        [AddListenerEvent]
        private void ShowFaultCauseAnalysis()
        {
            PlayFaultCauseAnalysisAudioNameAudio();
        }

        [AddListenerEvent]
        private void PlayFaultCauseAnalysisAudioNameAudio()
        {
            AudioFrameComponent.Instance.PlayEffectAudio(typicalAccidentData.faultCauseAnalysisAudioName);
        }

        [AddListenerEvent]
        private void ShowFaultHandlingMethods()
        {
            PlayFaultHandlingMethodsAudioNameAudio();
        }

        [AddListenerEvent]
        private void PlayFaultHandlingMethodsAudioNameAudio()
        {
            AudioFrameComponent.Instance.PlayEffectAudio(typicalAccidentData.faultHandlingMethodsAudioName);
        }

        /// <summary>
        /// For each operable entity, this shows it, saves its full material array, then replaces
        /// that array with a one-element array. The kept element is the material whose name
        /// contains the name of the entity's MeshOutline OutlineMaterial. It must be paired with
        /// InKindCancelHideMesh before running again, because the Clear here drops the earlier
        /// cache.
        /// </summary>
        [AddListenerEvent]
        private void InKindHideMesh()
        {
            currentOperationEntityMaterialTemp.Clear();
            for (int i = 0; i < currentOperationEntity.Count; i++)
            {
                //显示设备
                DisplayEntity(true, currentOperationEntity[i]);
                // Each operable entity needs both a MeshRenderer and a MeshOutline, or these
                // lookups fail.
                Material[] currentEntityMaterials =
                    GetEntity<MeshRenderer>(currentOperationEntity[i]).materials;
                //缓存
                currentOperationEntityMaterialTemp.Add(currentOperationEntity[i],
                    currentEntityMaterials);
                //隐藏
                Material[] currentEntityHideMaterials = new Material[1];
                string targetOutLineName =
                    GetEntity<MeshOutline>(currentOperationEntity[i]).OutlineMaterial.name;
                // When several slots match, the last one wins. When none matches, the single slot
                // stays null. Example: slots "Steel (Instance)" and "Outline (Instance)" with
                // outline material "Outline" leave only the second.
                for (int j = 0; j < currentEntityMaterials.Length; j++)
                {
                    // Contains is used instead of equality because Unity's instanced material
                    // copies carry a " (Instance)" suffix.
                    if (currentEntityMaterials[j].name.Contains(targetOutLineName))
                    {
                        currentEntityHideMaterials[0] = currentEntityMaterials[j];
                    }
                }

                GetEntity<MeshRenderer>(currentOperationEntity[i])
                    .materials = currentEntityHideMaterials;
            }
        }

        /// <summary>
        /// Restores the saved arrays and empties the cache, so an extra call does nothing. That is
        /// why every revert and ShowFrame can call it unconditionally.
        /// </summary>
        [AddListenerEvent]
        private void InKindCancelHideMesh()
        {
            foreach (var pair in currentOperationEntityMaterialTemp)
            {
                GetEntity<MeshRenderer>(pair.Key).materials = pair.Value;
            }

            currentOperationEntityMaterialTemp.Clear();
        }

        /// <summary>
        /// Makes "fm_77 3" operable by enabling its outline, collider, bounding box and
        /// interactable. It becomes the only current operable entity, and its mesh is hidden in
        /// InKind mode with the frame off. Click and touch are both wired to
        /// Accident1RotateToTarget. The cast throws InvalidCastException if the first interactable
        /// event's receiver is not an InteractableOnTouchReceiver.
        /// </summary>
        [AddListenerEvent]
        private void Accident1FaultHandlingMethods()
        {
            // The list is cleared before adding, so it holds only this step's entity for
            // InKindHideMesh and InKindRecovery.
            currentOperationEntity.Clear();
            PlayFaultHandlingMethodsAudioNameAudio();
            GetEntity<MeshOutline>("fm_77 3").enabled = true;
            GetEntity<BoxCollider>("fm_77 3").enabled = true;
            GetEntity<BoundingBox>("fm_77 3").enabled = true;
            GetEntity<Interactable>("fm_77 3").enabled = true;
            currentOperationEntity.Add("fm_77 3");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                // Runs after the entity is registered, because InKindHideMesh reads
                // currentOperationEntity.
                InKindHideMesh();
            }
            
            GetEntity<Interactable>("fm_77 3").OnClick.AddListener(Accident1RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_77 3").InteractableEvents[0].Receiver).OnTouchStart
                .AddListener(Accident1RotateToTarget);
        }

        /// <summary>
        /// Both listeners are removed before the task starts, so another click or touch cannot
        /// start a second rotation. The task name must match the one Accident1Revert deletes.
        /// Accident1ProcessingCompleted is passed as the follow-up.
        /// </summary>
        private void Accident1RotateToTarget()
        {
            Accident1ButtonRemove();
            AddTask("事故1旋转到目标位置", 0.01f, 45,
                delegate { }, Accident1ProcessingCompleted,
                delegate
                {
                    // Each step turns the entity by -1 degree about local Y. Accident1Revert sets
                    // the angle directly to (0, -45, 0) instead of stepping back.
                    GetEntity<EntityItem>("fm_77 3").transform.localEulerAngles -= new Vector3(0, 1f, 0);
                });
        }

        /// <summary>
        /// Disables interaction and unhooks both the click and touch routes, but leaves the outline
        /// on. The follow-up or InKindRecovery turns the outline off.
        /// </summary>
        private void Accident1ButtonRemove()
        {
            GetEntity<BoxCollider>("fm_77 3").enabled = false;
            GetEntity<BoundingBox>("fm_77 3").enabled = false;
            GetEntity<Interactable>("fm_77 3").enabled = false;
            
            GetEntity<Interactable>("fm_77 3").OnClick.RemoveListener(Accident1RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_77 3").InteractableEvents[0].Receiver)
                .OnTouchStart
                .RemoveListener(Accident1RotateToTarget);
        }

        /// <summary>
        /// In InKind mode with the frame off, this restores the reduced materials and hides the
        /// operable entity. It then clears the list, turns off the outline and shows the six listed
        /// entities.
        /// </summary>
        private void Accident1ProcessingCompleted()
        {
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindCancelHideMesh();
                for (int i = 0; i < currentOperationEntity.Count; i++)
                {
                    DisplayEntity(false, currentOperationEntity[i]);
                }
            }
            
            // Cleared in every mode here. In Accident2 and Accident3 the Clear sits inside the
            // InKind branch instead.
            currentOperationEntity.Clear();

            GetEntity<MeshOutline>("fm_77 3").enabled = false;

            DisplayEntity(true, "ColdWaterkuai", "Allcold5", "Allcold6",
                "Allcold7","Allcold8","Allcold9");
        }

        /// <summary>
        /// Resets the angle, removes interaction, restores materials, hides effects and the six
        /// entities, and deletes the rotation task. InKindCancelHideMesh runs before
        /// InKindRecovery. The list is cleared last, because InKindRecovery still needs its names
        /// to turn the outlines off.
        /// </summary>
        [AddListenerEvent]
        private void Accident1Revert()
        {
            GetEntity<EntityItem>("fm_77 3").transform.localEulerAngles = new Vector3(0, -45f, 0);
            Accident1ButtonRemove();
            SwitchDefaultMaterial();
            HideAbnormalPhenomenonEffect();
            DisplayEntity(false, "ColdWaterkuai", "Allcold5", "Allcold6",
                "Allcold7","Allcold8","Allcold9");

            DeleteTask("事故1旋转到目标位置");
            InKindCancelHideMesh();
            InKindRecovery();
            currentOperationEntity.Clear();
        }

        /// <summary>
        /// Prepares two entities, "fm_87" and "fm_60 1", and routes both to
        /// Accident2RotateToTarget, so acting on either starts the same single task. It also plays
        /// "tx9_2" with AnimSpeedProgress.Start, the same call Accident2Revert makes.
        /// </summary>
        [AddListenerEvent]
        private void Accident2FaultHandlingMethods()
        {
            PlayFaultHandlingMethodsAudioNameAudio();
            AnimatorControllerManager.Instance.PlayAnim("tx9_2", AnimSpeedProgress.Start);
            GetEntity<MeshOutline>("fm_87").enabled = true;
            GetEntity<BoxCollider>("fm_87").enabled = true;
            GetEntity<BoundingBox>("fm_87").enabled = true;
            GetEntity<Interactable>("fm_87").enabled = true;
            GetEntity<Interactable>("fm_87").OnClick.AddListener(Accident2RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_87").InteractableEvents[0].Receiver)
                .OnTouchStart
                .AddListener(Accident2RotateToTarget);

            GetEntity<MeshOutline>("fm_60 1").enabled = true;
            GetEntity<BoxCollider>("fm_60 1").enabled = true;
            GetEntity<BoundingBox>("fm_60 1").enabled = true;
            GetEntity<Interactable>("fm_60 1").enabled = true;
            GetEntity<Interactable>("fm_60 1").OnClick.AddListener(Accident2RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_60 1").InteractableEvents[0].Receiver)
                .OnTouchStart
                .AddListener(Accident2RotateToTarget);
            
            // Both entities are listed, so InKindHideMesh reduces both and the follow-up hides
            // both.
            currentOperationEntity.Clear();
            currentOperationEntity.Add("fm_87");
            currentOperationEntity.Add("fm_60 1");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindHideMesh();
            }
        }

        /// <summary>
        /// Removes interaction from both entities together, because either one could trigger the
        /// shared handler.
        /// </summary>
        private void Accident2ButtonRemove()
        {
            GetEntity<BoxCollider>("fm_87").enabled = false;
            GetEntity<BoundingBox>("fm_87").enabled = false;
            GetEntity<Interactable>("fm_87").enabled = false;
            GetEntity<Interactable>("fm_87").OnClick.RemoveListener(Accident2RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_87").InteractableEvents[0].Receiver)
                .OnTouchStart
                .RemoveListener(Accident2RotateToTarget);
            
            GetEntity<BoxCollider>("fm_60 1").enabled = false;
            GetEntity<BoundingBox>("fm_60 1").enabled = false;
            GetEntity<Interactable>("fm_60 1").enabled = false;
            GetEntity<Interactable>("fm_60 1").OnClick.RemoveListener(Accident2RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_60 1").InteractableEvents[0].Receiver)
                .OnTouchStart
                .RemoveListener(Accident2RotateToTarget);
        }

        /// <summary>
        /// Only "fm_60 1" turns, by -10 degrees about local Z per step. Accident2Revert resets it
        /// to zero.
        /// </summary>
        private void Accident2RotateToTarget()
        {
            Accident2ButtonRemove();
            
            AddTask("事故2旋转到目标位置", 0.01f, 72,
                delegate { }, Accident2ProcessingCompleted,
                delegate
                {
                    GetEntity<EntityItem>("fm_60 1").transform.localEulerAngles += new Vector3(0, 0, -10f);
                });
        }

        /// <summary>
        /// Async follow-up. It restores InKind meshes and turns outlines off, then waits 1 s,
        /// scales up "tx9_2" and plays its animation. It then waits 0.5 s and hides three entities
        /// in group "Accident2". Example: it captures 3, a revert raises the count to 4 during the
        /// first delay, so the method returns and "tx9_2" stays at zero scale.
        /// </summary>
        private async void Accident2ProcessingCompleted()
        {
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindCancelHideMesh();
                for (int i = 0; i < currentOperationEntity.Count; i++)
                {
                    DisplayEntity(false, currentOperationEntity[i]);
                }
                currentOperationEntity.Clear();
            }

            GetEntity<MeshOutline>("fm_87").enabled = false;
            GetEntity<MeshOutline>("fm_60 1").enabled = false;
            // Captured before the first await, so a revert at any point after this is detected.
            int revertCount = accident2RevertCount;
            await UniTask.Delay(TimeSpan.FromSeconds(1));
            if (revertCount != accident2RevertCount)
            {
                return;
            }
            GetEntity<EntityItem>("tx9_2").transform.localScale = Vector3.one;
            AnimatorControllerManager.Instance.PlayAnim("tx9_2");
            await UniTask.Delay(TimeSpan.FromSeconds(0.5f));
            if (revertCount != accident2RevertCount)
            {
                return;
            }
            //隐藏火焰效果
            DisplayEntity("Accident2", false, "tx9_1_1", "tx9_1_2", "tx9_1_3");
        }

        /// <summary>
        /// 还原fm_60和fm_87的材质，将tx9_2隐藏掉，fm_60和fm_87的状态回归default
        /// </summary>
        [AddListenerEvent]
        private void Accident2Revert()
        {
            // Incremented first, so a pending Accident2ProcessingCompleted sees the change at its
            // next check.
            accident2RevertCount++;
            GetEntity<EntityItem>("fm_60 1").transform.localEulerAngles = new Vector3(0, 0, 0);
            EntityReleaseProcess("Accident2");
            Accident2ButtonRemove();
            HideAbnormalPhenomenonEffect();
            SwitchDefaultMaterial();
            DeleteTask("事故2旋转到目标位置");
            // Zero scale is the counterpart of the Vector3.one the follow-up sets.
            GetEntity<EntityItem>("tx9_2").transform.localScale = new Vector3(0f, 0f, 0f);
            AnimatorControllerManager.Instance.PlayAnim("tx9_2", AnimSpeedProgress.Start);

            InKindCancelHideMesh();
            InKindRecovery();
        }

        /// <summary>
        /// Same setup as the other accidents, for the single entity "bsfm_10_fm_77".
        /// </summary>
        [AddListenerEvent]
        private void Accident3FaultHandlingMethods()
        {
            PlayFaultHandlingMethodsAudioNameAudio();
            GetEntity<MeshOutline>("bsfm_10_fm_77").enabled = true;
            GetEntity<BoxCollider>("bsfm_10_fm_77").enabled = true;
            GetEntity<BoundingBox>("bsfm_10_fm_77").enabled = true;
            GetEntity<Interactable>("bsfm_10_fm_77").enabled = true;
            GetEntity<Interactable>("bsfm_10_fm_77").OnClick.AddListener(Accident3RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("bsfm_10_fm_77").InteractableEvents[0].Receiver)
                .OnTouchStart
                .AddListener(Accident3RotateToTarget);
            
            currentOperationEntity.Clear();
            currentOperationEntity.Add("bsfm_10_fm_77");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindHideMesh();
            }
        }

        private void Accident3ButtonRemove()
        {
            GetEntity<BoxCollider>("bsfm_10_fm_77").enabled = false;
            GetEntity<BoundingBox>("bsfm_10_fm_77").enabled = false;
            GetEntity<Interactable>("bsfm_10_fm_77").enabled = false;
            GetEntity<Interactable>("bsfm_10_fm_77").OnClick.RemoveListener(Accident3RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("bsfm_10_fm_77").InteractableEvents[0].Receiver)
                .OnTouchStart
                .RemoveListener(Accident3RotateToTarget);
        }

        /// <summary>
        /// Starts the rotation task after unhooking input. Accident3ProcessingCompleted is passed
        /// as the follow-up in the same position the other accidents use.
        /// </summary>
        private void Accident3RotateToTarget()
        {
            Accident3ButtonRemove();

            AddTask("事故3旋转到目标位置", 0.01f, 45,
                delegate { }, Accident3ProcessingCompleted,
                delegate
                {
                    // Adds -2 degrees to the world Z angle, while Accident3Revert writes local
                    // angles. The two agree only when the parent has no rotation.
                    GetEntity<EntityItem>("bsfm_10_fm_77").transform.eulerAngles += new Vector3(0, 0, -2f);
                });
        }

        /// <summary>
        /// After the InKind cleanup and outline shutoff, this shows "tx12_1" and starts a named
        /// task. That task's second delegate hides "tx10_3" and chains a further task that hides
        /// "tx10_2" and "tx12_1".
        /// </summary>
        private void Accident3ProcessingCompleted()
        {
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindCancelHideMesh();
                for (int i = 0; i < currentOperationEntity.Count; i++)
                {
                    DisplayEntity(false, currentOperationEntity[i]);
                }
                currentOperationEntity.Clear();
            }
            
            GetEntity<MeshOutline>("bsfm_10_fm_77").enabled = false;

            DisplayEntity("Accident3", true, "tx12_1");
            AddTask("事故3tx10_3消失", 3, 1,
                delegate { },
                delegate
                {
                    DisplayEntity("Accident3", false, "tx10_3");
                    Accident3Tx10_2AndTx12_1Hide();
                }, delegate { });
        }

        /// <summary>
        /// Second link of the chain. Its task name is one of the three Accident3Revert deletes.
        /// </summary>
        private void Accident3Tx10_2AndTx12_1Hide()
        {
            AddTask("事故3tx10_2和tx12_1消失", 3, 1,
                delegate { },
                delegate
                {
                    DisplayEntity("Accident3", false, "tx10_2", "tx12_1");
                }, delegate { });
        }

        /// <summary>
        /// Deletes all three task names this accident can create, along with resetting rotation,
        /// interaction, materials, effects and parents.
        /// </summary>
        [AddListenerEvent]
        private void Accident3Revert()
        {
            GetEntity<EntityItem>("bsfm_10_fm_77").transform.localEulerAngles = new Vector3(0, 0, 0);
            EntityReleaseProcess("Accident3");
            Accident3ButtonRemove();
            SwitchDefaultMaterial();
            HideAbnormalPhenomenonEffect();
            DeleteTask("事故3旋转到目标位置");
            DeleteTask("事故3tx10_3消失");
            DeleteTask("事故3tx10_2和tx12_1消失");

            InKindCancelHideMesh();
            InKindRecovery();
        }

        /// <summary>
        /// First of four chained steps: fm_65, then fm_58, then fm_69, then fm_60. Each follow-up
        /// cleans up the current entity and sets up the next, which refills currentOperationEntity.
        /// </summary>
        [AddListenerEvent]
        private void Accident4FaultHandlingMethods()
        {
            PlayFaultHandlingMethodsAudioNameAudio();

            GetEntity<MeshOutline>("fm_65").enabled = true;
            GetEntity<BoxCollider>("fm_65").enabled = true;
            GetEntity<BoundingBox>("fm_65").enabled = true;
            GetEntity<Interactable>("fm_65").enabled = true;
            GetEntity<Interactable>("fm_65").OnClick.AddListener(Accident4Fm_65RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_65").InteractableEvents[0].Receiver)
                .OnTouchStart
                .AddListener(Accident4Fm_65RotateToTarget);
            currentOperationEntity.Clear();
            currentOperationEntity.Add("fm_65");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindHideMesh();
            }
        }

        private void Accident4Fm_65RotateToTarget()
        {
            Accident4Fm_65ButtonRemove();
            // The inline follow-up restores the InKind mesh and turns off the outline before
            // AccidentFm_58 runs. The order matters, because AccidentFm_58 clears and refills
            // currentOperationEntity.
            AddTask("事故4fm_65旋转到指定位置", 0.01f, 72,
                delegate { },
                delegate
                {
                    //下一套设备
                    if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                        !isShowFrame)
                    {
                        InKindCancelHideMesh();
                        for (int i = 0; i < currentOperationEntity.Count; i++)
                        {
                            DisplayEntity(false, currentOperationEntity[i]);
                        }
                        currentOperationEntity.Clear();
                    }
                    GetEntity<MeshOutline>("fm_65").enabled = false;
                    AccidentFm_58();
                    Accident4Fm_65RotateToTargetEffect();
                },
                delegate
                {
                    // Turns "fm_65" by +10 degrees about local Z per step; Accident4Revert sets it
                    // back to zero.
                    GetEntity<EntityItem>("fm_65").transform.localEulerAngles += new Vector3(0, 0, 10f);
                });
        }

        /// <summary>
        /// Hides the listed entities in group "Accident4". Several of them appear again in
        /// Accident4Fm_60RotateToTargetEffect.
        /// </summary>
        private void Accident4Fm_65RotateToTargetEffect()
        {
            DisplayEntity("Accident4", false, "Allhot10", "tx4_1", "Allhot16", "Allhot18", "Allhot26", "Allhot20",
                "Allhot21", "Allhot22",
                "Allhot23", "Allhot24", "Allhot25", "Allhot27", "Allhot28", "AllhotWeiqi1", "tx11");
        }

        private void Accident4Fm_65ButtonRemove()
        {
            GetEntity<BoxCollider>("fm_65").enabled = false;
            GetEntity<BoundingBox>("fm_65").enabled = false;
            GetEntity<Interactable>("fm_65").enabled = false;
            GetEntity<Interactable>("fm_65").OnClick.RemoveListener(Accident4Fm_65RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_65").InteractableEvents[0].Receiver)
                .OnTouchStart
                .RemoveListener(Accident4Fm_65RotateToTarget);
        }
        
        /// <summary>
        /// Second step. It wires "fm_58" the same way and makes it the only operable entity.
        /// </summary>
        private void AccidentFm_58()
        {
            GetEntity<MeshOutline>("fm_58").enabled = true;
            GetEntity<BoxCollider>("fm_58").enabled = true;
            GetEntity<BoundingBox>("fm_58").enabled = true;
            GetEntity<Interactable>("fm_58").enabled = true;
            GetEntity<Interactable>("fm_58").OnClick.AddListener(AccidentFm_58RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_58").InteractableEvents[0].Receiver)
                .OnTouchStart.AddListener(AccidentFm_58RotateToTarget);
            currentOperationEntity.Clear();
            currentOperationEntity.Add("fm_58");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindHideMesh();
            }
        }

        private void Accident4Fm_58ButtonRemove()
        {
            GetEntity<BoxCollider>("fm_58").enabled = false;
            GetEntity<BoundingBox>("fm_58").enabled = false;
            GetEntity<Interactable>("fm_58").enabled = false;
            GetEntity<Interactable>("fm_58").OnClick.RemoveListener(AccidentFm_58RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_58").InteractableEvents[0].Receiver)
                .OnTouchStart.RemoveListener(AccidentFm_58RotateToTarget);
        }

        /// <summary>
        /// This task is registered under the fm_65 step's task name, so removing this rotation by
        /// name requires that name.
        /// </summary>
        private void AccidentFm_58RotateToTarget()
        {
            Accident4Fm_58ButtonRemove();
            
            AddTask("事故4fm_65旋转到指定位置", 0.01f, 72,
                delegate { },
                Accident4Fm_69,
                delegate
                {
                    GetEntity<EntityItem>("fm_58").transform.localEulerAngles += new Vector3(0, 0, 10f);
                });
        }
        
        /// <summary>
        /// Follow-up of the fm_58 step. It cleans up "fm_58", then makes "fm_69" operable.
        /// </summary>
        private void Accident4Fm_69()
        {
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindCancelHideMesh();
                for (int i = 0; i < currentOperationEntity.Count; i++)
                {
                    DisplayEntity(false, currentOperationEntity[i]);
                }
                currentOperationEntity.Clear();
            }
            GetEntity<MeshOutline>("fm_58").enabled = false;
            GetEntity<MeshOutline>("fm_69").enabled = true;
            GetEntity<BoxCollider>("fm_69").enabled = true;
            GetEntity<BoundingBox>("fm_69").enabled = true;
            GetEntity<Interactable>("fm_69").enabled = true;
            GetEntity<Interactable>("fm_69").OnClick.AddListener(Accident4Fm_69RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_69").InteractableEvents[0].Receiver)
                .OnTouchStart
                .AddListener(Accident4Fm_69RotateToTarget);
            // This unconditional Clear covers the modes where the InKind branch above was skipped.
            currentOperationEntity.Clear();
            currentOperationEntity.Add("fm_69");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindHideMesh();
            }
        }
        
        private void Accident4Fm_69ButtonRemove()
        {
            GetEntity<BoxCollider>("fm_69").enabled = false;
            GetEntity<BoundingBox>("fm_69").enabled = false;
            GetEntity<Interactable>("fm_69").enabled = false;
            GetEntity<Interactable>("fm_69").OnClick.RemoveListener(Accident4Fm_69RotateToTarget); 
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_69").InteractableEvents[0].Receiver)
                .OnTouchStart.RemoveListener(Accident4Fm_69RotateToTarget);
        }

        /// <summary>
        /// Turns "fm_69" by -10 degrees about local Z per step. The follow-up cleans up, sets up
        /// "fm_60" and shows the fm_69 effect entities.
        /// </summary>
        private void Accident4Fm_69RotateToTarget()
        {
            Accident4Fm_69ButtonRemove();
                
            AddTask("事故4fm_69旋转到指定位置", 0.01f, 72,
                delegate { },
                delegate
                {
                    if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                        !isShowFrame)
                    {
                        InKindCancelHideMesh();
                        for (int i = 0; i < currentOperationEntity.Count; i++)
                        {
                            DisplayEntity(false, currentOperationEntity[i]);
                        }
                        currentOperationEntity.Clear();
                    }
                    GetEntity<MeshOutline>("fm_69").enabled = false;
                    Accident4Fm_60();
                    Accident4Fm_69RotateToTargetEffect();
                },
                delegate
                {
                    GetEntity<EntityItem>("fm_69").transform.localEulerAngles += new Vector3(0, 0, -10f);
                });
        }

        private void Accident4Fm_69RotateToTargetEffect()
        {
            DisplayEntity("Accident4", true, "Allhot8", "Allhot9", "tx3_1");
        }
        
        /// <summary>
        /// Last step. It makes "fm_60" operable.
        /// </summary>
        private void Accident4Fm_60()
        {
            GetEntity<MeshOutline>("fm_60").enabled = true;
            GetEntity<BoxCollider>("fm_60").enabled = true;
            GetEntity<BoundingBox>("fm_60").enabled = true;
            GetEntity<Interactable>("fm_60").enabled = true;
            GetEntity<Interactable>("fm_60").OnClick.AddListener(Accident4Fm_60RotateToTarget);
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_60").InteractableEvents[0].Receiver)
                .OnTouchStart
                .AddListener(Accident4Fm_60RotateToTarget);
            currentOperationEntity.Clear();
            currentOperationEntity.Add("fm_60");
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindHideMesh();
            }
        }
        
        private void Accident4Fm_60ButtonRemove()
        {
            GetEntity<BoxCollider>("fm_60").enabled = false;
            GetEntity<BoundingBox>("fm_60").enabled = false;
            GetEntity<Interactable>("fm_60").enabled = false;
            GetEntity<Interactable>("fm_60").OnClick.RemoveListener(Accident4Fm_60RotateToTarget); 
            ((InteractableOnTouchReceiver) GetEntity<Interactable>("fm_60").InteractableEvents[0].Receiver)
                .OnTouchStart.RemoveListener(Accident4Fm_60RotateToTarget);
        }

        private void Accident4Fm_60RotateToTarget()
        {
            Accident4Fm_60ButtonRemove();
            
            // Accident4Fm_60RotateToTargetEffect is passed as the follow-up and ends the chain.
            AddTask("事故4fm_60旋转到指定位置", 0.01f, 72,
                delegate { },
                Accident4Fm_60RotateToTargetEffect,
                delegate
                {
                    GetEntity<EntityItem>("fm_60").transform.localEulerAngles += new Vector3(0, 0, -10f);
                });
        }

        /// <summary>
        /// Ends the chain. After cleanup it turns the outline off and shows entities, many of which
        /// the fm_65 effect had hidden, such as "Allhot20" through "Allhot28".
        /// </summary>
        private void Accident4Fm_60RotateToTargetEffect()
        {
            if (ListenerFrameComponent.Instance.modelSelect.GetOperationModel() == OperationModel.InKind &&
                !isShowFrame)
            {
                InKindCancelHideMesh();
                for (int i = 0; i < currentOperationEntity.Count; i++)
                {
                    DisplayEntity(false, currentOperationEntity[i]);
                }
                currentOperationEntity.Clear();
            }
            GetEntity<MeshOutline>("fm_60").enabled = false;
            DisplayEntity("Accident4", true, "Allhot15", "Allhot17", "Allhot20", "Allhot21", "Allhot22", "Allhot23", "Allhot24",
                "Allhot25", "Allhot26", "Allhot27", "Allhot28", "AllhotWeiqi1");
        }

        /// <summary>
        /// 还原fm_58和fm_65 fm_69 fm_60的材质，将tx4_1 Allhot隐藏掉
        /// </summary>
        [AddListenerEvent]
        private void Accident4Revert()
        {
            // Zeroes all four rotations and removes the listeners of every step, including steps
            // not yet reached, because UnityEvent.RemoveListener ignores absent listeners. It then
            // restores materials, releases the group, hides effects and deletes the task names.
            // InKindCancelHideMesh runs before InKindRecovery.
            GetEntity<EntityItem>("fm_65").transform.localEulerAngles = new Vector3(0, 0, 0);
            GetEntity<EntityItem>("fm_58").transform.localEulerAngles = new Vector3(0, 0, 0);
            GetEntity<EntityItem>("fm_69").transform.localEulerAngles = new Vector3(0, 0, 0);
            GetEntity<EntityItem>("fm_60").transform.localEulerAngles = new Vector3(0, 0, 0);
            Accident4Fm_65ButtonRemove();
            Accident4Fm_58ButtonRemove();
            Accident4Fm_69ButtonRemove();
            Accident4Fm_60ButtonRemove();
            SwitchDefaultMaterial();
            EntityReleaseProcess("Accident4");
            HideAbnormalPhenomenonEffect();
            DeleteTask("事故4fm_65旋转到指定位置");
            DeleteTask("事故4fm_60旋转到指定位置");
            DeleteTask("事故4fm_69旋转到指定位置");
            DeleteTask("事故4fm_58旋转到指定位置");
            DeleteTask("事故4tx10_3消失");
            DeleteTask("事故4tx10_2和tx12_1和tx4_1消失");
            InKindCancelHideMesh();
            InKindRecovery();
        }
}
