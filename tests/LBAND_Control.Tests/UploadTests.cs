using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LBAND_Control.Stubs;
using Xunit;

namespace LBAND_Control.Tests
{
    public class UploadTests : ScreenTests
    {
        private static string Record(int type, uint address, int addressLength, byte[] data)
        {
            byte[] bytes = new[] { (byte)(addressLength + data.Length + 1) }
                .Concat(BitConverter.GetBytes(address).Take(addressLength).Reverse()).Concat(data).ToArray();
            return "S" + type + BitConverter.ToString(bytes).Replace("-", "") + (0xFF - bytes.Sum(b => b) % 256).ToString("X2") + "\r\n";
        }

        private static readonly byte[] Image = Enumerable.Range(0, 48).Select(i => (byte)(i * 5)).ToArray();

        private static string SRecords()
        {
            return Record(0, 0, 2, new byte[] { 0x66, 0x77 }) + Record(3, 0x20000000, 4, Image.Take(32).ToArray())
                + Record(3, 0x20000020, 4, Image.Skip(32).ToArray()) + Record(7, 0x20000000, 4, new byte[0]);
        }

        /// <summary>Browse, pick the file, OK, OK; returns the upload screen once its Exit is enabled again.</summary>
        private static FwUpload Upload(string receiver, string fileName, byte[] contents)
        {
            Screens.Connect(receiver);
            FwUpload screen = Screens.OpenFromMenu<FwUpload>("uploadFirmwareToolStripMenuItem");
            string path = Path.Combine(Path.GetTempPath(), fileName);
            File.WriteAllBytes(path, contents);
            Screens.Answering(() => Screens.Find<Button>(screen, "browseButton").PerformClick(), "OK", path);
            Button exit = Screens.Find<Button>(screen, "exitButton");
            Assert.False(exit.Enabled);
            screen.Close();
            Assert.False(screen.IsDisposed);
            Screens.Pump(() => exit.Enabled, 30000);
            return screen;
        }

        private static string Shown(FwUpload screen)
        {
            return Screens.Find<RichTextBox>(screen, "infoRichTextBox").Text.Trim();
        }

        [Fact]
        public void LbrSRecordFileIsLoadedThroughTheBootLoader()
        {
            FwUpload screen = Upload("LBR", "upload.srec", System.Text.Encoding.ASCII.GetBytes(SRecords()));
            Assert.Equal("Installation Successful!", Shown(screen));
            Assert.Equal(Image, ((LbrReceiver)SimulatedReceiver.Current).FirmwareImage);
            Screens.Find<Button>(screen, "exitButton").PerformClick();
            Assert.True(Startup.mainMenu.Visible);
        }

        [Fact]
        public void LbrFileWithABadRecordEndsInFailure()
        {
            string records = SRecords().Replace("S315200000", "S315200001");
            FwUpload screen = Upload("LBR", "broken.srec", System.Text.Encoding.ASCII.GetBytes(records));
            Assert.Equal("Installation Failed", Shown(screen));
            Assert.Empty(((LbrReceiver)SimulatedReceiver.Current).FirmwareImage);
        }

        [Fact]
        public void OemBinaryFileIsProgrammedBlockByBlock()
        {
            byte[] image = Enumerable.Range(0, 256).Select(i => (byte)(255 - i)).ToArray();
            FwUpload screen = Upload("OEM", "upload.bin", image);
            Assert.Equal("Installation Successful!", Shown(screen));
            Assert.Equal(image, ((OemReceiver)SimulatedReceiver.Current).FirmwareImage);
        }
    }
}
