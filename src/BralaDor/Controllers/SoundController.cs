/*
 * Plays music and effects through two inspector-set sources on the singleton. Static helpers act
 * on every AudioSource found in the scene or copy one source into a temporary object. PlayMusic is
 * the single path for the music clips and ignores a request for the clip already playing.
 * FadeSound is a coroutine and must be started with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using BralaDor;
using BralaDor.Controllers;
using System.Reflection;


//базовый класс управления звуками

//-реализует функции: 
//--воспроизведения мелодии,
//--громкости

//аудиоклипы разделены по группам (опции в инспекторе)
namespace BralaDor.Controllers
{
    public class SoundController : Singleton<SoundController>
    {
        public AudioSource MusicPlayer;
        public AudioClip CongratulationMusic;
        public AudioClip MenuMusic;
        public AudioClip IntroMusic;
        public AudioClip[] MusicList;

        public AudioSource SoundFxPlayer;
        public AudioClip ButtonClickSound;

        //src: http://answers.unity3d.com/questions/234063/use-coroutine-to-fade-out-audio-source.html
        public static IEnumerator FadeSound(AudioSource player)
        {
            // The starting volume is restored after Stop so the next Play is not silent.
            var begVolume = player.volume;
            while (true)
            {
                // Drops one volume unit per second, so fading from 1 takes about one second; the
                // loop ends once volume reads 0.
                player.volume -= Time.deltaTime;
                if (player.volume == 0)
                {
                    player.Stop();
                    player.volume = begVolume;
                    yield break;
                }
                yield return null;
            }
        }

        //src: http://answers.unity3d.com/questions/750455/sound-is-being-cut-when-scenes-change.html
        public static void PlaySoundInCopy(Transform soundTransform, AudioSource soundSource, float timeToDestroy = 10.0f)
        {
            // The copy lives on its own object, so it keeps playing when the source or its object
            // goes away, until it is destroyed after timeToDestroy seconds.
            GameObject sound = new GameObject();
            sound.name = "SoundPlayer";
            sound.transform.position = soundTransform.position;
            sound.transform.rotation = soundTransform.rotation;

            AudioSource newSource = sound.AddComponent<AudioSource>();
            // DeclaredOnly limits copying to members declared on the source's own runtime type,
            // not inherited ones.
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

            foreach (PropertyInfo propertyInfo in soundSource.GetType().GetProperties(flags))
            {
                if (propertyInfo.CanWrite)
                {
                    if (propertyInfo.Name == "minVolume" || propertyInfo.Name == "maxVolume" || propertyInfo.Name == "rolloffFactor")//fix for error
                        continue;

                    // Properties that throw on set are skipped silently, leaving the new source's
                    // default.
                    try
                    {
                        propertyInfo.SetValue(newSource, propertyInfo.GetValue(soundSource, null), null);
                    }
                    catch { }
                }
            }

            foreach (FieldInfo fieldInfo in soundSource.GetType().GetFields(flags))
            {
                fieldInfo.SetValue(newSource, fieldInfo.GetValue(soundSource));
            }

            newSource.Play();
            Destroy(sound, timeToDestroy);
        }

        //src: http://answers.unity3d.com/questions/1033441/how-can-i-completely-stop-all-sound-and-music-in-a.html
        public static void StopAllSounds()
        {
            // Covers every active AudioSource, including MusicPlayer and SoundFxPlayer.
            AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource audioS in allAudioSources)
            {
                audioS.Stop();
            }
        }

        //src: http://answers.unity3d.com/questions/407401/how-to-pause-and-resume-all-sounds-in-the-unity-ga.html
        public static void PauseAllSounds()
        {
            AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource audioS in allAudioSources)
            {
                if (audioS.isPlaying) audioS.Pause();
            }
        }

        public static void UnPauseAllSounds()
        {
            AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource audioS in allAudioSources)
            {
                // UnPause is called on every source, including ones that were not paused.
                audioS.UnPause();
            }
        }

        public void PlayMusic(AudioClip clip, bool loop = true)
        {
            if (clip == MusicPlayer.clip && MusicPlayer.isPlaying) return; //If our music is the same and playing now, we won't do anything
            MusicPlayer.Stop();
            MusicPlayer.clip = clip;
            MusicPlayer.loop = loop;
            MusicPlayer.Play();  
            Debug.Log("Start play " + clip.name);
        }

        public void PlayRandomMusic()
        {
            // The upper bound of the int Random.Range is exclusive, so every index of MusicList
            // can be picked.
            PlayMusic(MusicList[Random.Range(0, MusicList.Length)]);
        }

        public void PlayCongratulationMusic()
        {
            PlayMusic(CongratulationMusic);
        }

        public void PlayMenuMusic()
        {
            PlayMusic(MenuMusic);
        }
        public void PlayIntroMusic()
        {
            // Intro plays once without looping.
            PlayMusic(IntroMusic, false);
        }

        public void PlaySoundFx(AudioClip clip)
        {
            // PlayOneShot lets effects overlap instead of replacing the current clip.
            SoundFxPlayer.PlayOneShot(clip);
        }

        public void PlayButtonClick()
        {
            PlaySoundFx(ButtonClickSound);
        }

    }
}
