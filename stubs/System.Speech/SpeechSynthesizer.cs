// Stand-in for System.Speech.Synthesis (System.Speech.dll, Windows speech synthesis; Mono has
// none): SpeechSynthesizer prints what it would say on standard output, with the voice and volume.
using System;
using System.Globalization;

namespace System.Speech.Synthesis
{
    public enum VoiceGender
    {
        NotSet = 0,
        Male = 1,
        Female = 2,
        Neutral = 3,
    }

    public enum VoiceAge
    {
        NotSet = 0,
        Child = 10,
        Teen = 15,
        Adult = 30,
        Senior = 65,
    }

    public class VoiceInfo
    {
        internal VoiceInfo(VoiceGender gender, VoiceAge age, CultureInfo culture)
        {
            this.Gender = gender;
            this.Age = age;
            this.Culture = culture;
            this.Name = "Text voice (" + gender + ", " + age + ", " + culture.Name + ")";
        }

        public string Name { get; }

        public VoiceGender Gender { get; }

        public VoiceAge Age { get; }

        public CultureInfo Culture { get; }
    }

    public class Prompt
    {
        internal Prompt(string textToSpeak)
        {
            this.Text = textToSpeak;
        }

        internal string Text { get; }

        public bool IsCompleted { get; internal set; }
    }

    public sealed class SpeechSynthesizer : IDisposable
    {
        int volume = 100;
        bool disposed;

        public SpeechSynthesizer()
        {
            this.Voice = new VoiceInfo(VoiceGender.NotSet, VoiceAge.NotSet, CultureInfo.CurrentUICulture);
        }

        public VoiceInfo Voice { get; private set; }

        /// <summary>
        /// Volume from 0 to 100.
        /// </summary>
        public int Volume
        {
            get { return this.volume; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.volume = value;
            }
        }

        public void SetOutputToDefaultAudioDevice()
        {
            CheckDisposed();
        }

        public void SelectVoiceByHints(VoiceGender gender, VoiceAge age, int voiceAlternate, CultureInfo culture)
        {
            CheckDisposed();
            this.Voice = new VoiceInfo(gender, age, culture ?? CultureInfo.CurrentUICulture);
        }

        public Prompt SpeakAsync(string textToSpeak)
        {
            if (textToSpeak == null)
            {
                throw new ArgumentNullException(nameof(textToSpeak));
            }

            CheckDisposed();
            Prompt prompt = new Prompt(textToSpeak);
            Console.WriteLine("[speech, " + this.Voice.Name + ", volume " + this.volume + "] " + textToSpeak);
            prompt.IsCompleted = true;
            return prompt;
        }

        public void Dispose()
        {
            this.disposed = true;
        }

        void CheckDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(nameof(SpeechSynthesizer));
            }
        }
    }
}
