using UnityEngine;

/// <summary>
/// Plays sound clips from the resources through one audio source.
/// </summary>
public class AudioPlayer
{
	AudioSource m_source;

	public static AudioPlayer Builder ()
	{
		return Singleton<AudioPlayer>.GetSingleton ();
	}

	public void PlayAudio (string path, float volume = 1)
	{
		AudioClip clip = ResourcesManager.Load<AudioClip> (path);
		if (clip == null) {
			return;
		}
		if (m_source == null) {
			m_source = new GameObject ("AudioPlayer").AddComponent<AudioSource> ();
		}
		m_source.PlayOneShot (clip, volume);
	}
}
