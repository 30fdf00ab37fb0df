using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Serializers;
using Xunit;

namespace GameplayTimeTracker.Tests
{
    public class SerializersTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "SerializersTests_" + Guid.NewGuid().ToString("N"));

        public SerializersTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        string Write(string name, string text)
        {
            string fileName = Path.Combine(folder, name);
            File.WriteAllText(fileName, text);
            return fileName;
        }

        static object Load(string fileName, Type serializableType)
        {
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                return new XmlSerializer(serializableType).Deserialize(reader);
            }
        }

        [Fact]
        public void GdfManifestIsRead()
        {
            string fileName = Write("GDF.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<GameDefinitionFile xmlns=\"urn:schemas-microsoft-com:GameDescription.v1\">" +
                "<GameDefinition gameID=\"{11111111-2222-3333-4444-555555555555}\">" +
                "<Name>Sample Game</Name><Description>About it</Description><ReleaseDate>2009-10-01</ReleaseDate>" +
                "<Genres><Genre>Action</Genre></Genres>" +
                "<Version><VersionNumber versionNumber=\"1.2.3\"/></Version>" +
                "<GameExecutables><GameExecutable path=\"bin\\game.exe\"/></GameExecutables>" +
                "<ExtendedProperties><GameTasks><Play><Primary><FileTask path=\"launcher.exe\" arguments=\"-play\"/></Primary></Play></GameTasks></ExtendedProperties>" +
                "</GameDefinition></GameDefinitionFile>");

            var gdf = (GdfManifestSerializer)Load(fileName, typeof(GdfManifestSerializer));

            Assert.Equal("Sample Game", gdf.GameDefinition.Name);
            Assert.Equal("Action", gdf.GameDefinition.Genres.Single().Name);
            Assert.Equal("1.2.3", gdf.GameDefinition.Version.VersionNumber.VersionNumber);
            Assert.Equal("bin\\game.exe", gdf.GameDefinition.GameExecutables.Single().Path);
            Assert.Equal("-play", gdf.GameDefinition.ExtendedProperties.GameTasks.Play.Primary.FileTask.Arguments);
        }

        [Fact]
        public void Windows10AppxManifestIsRead()
        {
            string fileName = Write("AppxManifest.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<Package xmlns=\"http://schemas.microsoft.com/appx/manifest/foundation/windows10\" xmlns:uap=\"http://schemas.microsoft.com/appx/manifest/uap/windows10\">" +
                "<Properties><DisplayName>Sample App</DisplayName><PublisherDisplayName>Sample Publisher</PublisherDisplayName><Logo>Assets\\Logo.png</Logo></Properties>" +
                "<Applications><Application Id=\"App\" Executable=\"Sample.exe\">" +
                "<uap:VisualElements Description=\"d\"><uap:DefaultTile Square310x310Logo=\"Assets\\Large.png\"/></uap:VisualElements>" +
                "</Application></Applications></Package>");

            var manifest = (AppxManifestSerializer)Load(fileName, typeof(AppxManifestSerializer2015));

            Assert.Equal("Sample App", manifest.OutputDisplayName);
            Assert.Equal("Sample Publisher", manifest.OutputPublisherDisplayName);
            AppxApplication application = manifest.OutputApplications.Single();
            Assert.Equal("App", application.Id);
            Assert.Equal("Sample.exe", application.Executable);
            Assert.Equal("Assets\\Large.png", application.ImageFileName);
        }

        [Fact]
        public void Windows8AppxManifestIsReadOnlyByThe2010Serializer()
        {
            string fileName = Write("AppxManifest.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<Package xmlns=\"http://schemas.microsoft.com/appx/2010/manifest\" xmlns:m2=\"http://schemas.microsoft.com/appx/2013/manifest\">" +
                "<Properties><DisplayName>Old App</DisplayName></Properties>" +
                "<Applications><Application Id=\"App\" Executable=\"Old.exe\">" +
                "<m2:VisualElements><m2:DefaultTile Square310x310Logo=\"Assets\\Old.png\"/></m2:VisualElements>" +
                "</Application></Applications></Package>");

            // The 2015 type binds only its own namespace; a Windows 8 manifest needs the 2010 type.
            Assert.Throws<InvalidOperationException>(() => Load(fileName, typeof(AppxManifestSerializer2015)));
            var manifest = (AppxManifestSerializer)Load(fileName, typeof(AppxManifestSerializer2010));

            Assert.Equal("Old App", manifest.OutputDisplayName);
            Assert.Equal("Assets\\Old.png", manifest.OutputApplications.Single().ImageFileName);
        }
    }
}
