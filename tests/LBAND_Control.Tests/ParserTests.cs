/*
 * Exercises the parser's checksum and CSV field helpers, and the LBR and OEM response filters fed
 * a reply cut into two pieces. Feed hands a filter the text as a char array with its length.
 * Parallel runs are turned off for the assembly because these tests and the screen tests share
 * static state, such as Program.myParser and Parser.parseInfo.
 */
using LBAND_Control;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LBAND_Control.Tests
{
    public class ParserTests
    {
        [Fact]
        public void ChecksumCoversTheTextBetweenDollarAndAsterisk()
        {
            string withAsterisk = "$PRPS,QRY,DDV*";
            string withoutAsterisk = "$PRPS,QRY,DDV";
            Assert.Equal("0D", Program.myParser.calculateChecksum(ref withAsterisk));
            Assert.Null(Program.myParser.calculateChecksum(ref withoutAsterisk));
        }

        [Fact]
        public void CsvFieldIsFoundByPositionAndEndsAtTheTerminator()
        {
            string sentence = "$PRPS,DDV,A1,,B2*1F\r\n";
            // Fields count from 0 at $PRPS: 1 is DDV, 2 is A1, and 3 is the empty field between
            // the commas. Field 4 runs up to the \n terminator and keeps *1F\r. Field 5 does not
            // exist, and a terminator missing from the text gives null.
            Assert.Equal("A1", Program.myParser.getCsvField(ref sentence, 2, "\n"));
            Assert.Equal("", Program.myParser.getCsvField(ref sentence, 3, "\n"));
            Assert.Equal("B2*1F\r", Program.myParser.getCsvField(ref sentence, 4, "\n"));
            Assert.Null(Program.myParser.getCsvField(ref sentence, 5, "\n"));
            Assert.Null(Program.myParser.getCsvField(ref sentence, 2, ">"));
        }

        [Fact]
        public void LbrReplySplitOverTwoReadsIsParsedOnce()
        {
            // The descriptor is cleared first, so the check after the first part shows that
            // nothing was parsed from it.
            Program.myParser.ConnectionDescriptor = null;
            string reply = "$L: lif,Identification\r\n  <hwplatform name=\"LBR\" serialnr=\"3001234\" rxfullid=\"LBR-3001234\"/>\r\n"
                + "  <mainboard type=\"MB2\"/>\r\n  <gnssfw version=\"2.1.0\"/>\r\n  <wadiff id=\"1.5.2\"/>\r\n  <bootloader version=\"1.0.7\"/>\r\nSER1>";
            Feed(Program.myLBR1.LBRResponseFilter, reply.Substring(0, 60));
            Assert.Null(Program.myParser.ConnectionDescriptor);
            Feed(Program.myLBR1.LBRResponseFilter, reply.Substring(60));
            Assert.Equal("SER1", Program.myParser.ConnectionDescriptor);
            Assert.Equal("3001234", Parser.parseInfo.serialNumber);
            Assert.Equal("1.0.7", Parser.parseInfo.bootLoaderVersion);
        }

        [Fact]
        public void OemSentenceSplitOverTwoReadsIsParsedOnce()
        {
            Program.myParser.ConnectionDescriptor = null;
            string sentence = "$PRPS,DDV,3001234,1.02,2.10,C3,4.1*";
            // The checksum is computed over the text up to the asterisk and appended with CRLF,
            // giving a complete sentence to split after 15 characters.
            sentence += Program.myParser.calculateChecksum(ref sentence) + "\r\n";
            Feed(Program.myOEM.OEMResponseFilter, sentence.Substring(0, 15));
            Assert.Null(Program.myParser.ConnectionDescriptor);
            Feed(Program.myOEM.OEMResponseFilter, sentence.Substring(15));
            Assert.Equal("PRPS", Program.myParser.ConnectionDescriptor);
            Assert.Equal("3001234", Parser.parseInfo.serialNumber);
            Assert.Equal("4.1", Parser.parseInfo.demodulatorVersion);
        }

        private static void Feed(System.Action<char[], int> filter, string text)
        {
            filter(text.ToCharArray(), text.Length);
        }
    }
}
