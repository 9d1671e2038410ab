/*
 * Central audio service. PlayAudio looks up a registered clip, routes it to the mixer group for
 * its category and plays it on an AudioSpawn taken from audioPool. Two dictionaries hold one spawn
 * per soundscape key and one per music key, so later calls fade existing tracks in or out instead
 * of spawning duplicates. PreventSoundscapeCalls makes the soundscape calls, and the per-frame
 * crossfade check in Update, do nothing while a main menu exists and navigation is outside the
 * game states. Awake must run before any play call, because it publishes Instance and initialises
 * the pool.
 */
using Synobex;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

using Random = UnityEngine.Random;

public class AudioControlU5 : MonoBehaviour
{
    /// <summary>
    /// Every AudioSpawn comes from this pool. Mute and FadeOutAllSoundscape cast each of its
    /// spawned objects to AudioSpawn.
    /// </summary>
    public SpawnPool audioPool;
    /// <summary>
    /// Counts registrations and is only ever incremented, so only the first AudioControlU5 to wake
    /// sets Instance.
    /// </summary>
    static int initCount;

    public AudioMixer audioMixer;
    public AudioMixerSnapshot snapShot_MainMenu;
    public AudioMixerSnapshot snapShot_Game;
    public AudioMixerSnapshot snapShot_AudioLog;
    public AudioMixerSnapshot snapShot_EndAnimatic;
    public AudioMixerGroup Master;
    public AudioMixerGroup Music;
    public AudioMixerGroup SoundFx_Environment;
    public AudioMixerGroup SoundFx_Robot;
    public AudioMixerGroup SoundFX_Puzzle;
    public AudioMixerGroup SoundScape;
    public AudioMixerGroup AudioLog;
    public AudioMixerGroup SoundFx_Creatures;
    public AudioMixerGroup SoundFx_UI;

    /// <summary>
    /// Singleton that AudioBridge uses for every call; it stays null until Awake.
    /// </summary>
    static internal AudioControlU5 Instance = null;

    /// <summary>
    /// Holds one tracked spawn per soundscape key. An entry is removed as soon as a fade-out is
    /// requested for it, so PlaySoundScape no longer finds the fading track, and a new call with
    /// the same key spawns a fresh one.
    /// </summary>
    private Dictionary<Synobex.AudioSoundscape, Synobex.AudioSpawn> playingSoundscape = new Dictionary<Synobex.AudioSoundscape, Synobex.AudioSpawn>();
    /// <summary>
    /// Music spawns are kept for reuse and never removed here, so replaying a key restarts or fades
    /// in the same spawn.
    /// </summary>
    private Dictionary<AudioMusic, AudioSpawn> musicChannels = new Dictionary<AudioMusic, AudioSpawn>();

    /// <summary>
    /// A later instance only logs a warning and leaves Instance on the first one.
    /// </summary>
    void SetInstance()
    {
        if (initCount > 0)
        {
            Logger.Warning("Registering Audio Control Singleton");
            return;
        }

        initCount++;
        Instance = this;
    }

    void Awake()
    {
        // Instance is set before the pool is initialised; PlayAudio needs both.
        SetInstance();
        audioPool.MyInit();
    }

    /// <summary>
    /// Current mute state. PlayAudio applies it to each new spawn, so later sounds match it.
    /// </summary>
    bool isMute;

    internal void Mute(bool value)
    {
        // Asking for the state it already has does no work.
        if (isMute == value)
        {
            return;
        }

        isMute = value;

        // Only spawns currently out of the pool are muted here; later ones pick up isMute in
        // PlayAudio.
        List<Spawnable> list = audioPool.GetSpawnedObjects();

        foreach (AudioSpawn spawn in list)
        {
            spawn.audioSource.mute = isMute;
        }
    }

    void Update()
    {
        // When PreventSoundscapeCalls returns true, no crossfade check runs this frame.
        bool runSoundscape = PreventSoundscapeCalls();
        if (runSoundscape)
        {
            return;
        }

        //make sure there is no overlapping
        CrossfadeSoundscape();
    }

    /// <summary>
    /// Restarts one soundscape whose tracked spawn has started fading out, for example a
    /// non-looping track that AudioSpawn began fading near its end. A new spawn fades in and
    /// replaces the entry. Entries that are inactive, stopped or not soundscapes are logged here
    /// and pruned by CleanUpList.
    /// </summary>
    void CrossfadeSoundscape()
    {
        if (playingSoundscape.Count == 0)
        {
            return;
        }

        bool cleanUpList = false;
        AudioSoundscape fadeDone = AudioSoundscape.None;

        foreach (KeyValuePair<AudioSoundscape, AudioSpawn> pair in playingSoundscape)
        {
            if (!pair.Value.IsActive)
            {
                Logger.Error("SOUNDSCAPE ERROR 01");
                cleanUpList = true;
                continue;
            }

            if (!pair.Value.IsPlaying())
            {
                Logger.Error("SOUNDSCAPE ERROR 02");
                cleanUpList = true;
                continue;
            }

            if (pair.Value.GetCategory() != AudioCategories.SoundScapes)
            {
                Logger.Error("SOUNDSCAPE ERROR 03");
                cleanUpList = true;
                continue;
            }

            if (pair.Value.isFadingOut)
            {
                fadeDone = pair.Key;
                // Only the first fading entry is handled per frame; any others are found on later
                // frames.
                break;
            }
        }

        if (fadeDone != AudioSoundscape.None)
        {
            Logger.Info("SOUNDSCAPE CROSSFADE " + fadeDone);

            // The dictionary is changed only after the loop, because changing it while it is being
            // enumerated can throw.
            AudioSpawn spawn = PlayAudio(fadeDone);
            // FadeIn with no argument uses the clip data's own fadeIn length.
            spawn.FadeIn();
            playingSoundscape[fadeDone] = spawn;
        }

        if (cleanUpList)
        {
            CleanUpList();
        }
    }

    /// <summary>
    /// Collects the keys first and removes them after the loop, because removing from a Dictionary
    /// inside its foreach throws. It applies the same three tests as CrossfadeSoundscape.
    /// </summary>
    void CleanUpList()
    {
        List<AudioSoundscape> keysToRemove = new List<AudioSoundscape>();

        //get which ones to remove
        foreach (KeyValuePair<AudioSoundscape, AudioSpawn> pair in playingSoundscape)
        {
            if (!pair.Value.IsActive)
            {
                keysToRemove.Add(pair.Key);
                continue;
            }

            if (!pair.Value.IsPlaying())
            {
                keysToRemove.Add(pair.Key);
                continue;
            }

            if (pair.Value.GetCategory() != AudioCategories.SoundScapes)
            {
                keysToRemove.Add(pair.Key);
                continue;
            }
        }

        if (keysToRemove.Count > 0)
        {
            Logger.Error("SOUNDSCAPE ERROR 04");

            for (int i = 0; i < keysToRemove.Count; i++)
            {
                Logger.Error("Removing soundcape " + keysToRemove[i]);
                playingSoundscape.Remove(keysToRemove[i]);
            }
        }
    }

    /// <summary>
    /// Returns true, meaning skip, only when a main menu exists and navigation is not Game,
    /// GameMenu or GameRespawn. Without a main menu it always returns false.
    /// </summary>
    bool PreventSoundscapeCalls()
    {
        if (Globals.HasMainMenu)
        {
            CurrentNavigation nav = MenuManager.Instance.currentNavigation;
            if (nav == CurrentNavigation.Game || nav == CurrentNavigation.GameMenu || nav == CurrentNavigation.GameRespawn)
            {
                //it's fine let's go
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Fades a soundscape in over duration seconds unless its tracked spawn can be reused. A track
    /// that is fading out is faded back in, and a track already playing the same soundscape id is
    /// left alone. In every other case a new track is spawned and replaces the entry.
    /// </summary>
    internal void PlaySoundScape(AudioSoundscape soundScape, float duration)
    {
        bool runSoundscape = PreventSoundscapeCalls();
        if (runSoundscape)
        {
            return;
        }

        Logger.Info(">>>>>>>>> PLAY" + soundScape);

        if (duration == 0)
        {
            Logger.Error("Fade in duration should never be zero!");
            duration = 4;
        }

        if (playingSoundscape.ContainsKey(soundScape))
        {
            AudioSpawn existing = playingSoundscape[soundScape];
            if (existing.IsActive)
            {
                Logger.Info("Active");

                if (existing.isFadingOut)
                {
                    Logger.Info("On its way out... fade it back! " + soundScape);
                    // FadeIn returns false when the spawn is inactive or a non-looping clip has
                    // too little time left. The code then falls through and spawns a new track.
                    if (existing.FadeIn(duration))
                    {
                        return;
                    }

                }
                else
                {
                    Logger.Info("Audio already in use in pool! Name: " + existing.ClipName());

                    // The key alone does not prove that the spawn still plays this soundscape, so
                    // the category and the id (the enum value converted to int) are compared as
                    // well.
                    if (existing.GetCategory() == AudioCategories.SoundScapes &&
                        existing.GetId() == Convert.ToInt32(soundScape))
                    {
                        Logger.Info("Already playing! " + soundScape);
                        return;
                    }
                }
            }
        }


        Logger.Info("Spawn a new track!");
        AudioSpawn track = PlayAudio(soundScape);

        // PlayAudio has already started playback. The volume is forced to 0 so that FadeIn ramps
        // from silence up to the clip data volume over duration.
        track.SetVolume(0);
        track.FadeIn(duration);

        if (playingSoundscape.ContainsKey(soundScape))
        {
            playingSoundscape[soundScape] = track;
        }
        else
        {
            playingSoundscape.Add(soundScape, track);
        }
    }

    /// <summary>
    /// Requests the fade-out and stops tracking the key at once. CrossfadeSoundscape therefore
    /// won't restart it, and PlaySoundScape with the same key spawns a new track.
    /// </summary>
    internal void FadeOutSoundscape(AudioSoundscape music, float duration)
    {
        bool runSoundscape = PreventSoundscapeCalls();
        if (runSoundscape)
        {
            return;
        }

        if (playingSoundscape.ContainsKey(music))
        {
            AudioSpawn track = playingSoundscape[music];
            track.RequestFadeOut(duration);
            playingSoundscape.Remove(music);

            Logger.Info(">>>>>>>>> REQUEST FADE OUT " + music);
        }
    }

    /// <summary>
    /// Works like FadeOutSoundscape with a fixed 0.1 s fade.
    /// </summary>
    internal void StopSoundScape(AudioSoundscape music)
    {
        bool runSoundscape = PreventSoundscapeCalls();
        if (runSoundscape)
        {
            return;
        }

        if (playingSoundscape.ContainsKey(music))
        {
            AudioSpawn track = playingSoundscape[music];
            track.RequestFadeOut(.1f);
            playingSoundscape.Remove(music);

            Logger.Info(">>>>>>>>> STOP SOUNDSCAPE " + music);
        }
    }

    /// <summary>
    /// Keeps only the soundscapes whose spawn id matches filter1 and quickly fades out every other
    /// one. The first pass handles tracked entries, comparing the spawn's id rather than the key.
    /// FadeOutAllSoundscape then catches untracked soundscape spawns still in the pool, without
    /// clearing the dictionary. The return value says whether filter1 is still tracked: with A and
    /// B tracked and filter A, B fades out and true is returned; with only B tracked, false is
    /// returned.
    /// </summary>
    internal bool CleanUpSoundscapeDict(AudioSoundscape filter1)
    {
        int idFilter = Convert.ToInt32(filter1);

        List<AudioSoundscape> keysToRemove = new List<AudioSoundscape>();
        foreach (KeyValuePair<AudioSoundscape, AudioSpawn> pair in playingSoundscape)
        {
            int id = pair.Value.GetId();
            if (id == idFilter)
            {
                continue;
            }

            pair.Value.PreventDespawn(false);
            pair.Value.RequestFadeOut(.1f);

            keysToRemove.Add(pair.Key);
        }

        if (keysToRemove.Count > 0)
        {
            for (int i = 0; i < keysToRemove.Count; i++)
            {
                playingSoundscape.Remove(keysToRemove[i]);
            }
        }

        FadeOutAllSoundscape(.1f, true, filter1, false);
        return playingSoundscape.ContainsKey(filter1);
    }

    internal void StopAllSoundscape()
    {
        FadeOutAllSoundscape(.1f);
    }

    /// <summary>
    /// Fades out every soundscape spawn and forgets all tracked entries.
    /// </summary>
    internal void FadeOutAllSoundscape(float duration)
    {
        FadeOutAllSoundscape(duration, false, AudioSoundscape.None, true);
    }

    /// <summary>
    /// Works on the pool rather than the dictionary, so untracked soundscape spawns are faded too.
    /// With useFilter, spawns whose id equals filter1 are kept. clearList empties playingSoundscape
    /// afterwards.
    /// </summary>
    internal void FadeOutAllSoundscape(float duration, bool useFilter, AudioSoundscape filter1, bool clearList)
    {
        Logger.Info("fade out all soundscape!");

        List<Spawnable> spawnList = audioPool.GetSpawnedObjects();
        int id = Convert.ToInt32(filter1);
        for (int i = 0; i < spawnList.Count; i++)
        {
            AudioSpawn spawn = (AudioSpawn)spawnList[i];

            if (spawn.GetCategory() == AudioCategories.SoundScapes)
            {
                if (useFilter && spawn.GetId() == id)
                {
                    continue;
                }

                Logger.Info("stopping " + spawn.ClipName());
                spawn.PreventDespawn(false);
                spawn.RequestFadeOut(duration);
            }
        }

        if (clearList)
        {
            playingSoundscape.Clear();
        }
    }

    /// <summary>
    /// Plays one music key and stops every other music channel that is playing. An existing channel
    /// is restarted with Play when it is silent. Otherwise it is faded in over fade seconds, or
    /// over the clip data fadeIn when fade is not positive. A new channel is spawned, marked with
    /// PreventDespawn(true) and stored.
    /// </summary>
    internal void PlayMusic(AudioMusic music, float fade = -1)
    {
        if (musicChannels.ContainsKey(music))
        {
            AudioSpawn prev = musicChannels[music];

            if (!prev.IsPlaying())
            {
                prev.Play();
            }
            else if (fade > 0)
            {
                prev.FadeIn(fade);
            }
            else
            {
                prev.FadeIn();
            }
        }
        else
        {
            AudioSpawn spawn = PlayAudio(music);
            spawn.PreventDespawn(true);
            // With no positive fade, the playback that PlayAudio started, including the clip
            // data's own fade-in if any, is kept.
            if (fade > 0)
            {
                spawn.FadeIn(fade);
            }

            musicChannels.Add(music, spawn);
        }

        //always make sure to fade out the other clips
        //because we could swap while on pause

        if (musicChannels.Count > 1)
        {
            foreach (KeyValuePair<AudioMusic, AudioSpawn> pair in musicChannels)
            {
                if (pair.Key == music)
                {
                    continue;
                }

                if (pair.Value.IsPlaying())
                {
                    // RequestStop fades over the clip data fadeOut, or stops at once when that is
                    // zero.
                    pair.Value.RequestStop();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing for an unknown or silent channel. The channel stays in musicChannels for the
    /// next PlayMusic.
    /// </summary>
    internal void StopMusic(AudioMusic music, float fade = -1)
    {
        if (musicChannels.ContainsKey(music))
        {
            AudioSpawn spawn = musicChannels[music];

            if (spawn.IsPlaying())
            {
                if (fade > 0)
                {
                    spawn.RequestFadeOut(fade);
                }
                else
                {
                    spawn.RequestStop();
                }
            }
        }
    }

    /// <summary>
    /// default(Vector3) is the origin.
    /// </summary>
    internal AudioSpawn PlayAudio(Enum name)
    {
        return PlayAudio(name, default(Vector3));
    }

    /// <summary>
    /// Returns null when name has no registered clip or its category has no mixer group here.
    /// Otherwise the returned spawn is already playing, because SetAudioClip calls Play.
    /// </summary>
    internal AudioSpawn PlayAudio(Enum name, Vector3 position, float volume = -1)
    {
        AudioClipData data;
        bool found = AudioRegistry.GetAudioClip(name, out data);
        if (!found)
        {
            Logger.Error("Could not find audioclip for " + name);
            return null;
        }

        AudioMixerGroup mixerGroup;
        AudioCategories category = data.GetAudioCategory();

        // Maps the category to its inspector-assigned group. Any category not listed logs an error
        // and returns null.
        switch (category)
        {
            case AudioCategories.Music:
                mixerGroup = Music;
                break;
            case AudioCategories.SoundFx_Environment:
                mixerGroup = SoundFx_Environment;
                break;
            case AudioCategories.SoundFx_Robot:
                mixerGroup = SoundFx_Robot;
                break;
            case AudioCategories.SoundFx_Puzzle:
                mixerGroup = SoundFX_Puzzle;
                break;
            case AudioCategories.SoundScapes:
                mixerGroup = SoundScape;
                break;
            case AudioCategories.AudioLog:
                mixerGroup = AudioLog;
                break;
            case AudioCategories.SoundFx_Creatures:
                mixerGroup = SoundFx_Creatures;
                break;
            case AudioCategories.SoundFx_UI:
                mixerGroup = SoundFx_UI;
                break;
            default:
                Logger.Error("Could not find mixer group for " + name);
                return null;
        }







        AudioSpawn spawn = audioPool.Spawn(position) as AudioSpawn;

        // The name combines the category and the enum name, as in Audio_SoundScapes_ followed by
        // the key.
        spawn.name = "Audio_" + category + "_" + name;
        spawn.SetAudioClip(data, mixerGroup);

        // Only a positive volume overrides the clip data volume; both the default -1 and 0 keep
        // it.
        if (volume > 0)
        {
            spawn.SetVolume(volume);
        }

        spawn.audioSource.mute = isMute;
        return spawn;
    }
}
