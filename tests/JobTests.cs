using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using InfoDiffusion;
using Xunit;

// UtileTool keeps its settings in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InfoDiffusion.Tests
{
    public class JobTests : IDisposable
    {
        /// <summary>
        /// The config.xml copied next to the test assembly; its defaults must match the ones
        /// CreateXmlFile writes.
        /// </summary>
        private static readonly string shippedConfig = Path.Combine(Path.GetDirectoryName(typeof(JobTests).Assembly.Location), "config.xml");
        /// <summary>
        /// Each test gets its own temporary folder, deleted in Dispose.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;
        // getAppPath cuts the base directory at "\bin"; on Linux the backslash paths it then
        // appends become plain file names inside dir.
        private string ConfigPath => dir + "/\\config\\config.xml";

        public JobTests()
        {
            // Points AppContext.BaseDirectory into the temporary folder, so config and log files
            // land there.
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", dir + "/\\bin\\");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A new file and the shipped file must both yield the defaults, with or without a bin
        /// folder in the path.
        /// </summary>
        [Theory]
        [InlineData(false, "/\\bin\\")]
        [InlineData(true, "/\\bin\\")]
        [InlineData(false, "/")] // installed: no bin folder in the path
        public void StartUpReadsTheDefaultSettings(bool shipped, string baseDirectory)
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", dir + baseDirectory);
            if (shipped)
                File.Copy(shippedConfig, ConfigPath);

            UtileTool.CreateXmlFile();
            UtileTool.GetXmlMsg();

            Assert.Equal(5, UtileTool.slidetime);
            Assert.Equal("123", UtileTool.PassWord);
            Assert.Equal(60, UtileTool.scrollTime);
            Assert.Equal("", UtileTool.scrollContent);
        }

        [Fact]
        public void GetXmlMsgWithANonNumberLogsNoSuccess()
        {
            File.WriteAllText(ConfigPath, "<Data><TimeLong>abc</TimeLong></Data>");

            UtileTool.GetXmlMsg();

            // Apart from the config, the only file in dir is the log.
            string log = File.ReadAllText(Directory.GetFiles(dir).Single(f => f != ConfigPath));
            Assert.Contains("读取xml文件失败", log);
            Assert.DoesNotContain("读取xml文件成功", log);
        }

        [Fact]
        public void WriteIntoXmlChangesTheFileAndTheValues()
        {
            UtileTool.CreateXmlFile();
            UtileTool.writeIntoXml("pass", "456");
            UtileTool.writeIntoXml("TimeLong", "8");
            UtileTool.writeIntoXml("TextSlideTime", "30");
            Assert.Equal(("456", 8, 30), (UtileTool.PassWord, UtileTool.slidetime, UtileTool.scrollTime));

            // Clears the in-memory values so the second check proves they are read back from the
            // file.
            UtileTool.PassWord = null;
            UtileTool.slidetime = -1;
            UtileTool.scrollTime = 0;
            UtileTool.GetXmlMsg();
            Assert.Equal(("456", 8, 30), (UtileTool.PassWord, UtileTool.slidetime, UtileTool.scrollTime));
        }

        [Fact]
        public void WriteIntoXmlWithANonNumberLeavesTheFileAndLogs()
        {
            UtileTool.CreateXmlFile();
            string before = File.ReadAllText(ConfigPath);

            UtileTool.writeIntoXml("TimeLong", "abc");

            // A rejected value must leave the file unchanged.
            Assert.Equal(before, File.ReadAllText(ConfigPath));
            Assert.Contains(Directory.GetFiles(dir), f => File.ReadAllText(f).Contains("写入xml文件失败"));
        }

        [Fact]
        public void CheckAppFillsTheDeviceInformation()
        {
            equipmentCheck eq = new equipmentCheck();
            eq.checkApp();

            Assert.Equal(Environment.MachineName, UtileTool.eqinfo.MachineName);
            // The message must match the live network state.
            Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), eq.outmsg.Contains("已连接"));
        }

        [Fact]
        public void GetImgsFromFolderKeepsImagesInNaturalOrder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(dir, "content")).FullName;
            // notes.txt must be dropped. Mixed case checks that letters sort case-insensitively.
            foreach (string name in new[] { "10.jpg", "B10.jpg", "2.PNG", "b2.jpg", "1.jpg", "notes.txt" })
                File.WriteAllText(Path.Combine(folder, name), "");

            var names = UtileTool.getImgsFromFolder(folder).Select(p => Path.GetFileName(p.ToString()));

            Assert.Equal(new[] { "1.jpg", "2.PNG", "10.jpg", "b2.jpg", "B10.jpg" }, names);
        }
    }
}
