extern alias Tracker;

namespace GameplayTimeTracker.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Tracker::GameplayTimeTracker;
    using Tracker::Support;
    using Xunit;

    public class ResourcesTests
    {
        // The tracker's build writes the localization file into out/Resources, next to the exe.
        private static readonly string ResourcesPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out", "Resources"));

        [Fact]
        public void LocalizationFileNextToTheExeTranslatesKeysAndPassesPlainTextThrough()
        {
            Assert.True(File.Exists(Path.Combine(ResourcesPath, "GameplayTimeTracker.resources")));
            using (var localization = new MyLocalization(ResourcesPath))
            {
                Assert.Equal("About...", localization.LocalizeString("{MenuItem_About}"));
                Assert.Equal("User profile", localization.LocalizeString("User profile"));
                Assert.Equal(new[] { "en" }, localization.GetCultures());
            }
        }

        [Fact]
        public void EveryEnumMemberShownInTheSettingsHasAKey()
        {
            using (var localization = new MyLocalization(ResourcesPath))
            {
                var keys = Enum.GetNames(typeof(WindowLocation)).Select(name => "{MyWindowLocationEnum_" + name + "}")
                    .Concat(Enum.GetNames(typeof(DirectInputWrapper)).Select(name => "{MyDirectInputWrapperEnum_" + name + "}"));
                Assert.Empty(keys.Where(key => !localization.Exists(key)));
            }
        }

        [Fact]
        public void ImagesAndIconsLoadAndTheDesignersFindTheirOwnResources()
        {
            var missing = typeof(Tracker::GameplayTimeTracker.Properties.Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(property => property.PropertyType != typeof(System.Resources.ResourceManager) && property.PropertyType != typeof(System.Globalization.CultureInfo))
                .Where(property => property.GetValue(null) == null)
                .Select(property => property.Name);
            Assert.Empty(missing);

            using (var control = new AchievementsUserControl()) { }
            using (var control = new GameDetectionUserControl()) { }
            using (var control = new ApplicationsListUserControl()) { }
        }
    }
}
