// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource. No sound: a source only keeps its state.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		bool m_Playing;

		// A new clip stops the one playing.
		public AudioClip clip
		{
			get { return m_Clip; }
			set
			{
				if(value != m_Clip)
					m_Playing = false;
				m_Clip = value;
			}
		}

		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = m_Clip != null; }
		public void Pause() { m_Playing = false; }
		public void Stop() { m_Playing = false; }

		// A one-shot sound effect: heard, not kept.
		public void PlayOneShot(AudioClip clip) { }
	}
}
