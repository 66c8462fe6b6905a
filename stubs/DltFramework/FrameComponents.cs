// Stand-in for DltFramework's audio, animation, file and runtime parts (the framework is not served by any
// registry). Audio and animation are plain stand-ins that log what they are asked to do; files are real.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace DltFramework
{
    /// <summary>The narration channel.</summary>
    public class AudioFrameComponent : MonoBehaviour
    {
        public static AudioFrameComponent Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void PlayEffectAudio(string audioName)
        {
            Debug.Log("audio: " + audioName);
        }
    }

    public enum AnimSpeedProgress
    {
        None,
        Start,
        End
    }

    public class AnimatorControllerManager : MonoBehaviour
    {
        public static AnimatorControllerManager Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void PlayAnim(string animName, AnimSpeedProgress animSpeedProgress = AnimSpeedProgress.None)
        {
            Debug.Log("anim: " + animName + " " + animSpeedProgress);
        }
    }

    public static class FileOperationComponent
    {
        public static void SaveTextToLoad(string path, string fileName, string text)
        {
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, fileName), text, new UTF8Encoding(false));
        }

        public static string GetTextToLoad(string path, string fileName)
        {
            string filePath = Path.Combine(path, fileName);
            if (!File.Exists(filePath))
            {
                Debug.LogError("file not found: " + filePath);
                throw new FileNotFoundException("file not found: " + filePath, filePath);
            }

            return File.ReadAllText(filePath, Encoding.UTF8);
        }
    }

    public static class RuntimeGlobal
    {
        /// <summary>The device's storage folder; the setting DEVICE_STORAGE_PATH points it at this machine.</summary>
        public static string GetDeviceStoragePath(bool read = false)
        {
            return Environment.GetEnvironmentVariable("DEVICE_STORAGE_PATH") ?? "./DeviceStorage";
        }
    }

    /// <summary>Scene start and end, as the framework runs them when Unity loads and unloads the scene.</summary>
    public static class SceneFrameComponent
    {
        public static void StartScene(Type startView)
        {
            ListenerFrameComponent.Instance.RegisterEvents(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
                .Where(c => c is SceneComponent || c is BaseWindow));
            foreach (SceneComponent sceneComponent in UnityEngine.Object.FindObjectsOfType<SceneComponent>())
            {
                sceneComponent.StartComponent();
            }

            foreach (BaseWindow window in UnityEngine.Object.FindObjectsOfType<BaseWindow>())
            {
                window.StartView(window.GetType() == startView);
            }
        }

        public static void EndScene()
        {
            foreach (SceneComponent sceneComponent in UnityEngine.Object.FindObjectsOfType<SceneComponent>())
            {
                sceneComponent.EndComponent();
            }
        }
    }
}
