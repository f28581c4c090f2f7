using UnityEngine;

/// <summary>
/// Persistent singleton that plays the sounds under Resources/Sounds while the user's sound is on.
/// </summary>
public class SFXManager : MonoBehaviour
{
	public static SFXManager instance = null;

	private AudioSource audioSource;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		if (FindObjectsOfType<SFXManager> ().Length > 1) {
			Destroy (gameObject);
			return;
		}

		if (!instance) {
			instance = this;
		}

		audioSource = GetComponent<AudioSource> ();
	}

	public void PlaySound (string soundName)
	{
		if (GAME.instance.user.isSoundEnabled) {
			audioSource.PlayOneShot (Resources.Load<AudioClip> ("Sounds/" + soundName));
		}
	}
}
