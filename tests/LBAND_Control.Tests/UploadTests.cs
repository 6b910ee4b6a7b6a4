/*
 * Tests firmware upload through the upload screen on both simulated receivers. Record and SRecords
 * build an S-record file holding Image, which the LBR path loads. The OEM path takes a raw binary
 * file. Upload writes the file to the temp folder, answers the browse dialog with its path and any
 * message box with OK, and then pumps until Exit is enabled again. The assertions compare the
 * screen's final message with the image the stub stored.
 */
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
            // The count byte is the address bytes + data + 1 checksum byte; BitConverter gives the
            // low-order address bytes first on a little-endian host, and Reverse puts them
            // most-significant first.
            byte[] bytes = new[] { (byte)(addressLength + data.Length + 1) }
                .Concat(BitConverter.GetBytes(address).Take(addressLength).Reverse()).Concat(data).ToArray();
            // The checksum is 0xFF minus the low byte of the byte sum. For the S0 record,
            // 05+00+00+66+77 = 226, and 255 − 226 = 29, giving "S00500006677" then "1D".
            return "S" + type + BitConverter.ToString(bytes).Replace("-", "") + (0xFF - bytes.Sum(b => b) % 256).ToString("X2") + "\r\n";
        }

        // 1000 bytes make a file of more than one 2000-byte chunk, so the progress bar steps.
        private static readonly byte[] Image = Enumerable.Range(0, 1000).Select(i => (byte)(i * 5)).ToArray();

        private static string SRecords()
        {
            string records = Record(0, 0, 2, new byte[] { 0x66, 0x77 });
            // 1000 bytes in steps of 32 make 32 S3 records, and the last one carries only 8 bytes;
            // the S7 record ends the file.
            for (int offset = 0; offset < Image.Length; offset += 32)
            {
                records += Record(3, 0x20000000u + (uint)offset, 4, Image.Skip(offset).Take(32).ToArray());
            }
            return records + Record(7, 0x20000000, 4, new byte[0]);
        }

        /// <summary>Browse, pick the file, OK, OK; returns the upload screen once its Exit is enabled again.</summary>
        private static FwUpload Upload(string receiver, string fileName, byte[] contents)
        {
            Screens.Connect(receiver);
            return Upload(Screens.OpenFromMenu<FwUpload>("uploadFirmwareToolStripMenuItem"), fileName, contents);
        }

        private static FwUpload Upload(FwUpload screen, string fileName, byte[] contents)
        {
            string path = Path.Combine(Path.GetTempPath(), fileName);
            File.WriteAllBytes(path, contents);
            // The path is typed into the file dialog and Open is clicked; every other modal box is
            // answered with OK.
            Screens.Answering(() => Screens.Find<Button>(screen, "browseButton").PerformClick(), "OK", path);
            Button exit = Screens.Find<Button>(screen, "exitButton");
            Assert.False(exit.Enabled);
            // The upload is still running, so Close is expected to leave the screen undisposed.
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
        public void SecondLbrUploadFromTheSameWindowSucceeds()
        {
            byte[] file = System.Text.Encoding.ASCII.GetBytes(SRecords());
            FwUpload screen = Upload("LBR", "upload.srec", file);
            ((LbrReceiver)SimulatedReceiver.Current).FirmwareImage = new byte[0];
            Upload(screen, "upload.srec", file);
            Assert.Equal("Installation Successful!", Shown(screen));
            Assert.Equal(Image, ((LbrReceiver)SimulatedReceiver.Current).FirmwareImage);
            Assert.False(screen.IsDisposed);
        }

        [Fact]
        public void LbrFileWithABadRecordEndsInFailure()
        {
            // "S32520000020" is the header of the second S3 record (count 0x25 = 4 + 32 + 1,
            // address 0x20000020); moving it to 0x20000021 leaves the old checksum, which no
            // longer matches.
            string records = SRecords().Replace("S32520000020", "S32520000021");
            FwUpload screen = Upload("LBR", "broken.srec", System.Text.Encoding.ASCII.GetBytes(records));
            Assert.Equal("Installation Failed", Shown(screen));
            Assert.Empty(((LbrReceiver)SimulatedReceiver.Current).FirmwareImage);
        }

        [Fact]
        public void OemBinaryFileIsProgrammedBlockByBlock()
        {
            byte[] image = Enumerable.Range(0, 300).Select(i => (byte)(255 - i)).ToArray();   // the last block is short
            FwUpload screen = Upload("OEM", "upload.bin", image);
            Assert.Equal("Installation Successful!", Shown(screen));
            Assert.Equal(image, ((OemReceiver)SimulatedReceiver.Current).FirmwareImage);
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void AFileThatCannotBeOpenedEndsTheUploadAsFailed(string receiver)
        {
            string path = Path.Combine(Path.GetTempPath(), receiver == "LBR" ? "locked.srec" : "locked.bin");
            File.WriteAllBytes(path, Image);
            // The file is held open with FileShare.None for the whole test, so the program's own
            // attempt to open it fails.
            using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Screens.Connect(receiver);
                FwUpload screen = Screens.OpenFromMenu<FwUpload>("uploadFirmwareToolStripMenuItem");
                Button exit = Screens.Find<Button>(screen, "exitButton");
                // The browse click and the wait share one Answering call so that boxes shown
                // during the upload are also captured and answered.
                string shown = Screens.Answering(() =>
                {
                    Screens.Find<Button>(screen, "browseButton").PerformClick();
                    Screens.Pump(() => exit.Enabled, 30000);
                }, "OK", path);
                Assert.Contains("IO Exception", shown);
                Assert.Equal("Installation Failed", Shown(screen));
            }
        }
    }
}
