using System;
using Microsoft.Win32;
using RenraTra;
using Xunit;

namespace Tests
{
    public class RegistrySettingTests
    {
        public RegistrySettingTests()
        {
            TestRegistry.Reset();
        }

        [Fact]
        public void ResourcesLoad()
        {
            Assert.Equal("レジストリの値の設定に失敗しました。", RenraTra.Properties.Resources.Fail_Set_Reg);
        }

        /// <summary>
        /// Each key's setter changes only a value that exists, and its getter reads NotRegValue for
        /// a missing one.
        /// </summary>
        [Theory]
        [InlineData("AudioSourceFiltering")]
        [InlineData("EarphoneAudioEnhancement")]
        [InlineData("SpeakerAudioEnhancement")]
        [InlineData("ClearVoice")]
        [InlineData("SpeakerAudioEnhancementMaximizer")]
        public void SetterOverwritesOnlyAnExistingValue(string key)
        {
            Func<string, int, bool> set;
            Func<string, int> get;
            switch (key)
            {
                case "AudioSourceFiltering": set = RegistrySetting.SetAsfRegValue; get = RegistrySetting.GetAsfRegValue; break;
                case "EarphoneAudioEnhancement": set = RegistrySetting.SetEaeRegValue; get = RegistrySetting.GetEaeRegValue; break;
                case "SpeakerAudioEnhancement": set = RegistrySetting.SetSaeRegValue; get = RegistrySetting.GetSaeRegValue; break;
                case "ClearVoice": set = RegistrySetting.SetCvRegValue; get = RegistrySetting.GetCvRegValue; break;
                default: set = RegistrySetting.SetSaeMaxRegValue; get = RegistrySetting.GetSaeMaxRegValue; break;
            }

            Assert.False(set("Value", 1));
            Assert.Null(Registry.LocalMachine.OpenSubKey(TestRegistry.Root + key));

            TestRegistry.Create(key, "Other", 0);
            Assert.False(set("Value", 1));
            Assert.Null(TestRegistry.Read(key, "Value"));
            Assert.Equal(RegistrySetting.NotRegValue, get("Value"));

            TestRegistry.Create(key, "Value", 0);
            Assert.True(set("Value", 1));
            Assert.Equal(1, get("Value"));
        }

        [Fact]
        public void DefaultValuesAreWritten()
        {
            TestRegistry.Create("AudioSourceFiltering", RegistrySetting.RegAsfEnableDisable, 1);

            Assert.True(RegistrySetting.SetAsfRegDefaultValue());
            Assert.True(RegistrySetting.SetEaeRegDefaultValue());
            Assert.True(RegistrySetting.SetSaeRegDefaultValue());
            Assert.True(RegistrySetting.SetCvRegDefaultValue());
            Assert.True(RegistrySetting.SetSaeMaxRegDefaultValue());

            Assert.Equal(0, RegistrySetting.GetAsfRegValue(RegistrySetting.RegAsfEnableDisable));
            Assert.Equal(20, RegistrySetting.GetAsfRegValue(RegistrySetting.RegAsfVoiceVolume));
            Assert.Equal(20, RegistrySetting.GetAsfRegValue(RegistrySetting.RegAsfBgmVolume));
            Assert.Equal(0, RegistrySetting.GetEaeRegValue(RegistrySetting.RegEaeEnableDisable));
            Assert.Equal(1, RegistrySetting.GetSaeRegValue(RegistrySetting.RegSaeEnableDisable));
            Assert.Equal(1, RegistrySetting.GetSaeRegValue(RegistrySetting.RegAvaEnableDisable));
            Assert.Equal(0, RegistrySetting.GetCvRegValue(RegistrySetting.RegCvEnableDisable));
            Assert.Equal(1, RegistrySetting.GetCvRegValue(RegistrySetting.RegCvModeCheck));
            Assert.Equal(1, RegistrySetting.GetSaeMaxRegValue(RegistrySetting.RegSaeMaxEnableDisable));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData(0, false)]
        [InlineData(1, true)]
        [InlineData(2, false)]
        public void SaeIsSupportedOnlyForOne(int? value, bool supported)
        {
            TestRegistry.Create("", "SAESupport", value);
            Assert.Equal(supported, RegistrySetting.GetSaeSupportFlag());
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void AsfIsUnsupportedOnlyForNoTabOne(int? value, bool supported)
        {
            TestRegistry.Create("AudioSourceFiltering", "AudioSourceFilteringNoTab", value);
            Assert.Equal(supported, RegistrySetting.GetAsfSupportFlag());
        }

        [Fact]
        public void LimitationHideFlagIsCreatedAndReadBack()
        {
            TestRegistry.Create("AudioSourceFiltering", "Other", 0);
            Assert.False(RegistrySetting.GetLimitationHideFlag());

            RegistrySetting.SetLimitationHideFlag(1);
            Assert.True(RegistrySetting.GetLimitationHideFlag());
            RegistrySetting.SetLimitationHideFlag(0);
            Assert.False(RegistrySetting.GetLimitationHideFlag());
        }
    }
}
