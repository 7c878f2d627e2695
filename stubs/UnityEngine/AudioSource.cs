// Stand-in for the game engine's API (UnityEngine), headless: silent playback that keeps its state on the game clock.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Placeholder clips last one second; the host may give a clip its real length.
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        AudioClip audioClip;
        float pitchValue = 1f;
        bool playing;
        bool paused;
        float startedAt;
        float position;

        public bool mute;
        public float volume = 1f;
        public bool loop;

        public AudioClip clip
        {
            get { return audioClip; }
            set
            {
                if (!ReferenceEquals(audioClip, value))
                    Stop();
                audioClip = value;
            }
        }

        public float pitch
        {
            get { return pitchValue; }
            set
            {
                float t = time;
                pitchValue = value;
                position = t;
                startedAt = Time.time;
            }
        }

        // The playback position in seconds of the clip.
        public float time
        {
            get
            {
                if (!playing || audioClip == null)
                    return position;
                float t = position + (Time.time - startedAt) * pitchValue;
                return loop ? Mathf.Repeat(t, audioClip.length) : Mathf.Min(t, audioClip.length);
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing || audioClip == null)
                    return false;
                if (loop || pitchValue <= 0f)
                    return true;
                return position + (Time.time - startedAt) * pitchValue < audioClip.length;
            }
        }

        // Plays from the start, or resumes after Pause.
        public void Play()
        {
            if (!paused)
                position = 0f;
            paused = false;
            playing = true;
            startedAt = Time.time;
        }

        public void Pause()
        {
            if (!isPlaying)
                return;
            position = time;
            playing = false;
            paused = true;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }
    }
}
