// Stand-in for Unity's AudioClip and AudioSource (Unity engine, no sound device): playing logs the clip.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }
}
