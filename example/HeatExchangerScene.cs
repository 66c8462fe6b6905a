/*
 * Builds the training scene in code and then starts it. A new scene gets a Framework object with
 * the listener, audio and animator managers, a QR code manager, and the scene components along
 * with the material and clips they need. After that, one object is created per window type in
 * Windows. Once everything is in place, the scene starts at the first window and the player loop
 * runs until idle.
 */
using System;
using DltFramework;
using QRCodeSample;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's part: loads the training scene as the scene file would, then starts it.
/// </summary>
public static class HeatExchangerScene
{
    /// <summary>The windows, in scene order; the first is the start window.</summary>
    public static readonly Type[] Windows =
    {
        typeof(ModelSelect), typeof(MainMenu), typeof(NormalRun),
        typeof(ParallelFlowOperationOfTubularHeatExchangers), typeof(ReverseFlowOperationOfTubularHeatExchangers),
        typeof(NormalOperationOfCasingHeatExchanger), typeof(NormalOperationOfPlateHeatExchanger),
        typeof(ParallelFlowAndPlateHeatExchangerSeriesOperationOfTubularHeatExchangers),
        typeof(SeriesOperationOfReverseFlowAndPlateHeatExchangersInTubeAndTubeHeatExchangers),
        typeof(ParallelOperationOfParallelFlowAndPlateHeatExchangersInTubularHeatExchangers),
        typeof(ParallelOperationOfReverseFlowAndPlateHeatExchangersInTubularHeatExchangers),
        typeof(DeviceOperation), typeof(ScanQRCodeTips)
    };

    public static void Load()
    {
        SceneManager.NewScene();
        GameObject framework = new GameObject("Framework");
        framework.AddComponent<ListenerFrameComponent>();
        framework.AddComponent<AudioFrameComponent>();
        framework.AddComponent<AnimatorControllerManager>();
        new GameObject("QRCodesManager").AddComponent<QRCodesManager>();

        // One Material instance is handed to both device scene components, so a change made to it
        // through either one is seen by the other.
        Material transparentMaterial = new Material { name = "Transparent" };
        new GameObject("NormalRunDevice").AddComponent<NormalRunDeviceSceneComponent>().transparentMaterial = transparentMaterial;
        new GameObject("TypicalAccidentOperation").AddComponent<TypicalAccidentOperationSceneComponent>().transparentMaterial = transparentMaterial;
        new GameObject("DeviceToolTip").AddComponent<DeviceToolTipSceneComponent>();
        ButtonAudioSceneComponent buttonAudio = new GameObject("ButtonAudio").AddComponent<ButtonAudioSceneComponent>();
        buttonAudio.buttonPressAudio = new AudioClip { name = "MRTK_ButtonPress" };
        buttonAudio.buttonUnpressAudio = new AudioClip { name = "MRTK_ButtonUnpress" };
        new GameObject("ScanQRCode").AddComponent<ScanQRCodeSceneComponent>();

        foreach (Type window in Windows)
        {
            // Each window object is named after its type's short name, so ShownViews and lookups
            // by name see, for example, "ModelSelect".
            new GameObject(window.Name).AddComponent(window);
        }

        // Windows[0] is ModelSelect, so the mode choice is the first window shown.
        SceneFrameComponent.StartScene(Windows[0]);
        PlayerLoop.RunUntilIdle();
    }
}
