/*
 * Plays sound effects through one shared AudioSource that is made lazily and made again on a new
 * game object whenever it is missing; each id plays as a one-shot clip built from the id's name.
 */
using TOS;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects: AudioController.sfx.Play(id).
/// </summary>
public class AudioController
{
    static AudioController _sfx;
    AudioSource _source;

    public static AudioController sfx
    {
        get
        {
            if (_sfx == null || _sfx._source == null)
                _sfx = new AudioController { _source = new GameObject("AudioController").AddComponent<AudioSource>() };
            return _sfx;
        }
    }

    public void Play(SfxId id)
    {
        _source.PlayOneShot(new AudioClip(id.ToString()));
    }
}
