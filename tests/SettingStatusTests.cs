using System;
using RenraTra;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The status classes through which the panes switch features and pick levels. Values are
    /// created before a setter runs: a failed write goes to the WPF message box.
    /// </summary>
    public class SettingStatusTests
    {
        public SettingStatusTests()
        {
            TestRegistry.Reset();
        }

        [Theory]
        [InlineData("AsfCv.Asf", "AudioSourceFiltering", "AudioSourceFilteringEnabled")]
        [InlineData("AsfCv.Cv", "ClearVoice", "ClearVoiceEnabled")]
        [InlineData("AsfCv.CvCheckBox", "ClearVoice", "ClearVoiceModeChecked")]
        [InlineData("Asf", "AudioSourceFiltering", "AudioSourceFilteringEnabled")]
        [InlineData("Eae", "EarphoneAudioEnhancement", "EarphoneAudioEnhancementEnabled")]
        [InlineData("Sae", "SpeakerAudioEnhancement", "SpeakerAudioEnhancementEnabled")]
        [InlineData("Ava", "SpeakerAudioEnhancement", "AutoVolumeAdjustmentEnabled")]
        [InlineData("SaeMax", "SpeakerAudioEnhancementMaximizer", "SpeakerAudioEnhancementMaximizerEnabled")]
        public void SwitchTurnsOnAndOff(string feature, string key, string name)
        {
            Action<bool> set;
            Func<int> get;
            switch (feature)
            {
                case "AsfCv.Asf": set = AsfCvSettingStatus.SetAsfStatusEnabled; get = () => (int)AsfCvSettingStatus.GetAsfEnabledValue(); break;
                case "AsfCv.Cv": set = AsfCvSettingStatus.SetCvStatusEnabled; get = () => (int)AsfCvSettingStatus.GetCvEnabledValue(); break;
                case "AsfCv.CvCheckBox": set = AsfCvSettingStatus.SetCvCheckBoxStatusEnabled; get = () => (int)AsfCvSettingStatus.GetCvCheckBoxEnabledValue(); break;
                case "Asf": set = AsfSettingStatus.SetStatusEnabled; get = () => (int)AsfSettingStatus.GetAsfEnabledValue(); break;
                case "Eae": set = EaeSettingStatus.SetStatusEnabled; get = () => (int)EaeSettingStatus.GetEaeEnabledValue(); break;
                case "Sae": set = SaeSettingStatus.SaeSetStatusEnabled; get = () => (int)SaeSettingStatus.GetSaeEnabledValue(); break;
                case "Ava": set = SaeSettingStatus.AvaSetStatusEnabled; get = () => (int)SaeSettingStatus.GetAvaEnabledValue(); break;
                default: set = SaeMaxSettingStatus.SaeMaxSetStatusEnabled; get = () => (int)SaeMaxSettingStatus.GetSaeMaxEnabledValue(); break;
            }

            // Every status enum has Error = -1, Disabled = 0 and Enabled = 1.
            Assert.Equal(-1, get());

            TestRegistry.Create(key, name, 0);
            set(true);
            Assert.Equal(1, get());
            Assert.Equal(1, TestRegistry.Read(key, name));
            set(false);
            Assert.Equal(0, get());
            Assert.Equal(0, TestRegistry.Read(key, name));
        }

        /// <summary>
        /// Both source-filtering panes store a level as the pair of voice and background levels of
        /// their table; Normal (20/20) reads back as BgmMiddle.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void VolumeTypeIsStoredAsItsLevels(bool clearVoicePane)
        {
            Action<int> set;
            Func<int> get;
            if (clearVoicePane)
            {
                set = AsfCvSettingStatus.SetAsfCvVolumeStatus; get = () => (int)AsfCvSettingStatus.GetAsfCvVolumeStatus();
            }
            else
            {
                set = AsfSettingStatus.SetAsfVolumeStatus; get = () => (int)AsfSettingStatus.GetAsfVolumeStatus();
            }

            Assert.Equal(-1, get());
            TestRegistry.Create("AudioSourceFiltering", "AudioSourceFilteringMainLevel", 5);
            TestRegistry.Create("AudioSourceFiltering", "AudioSourceFilteringBackLevel", 5);

            // type, voice, background, type read back
            int[][] table = { new[] { 0, 20, 0, 0 }, new[] { 1, 20, 10, 1 }, new[] { 2, 10, 20, 2 }, new[] { 3, 0, 20, 3 }, new[] { 4, 20, 20, 1 } };
            foreach (int[] row in table)
            {
                set(row[0]);
                Assert.Equal(row[1], TestRegistry.Read("AudioSourceFiltering", "AudioSourceFilteringMainLevel"));
                Assert.Equal(row[2], TestRegistry.Read("AudioSourceFiltering", "AudioSourceFilteringBackLevel"));
                Assert.Equal(row[3], get());
            }
        }
    }
}
