// Stand-in for Unity's AudioSource (the engine is not here): no sound; keeps clip, loop, volume and whether it plays.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
