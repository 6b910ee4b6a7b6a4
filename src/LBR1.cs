/*
 * Turns the receiver's serial output into parsed settings and drives firmware upload.
 * LBRResponseFilter takes characters in chunks and runs a state machine keyed on the character
 * after '$'. It collects one reply frame at a time and hands each finished command reply to
 * parseLBRMessage, which works out which command the reply echoes and writes the values into the
 * shared Parser.parseInfo tables. Several replies send the next query through
 * Program.myParser.sendMessage, so one request walks a chain such as beam table, then select mode,
 * then antenna power. During a firmware upload the same filter steps the boot loader through
 * Parser.bootLoaderInfo.step. Filter state lives between calls, so one frame may span several
 * chunks.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Timers;

namespace LBAND_Control
{
    public class LBR1
    {
        // Parsed data event definition
        public delegate void ParsedDataHandler(Object parser, ref ParsedInfoEventArgs e);

        // Boot loader data event definitions
        public delegate void BootLoaderDataHandler(Object loader, ref BootLoaderEventArgs e);

        // Commands to Lorlerix LBR
        private const string LBRGetIdentification = "lif,Identification\r\n";
        private const string LBRSetASCIIDisplayOutput = "sdio,SER1,,+ASCIIDisplay\r\n";
        private const string LBRGetSubscription = "lif,LorlerixSubscriptionInfo\r\n";
        private const string LBRListLBandBeams = "llbb\r\n";
        private const string LBRGetLBandBeams = "glbb\r\n";
        private const string LBRSetLBandBeams = "slbb,User1,";
        private const string LBRGetLBandSelectMode = "glsm\r\n";
        private const string LBRSetLBandSelectMode = "slsm,manual,Lorlerix,";
        private const string LBRGetAntennaPower = "gapw,Main\r\n";
        private const string LBRSetAntennaPower = "sapw,Main,";
        private const string LBRGetComSettings = "gcs,all\r\n";
        private const string LBRGetDataInOut = "gdio,all\r\n";
        private const string LBRGetSBFOutput = "gso\r\n";
        private const string LBRListReferenceStations = "lvrs\r\n";
        private const string LBRGetReferenceStations = "gvrs\r\n";
        private const string LBRSetReferenceStations = "svrs";
        /// <summary>
        /// A reply to the 0000 access code makes parseLBRMessage send the 7777 code; the reply to
        /// that one is matched and dropped without raising an event.
        /// </summary>
        private const string LBRSetAccessCode0000 = "svac,0000\r\n";
        private const string LBRSetAccessCode7777 = "svac,7777\r\n";
        private const string LBRSaveSettings = "eccf,Current,Boot\r\n";
        private const string LBRHardResetNone = "erst,Hard,none\r\n";
        /// <summary>
        /// Sent when an event message containing "is booting" arrives while Program.menuIdent is
        /// "FWUploadReset"; the filter then switches to boot-loader mode at step 1.
        /// </summary>
        private const string LBREnterBootLoader = "GARx,saub";

        // Commands to LBR Boot Loader
        private const string LBRStartRecordEntry = "loads\r";
        private const string LBRCopyToFlash = "autoscr 0x20000000\r";
        private const string LBRBootRtems = "run bootrtems\r";

        /// <summary>
        /// Backing delegates for the two public events; both are invoked only after a null check,
        /// so having no subscriber is allowed.
        /// </summary>
        private ParsedDataHandler ParseReady;
        private BootLoaderDataHandler BootReady;
        /// <summary>
        /// Set by the parseLBRMessage branches whose reply should reach subscribers; checked at the
        /// end of that method to raise OnParsedDataReady.
        /// </summary>
        private bool parsedDataReady;
        /// <summary>
        /// Holds an LBRFilterModes value as an int and persists between LBRResponseFilter calls, so
        /// a frame split over several chunks resumes in the right state.
        /// </summary>
        private int mode;
        /// <summary>
        /// Holds the frame being collected, starting with '$' at index 0. A '\0' is written one
        /// slot past the last character in most modes.
        /// </summary>
        private char[] filteredData;
        /// <summary>
        /// Count of characters collected for the current frame. Every transition back to Search
        /// sets it to 0, so a new frame always starts at slot 0.
        /// </summary>
        private int filteredDataIndex;
        /// <summary>
        /// Text of the last completed frame, exposed through ExtractedString and passed by ref to
        /// parseLBRMessage.
        /// </summary>
        private string extractedString;


        // Constructor
        public LBR1()
        {
            // Room for 10000 characters. The overflow guard at the end of each filter step resets
            // the frame before the '\0' terminator could be written past the end.
            filteredData = new Char[10000];
            filteredDataIndex = 0;
            parsedDataReady = false;
            mode = 0;
        }

        // Parsed data event definitions
        public event ParsedDataHandler OnParsedDataReady
        {
            // Plain add and remove on the private delegate; the delegate is raised from
            // parseLBRMessage.
            add
            {
                ParseReady += value;
            }

            remove
            {
                ParseReady -= value;
            }
        }

        // Boot loader data event definitions
        public event BootLoaderDataHandler OnBootLoaderDataReady
        {
            // Plain add and remove on the private delegate; the delegate is raised from the
            // boot-loader steps of LBRResponseFilter.
            add
            {
                BootReady += value;
            }

            remove
            {
                BootReady -= value;
            }
        }

        /// <summary>
        /// Cleared at the start of each LBRResponseFilter call. Every finished frame is inserted at
        /// its front, so the first filteredDataIndex characters are always the frame just
        /// completed.
        /// </summary>
        private System.Text.StringBuilder message = new System.Text.StringBuilder();


        /// <summary>
        /// States of the frame filter. Search waits for '$', Identify reads the next character, and
        /// the other states collect a frame until its end marker.
        /// </summary>
        private enum LBRFilterModes
        {
            Search = 0,
            Identify = 1,
            CommandType = 2,
            CommandBody = 3,
            CommandError = 4,
            ASCIIDisplay = 5,
            MessageBody = 6,
            BootLoader = 7
        }


        /// <summary>
        /// Characters tested right after '$' to choose the frame type; the trailing numbers are the
        /// decimal codes.
        /// </summary>
        private enum LBRIdentifiers
        {
            StartChar = 0x24,    // 36
            CommandID = 0x4C,    // 76
            Status = 0x54,       // 84
            ASCIIBlock = 0x44,   // 68
            Message = 0x45,      // 69
            SBFBlock = 0x40,     // 64
            Terminator = 0x3E    // 62
        }


        /// <summary>
        /// Runs length characters of inputData through the frame state machine one at a time. A
        /// frame starts at '$'. The next character picks the type: 'L' for a command reply, 'D' for
        /// an ASCII display block, 'E' for an event message. A 'T' is stored without leaving
        /// Identify, so "$TD" becomes a display frame that still starts "$TD". '@' or any other
        /// character drops the frame. length must not exceed inputData.Length, or the index read
        /// throws.
        /// </summary>
        public void LBRResponseFilter(char[] inputData, int length)
        {
            int filterInputIndex = 0;
            message.Length = 0;

            while (filterInputIndex < length)
            {
                char inputBuffer = inputData[filterInputIndex++];
                switch (mode)
                {
                    case (int)LBRFilterModes.Search:
                        if (inputBuffer == (char)LBRIdentifiers.StartChar)  // $
                        {
                            // Only Search stores into slot 0, and every path into Search zeroes
                            // the index, so each extracted frame begins with '$'. parseLBRMessage
                            // relies on this when it treats a match at position 0 as no match.
                            filteredData[filteredDataIndex] = inputBuffer;
                            filteredDataIndex++;
                            mode = (int)LBRFilterModes.Identify;
                        }
                        break;

                    case (int)LBRFilterModes.Identify:
                        if (inputBuffer == (char)LBRIdentifiers.CommandID)  // L
                        {
                            filteredData[filteredDataIndex] = inputBuffer;
                            filteredDataIndex++;
                            mode = (int)LBRFilterModes.CommandType;
                        }
                        else if (inputBuffer == (char)LBRIdentifiers.Status)  // T
                        {
                            // Mode stays Identify, so the next character is tested again. For
                            // "$TD", 'D' then moves to ASCIIDisplay with "$TD" already in the
                            // buffer, which is what the "$TD" test in parseLBRMessage looks for.
                            filteredData[filteredDataIndex] = inputBuffer;
                            filteredDataIndex++;
                        }
                        else if (inputBuffer == (char)LBRIdentifiers.ASCIIBlock)  // D
                        {
                            filteredData[filteredDataIndex] = inputBuffer;
                            filteredDataIndex++;
                            mode = (int)LBRFilterModes.ASCIIDisplay;
                        }
                        else if (inputBuffer == (char)LBRIdentifiers.Message)  // E
                        {
                            filteredData[filteredDataIndex] = inputBuffer;
                            filteredDataIndex++;
                            mode = (int)LBRFilterModes.MessageBody;
                        }
                        else if (inputBuffer == (char)LBRIdentifiers.SBFBlock)  // @
                        {
                            // Frames starting "$@" are not collected; the filter drops them and
                            // waits for the next '$'.
                            filteredDataIndex = 0;
                            mode = (int)LBRFilterModes.Search;
                        }
                        else
                        {
                            filteredDataIndex = 0;
                            mode = (int)LBRFilterModes.Search;
                        }
                        break;

                    case (int)LBRFilterModes.CommandType:
                        // Copies the characters after "$L" until ':' or ';' opens a normal body,
                        // or '?' marks an error reply. Any other character stays in CommandType.
                        filteredData[filteredDataIndex] = inputBuffer;
                        filteredDataIndex++;
                        if (inputBuffer == ':' || inputBuffer == ';')
                        {
                            mode = (int)LBRFilterModes.CommandBody;
                        }
                        else if (inputBuffer == '?')
                        {
                            mode = (int)LBRFilterModes.CommandError;
                        }
                        break;

                    case (int)LBRFilterModes.CommandBody:
                        filteredData[filteredDataIndex] = inputBuffer;
                        filteredDataIndex++;
                        // The '\0' sits one past the last character and is never part of the
                        // extracted text, because ToString reads only filteredDataIndex
                        // characters.
                        filteredData[filteredDataIndex] = '\0';

                        // A '>' may also occur inside a reply. The frame ends only when the text
                        // so far holds a prompt marker ("SER", "USB" or "IP"); otherwise
                        // collecting goes on and the next '>' is checked again.
                        if (inputBuffer == '>')
                        {
                            // Inserting at position 0 puts this copy ahead of any frame inserted
                            // earlier in the same call, so ToString(0, filteredDataIndex) returns
                            // just this frame.
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);
                            if (extractedString.Contains("SER") || extractedString.Contains("USB") || extractedString.Contains("IP"))
                            {
                                parseLBRMessage(ref extractedString);
                                filteredDataIndex = 0;
                                mode = (int)LBRFilterModes.Search;
                            }
                            else if (extractedString.Contains("STOP"))
                            {
                                filteredDataIndex = 0;
                                mode = (int)LBRFilterModes.Search;
                            }
                        }
                        break;

                    // Error replies are collected up to the prompt and then dropped; they never
                    // reach parseLBRMessage.
                    case (int)LBRFilterModes.CommandError:
                        filteredData[filteredDataIndex] = inputBuffer;
                        filteredDataIndex++;
                        filteredData[filteredDataIndex] = '\0';

                        if (inputBuffer == '>')
                        {
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);
                            if (extractedString.Contains("SER") || extractedString.Contains("USB") || extractedString.Contains("IP"))
                            {
                                filteredDataIndex = 0;
                                mode = (int)LBRFilterModes.Search;
                            }
                        }
                        break;

                    case (int)LBRFilterModes.ASCIIDisplay:
                        filteredData[filteredDataIndex] = inputBuffer;
                        filteredDataIndex++;
                        filteredData[filteredDataIndex] = '\0';

                        if (inputBuffer == '>')
                        {
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);
                            // A display block can hold many '>' characters; only "####>" ends it.
                            // Earlier '>' characters leave the frame growing.
                            if (extractedString.Contains("####>"))
                            {
                                // Replaces any NUL characters that arrived in the received text
                                // with spaces before the block is parsed.
                                extractedString = extractedString.Replace('\0', ' ');
                                parseLBRMessage(ref extractedString);
                                filteredDataIndex = 0;
                                mode = (int)LBRFilterModes.Search;
                            }
                        }
                        break;

                    case (int)LBRFilterModes.MessageBody:
                        filteredData[filteredDataIndex] = inputBuffer;
                        filteredDataIndex++;
                        filteredData[filteredDataIndex] = '\0';

                        // Each '\r' re-tests all text since "$E", because the buffer is not
                        // cleared at line ends. A later line can therefore still match on the word
                        // found in an earlier one.
                        if (inputBuffer == '\r')
                        {
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);
                            // The boot-loader switch happens only while the firmware-upload reset
                            // menu is active; in other menus event messages are just collected
                            // until the prompt.
                            if (Program.menuIdent == "FWUploadReset")
                            {
                                if (extractedString.Contains("is booting"))
                                {
                                    // Clears the buffer and moves to step 1, so the following
                                    // characters are read as boot loader output rather than as '$'
                                    // frames.
                                    Program.myParser.sendMessage(LBREnterBootLoader);
                                    mode = (int)LBRFilterModes.BootLoader;
                                    filteredDataIndex = 0;
                                    Parser.bootLoaderInfo.step = 1;
                                }
                            }
                        }
                        else if (inputBuffer == '>')
                        {
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);
                            // At a prompt the event message is dropped unparsed and the filter
                            // returns to Search.
                            if (extractedString.Contains("SER") || extractedString.Contains("USB") || extractedString.Contains("IP") || extractedString.Contains("STOP"))
                            {
                                filteredDataIndex = 0;
                                mode = (int)LBRFilterModes.Search;
                            }
                        }
                        break;

                    // Boot loader output has no '$' header. Every character is collected, and
                    // Parser.bootLoaderInfo.step picks which end marker and which text to look
                    // for.
                    case (int)LBRFilterModes.BootLoader:
                        filteredData[filteredDataIndex] = inputBuffer;
                        filteredDataIndex++;
                        filteredData[filteredDataIndex] = '\0';

                        switch (Parser.bootLoaderInfo.step)
                        {
                            // Look for U-Boot message
                            case 1:
                                // Step 1 waits for a U-Boot prompt. If a normal receiver prompt
                                // shows up instead, the filter is reset to Search with step 0. A
                                // '>' matching neither leaves the buffer growing.
                                if (inputBuffer == '>')
                                {
                                    message.Insert(0, filteredData, 0, filteredDataIndex);
                                    extractedString = message.ToString(0, filteredDataIndex);
                                    if (extractedString.Contains("U-Boot"))
                                    {
                                        // Starts S-Record entry in the boot loader and clears the
                                        // buffer for step 2.
                                        Program.myParser.sendMessage(LBRStartRecordEntry);
                                        filteredDataIndex = 0;
                                        Parser.bootLoaderInfo.step = 2;
                                    }
                                    else if (extractedString.Contains("SER") || extractedString.Contains("USB") || extractedString.Contains("IP"))
                                    {
                                        resetLBRResponseFilter();
                                    }
                                }
                                break;

                            // Wait for S-Record download prompt
                            case 2:
                                // Step 2 is line based. The buffer is not cleared on a
                                // non-matching line, so the ready text is found even if it shares
                                // the buffer with earlier lines.
                                if (inputBuffer == '\n')
                                {
                                    message.Insert(0, filteredData, 0, filteredDataIndex);
                                    extractedString = message.ToString(0, filteredDataIndex);
                                    if (extractedString.Contains("Ready for S-Record download ..."))
                                    {
                                        Parser.bootLoaderInfo.step = 3;
                                        filteredDataIndex = 0;
                                        // Subscribers receive the info with step already 3,
                                        // marking that the boot loader is waiting for the
                                        // download.
                                        if (BootReady != null)
                                        {
                                            BootReady(this, ref Parser.bootLoaderInfo);
                                        }
                                    }
                                }
                                break;

                            // Wait for end of download
                            case 3:
                                // Step 3 waits for the load summary after the download. The buffer
                                // is cleared on every '>' whether or not the summary matched, so
                                // each test sees only text since the previous '>'.
                                if (inputBuffer == '>')
                                {
                                    message.Insert(0, filteredData, 0, filteredDataIndex);
                                    extractedString = message.ToString(0, filteredDataIndex);
                                    if (extractedString.Contains("U-Boot") && extractedString.Contains("First Load Addr") && extractedString.Contains("Last  Load Addr") && extractedString.Contains("Total Size") && extractedString.Contains("Start Addr"))
                                    {
                                        // Issues the copy to flash, then reports the new progress
                                        // text with step 4.
                                        Program.myParser.sendMessage(LBRCopyToFlash);
                                        Parser.bootLoaderInfo.progress = "\n\t\tCopying to DataFlash ...";
                                        Parser.bootLoaderInfo.step = 4;
                                        if (BootReady != null)
                                        {
                                            BootReady(this, ref Parser.bootLoaderInfo);
                                        }
                                    }
                                    filteredDataIndex = 0;
                                }
                                break;

                            // Wait for end of copy
                            case 4:
                                // Step 4 waits for the upgrade confirmation and then sends the
                                // boot command. As in step 3, the buffer clears on every '>'.
                                if (inputBuffer == '>')
                                {
                                    message.Insert(0, filteredData, 0, filteredDataIndex);
                                    extractedString = message.ToString(0, filteredDataIndex);
                                    if (extractedString.Contains("U-Boot") && extractedString.Contains("upgrade: executed"))
                                    {
                                        Program.myParser.sendMessage(LBRBootRtems);
                                        Parser.bootLoaderInfo.step = 5;
                                    }
                                    filteredDataIndex = 0;
                                }
                                break;

                            // Wait for return to normal response
                            case 5:
                                // Step 5 decides on the first '>'. A normal receiver prompt means
                                // success. Anything else sends "reset\r" and reports failure.
                                // Either way the menu returns to "FWUpload", the filter goes back
                                // to Search, and subscribers get the final progress text.
                                if (inputBuffer == '>')
                                {
                                    message.Insert(0, filteredData, 0, filteredDataIndex);
                                    extractedString = message.ToString(0, filteredDataIndex);
                                    if (extractedString.Contains("SER") || extractedString.Contains("USB") || extractedString.Contains("IP"))
                                    {
                                        Parser.bootLoaderInfo.progress = "\n\t\tInstallation Successful!";
                                    }
                                    else
                                    {
                                        Program.myParser.sendMessage("reset\r");
                                        Parser.bootLoaderInfo.progress = "\n\t\tInstallation Failed";
                                    }
                                    Program.menuIdent = "FWUpload";
                                    filteredDataIndex = 0;
                                    mode = (int)LBRFilterModes.Search;
                                    if (BootReady != null)
                                    {
                                        BootReady(this, ref Parser.bootLoaderInfo);
                                    }
                                }
                                break;
                        }
                        break;
                }

                // Make sure we don't overflow the display buffer
                if (filteredDataIndex >= filteredData.Length - 1)
                {
                    // With 10000 slots, storing the 9999th character moves the index to 9999 and
                    // writes '\0' into the last slot. The check 9999 >= 9999 then fires, so the
                    // partial frame is thrown away and the filter waits for a new '$'.
                    filteredDataIndex = 0;
                    mode = (int)LBRFilterModes.Search;
                }
            }
        }


        /// <summary>
        /// Works out which command the frame answers by testing, in order, whether it contains each
        /// command string; the first match wins. The matching branch writes into Parser.parseInfo,
        /// and some branches send the follow-up query. Branches that set parsedDataReady have
        /// OnParsedDataReady raised at the end.
        /// </summary>
        private void parseLBRMessage(ref String LBRMessage)
        {
            // Clears all three section flags so that, when the event fires, only the section
            // filled from this reply is marked.
            parsedDataReady = false;
            Parser.parseInfo.beamTableSection = false;
            Parser.parseInfo.selectedBeamSection = false;
            Parser.parseInfo.antennaPowerSection = false;

            // Results of Identification
            if (LBRMessage.Contains(LBRGetIdentification))
            {
                // Each value is the text that getWrappedString finds after its key, bounded by the
                // quote character.
                Parser.parseInfo.serialNumber = Program.myParser.getWrappedString(ref LBRMessage, "serialnr=", '"');
                Parser.parseInfo.platformName = Program.myParser.getWrappedString(ref LBRMessage, "hwplatform name=", '"');
                Parser.parseInfo.rxFullId = Program.myParser.getWrappedString(ref LBRMessage, "rxfullid=", '"');
                Parser.parseInfo.mainBoardType = Program.myParser.getWrappedString(ref LBRMessage, "mainboard type=", '"');
                Parser.parseInfo.demodulatorVersion = Program.myParser.getWrappedString(ref LBRMessage, "gnssfw version=", '"');
                Parser.parseInfo.decoderVersion = Program.myParser.getWrappedString(ref LBRMessage, "wadiff id=", '"');
                Parser.parseInfo.bootLoaderVersion = Program.myParser.getWrappedString(ref LBRMessage, "bootloader version=", '"');

                // Identify serial port descriptor from identification results (only looked for it first time)
                if (Program.myParser.ConnectionDescriptor == null)
                {
                    // On the first identification reply no event is raised; only the descriptor is
                    // taken. It is the text from the first "SER" (else "USB", else "IP") up to the
                    // next '>'. For example a frame ending "...SER1>" gives "SER1".
                    int prompt = -1;
                    if (LBRMessage.Contains("SER"))
                    {
                        prompt = LBRMessage.IndexOf("SER");
                    }
                    else if (LBRMessage.Contains("USB"))
                    {
                        prompt = LBRMessage.IndexOf("USB");
                    }
                    else if (LBRMessage.Contains("IP"))
                    {
                        prompt = LBRMessage.IndexOf("IP");
                    }

                    if (prompt >= 0)
                    {
                        int end = LBRMessage.IndexOf(">", prompt, LBRMessage.Length - prompt);
                        if (end > 0)
                        {
                            Program.myParser.ConnectionDescriptor = LBRMessage.Substring(prompt, end - prompt);
                        }
                    }
                }
                else // for successive calls to parser
                {
                    // Once a descriptor is known, later identification replies raise the event.
                    parsedDataReady = true;
                }
            }

            // Query of subscription information
            else if (LBRMessage.Contains(LBRGetSubscription))
            {
                String valueDecoded;
 
                // Service Status: Enabled/Disabled
                valueDecoded = Program.myParser.getCsvField(ref LBRMessage, 2, ">");
                // Field 2 holding "E" gives Enabled and "D" gives Disabled; any other value leaves
                // the previous status in place.
                if (valueDecoded.Contains("E"))
                {
                    Parser.parseInfo.serviceStatus = "Enabled";
                }
                else if (valueDecoded.Contains("D"))
                {
                    Parser.parseInfo.serviceStatus = "Disabled";
                }

                // Operating Mode
                valueDecoded = Program.myParser.getCsvField(ref LBRMessage, 3, ">");
                // Codes are tested by substring in the order 0, 7, 8, 9, and the first hit wins;
                // any field with none of them is reported as not valid for offshore use.
                if (valueDecoded.Contains("0"))
                {
                    Parser.parseInfo.operatingMode = "Unassigned";
                }
                else if (valueDecoded.Contains("7"))
                {
                    Parser.parseInfo.operatingMode = "Offshore, NCC Disable";
                }
                else if (valueDecoded.Contains("8"))
                {
                    Parser.parseInfo.operatingMode = "Offshore, Permanent Enable";
                }
                else if (valueDecoded.Contains("9"))
                {
                    Parser.parseInfo.operatingMode = "Offshore, User Accept Disable";
                }
                else
                {
                    Parser.parseInfo.operatingMode = ">> INVALID MODE FOR OFFSHORE USE <<";
                }

                // Disable Received
                valueDecoded = Program.myParser.getCsvField(ref LBRMessage, 4, ">");
                // "0" maps to no and "1" to yes; anything else keeps the previous value.
                if (valueDecoded.Contains("0"))
                {
                    Parser.parseInfo.disableReceived = "no";
                }
                else if (valueDecoded.Contains("1"))
                {
                    Parser.parseInfo.disableReceived = "yes";
                }

                // Service Character
                int index = 5;
                // Starting at field 5, skips every field that contains "T" and is longer than one
                // character. The first field that fails this test becomes the service character;
                // if getCsvField runs out and returns null, null is stored. index is left on that
                // field for the confirmation code below.
                while ((valueDecoded = Program.myParser.getCsvField(ref LBRMessage, index, ">")) != null)
                {
                    if (valueDecoded.Contains("T") && valueDecoded.Length > 1)
                    {
                        index++;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                Parser.parseInfo.serviceCharacter = valueDecoded;


                // Confirmation Code
                if (Parser.parseInfo.operatingMode == "Offshore, User Accept Disable")
                {
                    if (Parser.parseInfo.serviceStatus == "Disabled")
                    {
                        // The code sits three fields past the service character and is cut to its
                        // first four characters, unless the field starts with '\r'.
                        valueDecoded = Program.myParser.getCsvField(ref LBRMessage, index + 3, ">");
                        if (!valueDecoded.StartsWith("\r"))
                        {
                            Parser.parseInfo.confirmationCode = valueDecoded.Substring(0, 4);
                        }
                    }
                }

                parsedDataReady = true;
            }

            // Query of satellite beam table
            else if (LBRMessage.Contains(LBRListLBandBeams))
            {
                // Fills satelliteBeams: row 15 is the User1 entry and rows 0 to 14 the Lorlerix
                // entries. Column 4 takes the name up to the first comma. Column 0 takes
                // getWrappedString after "baud". Column 1 takes the character after the quote in
                // field 4. Column 2 takes field 1 without its leading space. Column 3 takes field
                // 2 with everything through "baud" removed.
                int indexLBand = 0;
                int indexNextRecord = 0;
                int indexSpaceAfterName = 0;
                int indexCommaAfterName = 0;
                String LBandMessage = null;
                String LBandBeam = null;
                Parser.parseInfo.beamTableSection = true;

                // See if there's an entry for user defined
                indexLBand = LBRMessage.IndexOf("User1", 0, LBRMessage.Length);
                // The frame starts with '$', so a real hit is never at position 0. indexNextRecord
                // keeps the end of the User1 line and becomes the start point for the Lorlerix
                // search.
                if (indexLBand > 0)
                {
                    indexNextRecord = LBRMessage.IndexOf('\r', indexLBand);
                    LBandMessage = LBRMessage.Substring(indexLBand, indexNextRecord - indexLBand);
                    // "nabled" matches both "Enabled" and "enabled". A User1 line without it
                    // clears columns 0 to 3 and keeps column 4.
                    if (LBandMessage.Contains("nabled"))
                    {
                        indexSpaceAfterName = LBandMessage.IndexOf("User1");
                        indexCommaAfterName = LBandMessage.IndexOf(',');
                        Parser.parseInfo.satelliteBeams[15, 4] = LBandMessage.Substring(indexSpaceAfterName, indexCommaAfterName - indexSpaceAfterName);
                        Parser.parseInfo.satelliteBeams[15, 0] = Program.myParser.getWrappedString(ref LBandMessage, "baud", '"');
                        LBandBeam = Program.myParser.getCsvField(ref LBandMessage, 4, "nabled");
                        if (LBandBeam.Contains('"'))
                        {
                            indexSpaceAfterName = LBandBeam.IndexOf('"');
                            LBandBeam = LBandBeam.Substring(indexSpaceAfterName + 1, 1);
                        }

                        Parser.parseInfo.satelliteBeams[15, 1] = LBandBeam;
                        LBandBeam = Program.myParser.getCsvField(ref LBandMessage, 1, "nabled");
                        if (LBandBeam.StartsWith(" "))
                        {
                            LBandBeam = LBandBeam.Substring(1, LBandBeam.Length - 1);
                            Parser.parseInfo.satelliteBeams[15, 2] = LBandBeam;
                        }

                        LBandBeam = Program.myParser.getCsvField(ref LBandMessage, 2, "nabled");
                        if (LBandBeam.Contains("baud"))
                        {
                            indexSpaceAfterName = LBandBeam.IndexOf("baud");
                            LBandBeam = LBandBeam.Substring(indexSpaceAfterName + 4);
                        }
                        Parser.parseInfo.satelliteBeams[15, 3] = LBandBeam;
                    }
                    else
                    {
                        Parser.parseInfo.satelliteBeams[15, 0] = null;
                        Parser.parseInfo.satelliteBeams[15, 1] = null;
                        Parser.parseInfo.satelliteBeams[15, 2] = null;
                        Parser.parseInfo.satelliteBeams[15, 3] = null;
                    }
                }
                else
                {
                    // With no User1 line at all, column 0 carries the label "User Defined" and
                    // columns 1 to 3 are cleared.
                    Parser.parseInfo.satelliteBeams[15, 0] = "User Defined";
                    Parser.parseInfo.satelliteBeams[15, 1] = null;
                    Parser.parseInfo.satelliteBeams[15, 2] = null;
                    Parser.parseInfo.satelliteBeams[15, 3] = null;
                }

                // Go through all satellite section (index 0 to 14)
                for (int index = 0; index < 15; index++)
                {
                    // Each search starts at the end of the previous line, so the 15 passes walk
                    // the Lorlerix lines in order. With no User1 line the first search starts at
                    // 0.
                    indexLBand = LBRMessage.IndexOf("Lorlerix", indexNextRecord, LBRMessage.Length - indexNextRecord);
                    if (indexLBand > 0)
                    {
                        indexNextRecord = LBRMessage.IndexOf('\r', indexLBand);
                        LBandMessage = LBRMessage.Substring(indexLBand, indexNextRecord - indexLBand);
                        // A Lorlerix line without "nabled" leaves its row exactly as it was. Once
                        // no more lines are found, every remaining row has columns 0 to 3 cleared.
                        if (LBandMessage.Contains("nabled"))
                        {
                            indexSpaceAfterName = LBandMessage.IndexOf("Lorlerix");
                            indexCommaAfterName = LBandMessage.IndexOf(',');
                            Parser.parseInfo.satelliteBeams[index, 4] = LBandMessage.Substring(indexSpaceAfterName, indexCommaAfterName - indexSpaceAfterName);
                            Parser.parseInfo.satelliteBeams[index, 0] = Program.myParser.getWrappedString(ref LBandMessage, "baud", '"');
                            LBandBeam = Program.myParser.getCsvField(ref LBandMessage, 4, "nabled");
                            if (LBandBeam.StartsWith("\""))
                            {
                                LBandBeam = LBandBeam.Substring(1, 1);
                            }

                            Parser.parseInfo.satelliteBeams[index, 1] = LBandBeam;
                            LBandBeam = Program.myParser.getCsvField(ref LBandMessage, 1, "nabled");
                            if (LBandBeam.StartsWith(" "))
                            {
                                LBandBeam = LBandBeam.Substring(1, LBandBeam.Length - 1);
                                Parser.parseInfo.satelliteBeams[index, 2] = LBandBeam;
                            }

                            LBandBeam = Program.myParser.getCsvField(ref LBandMessage, 2, "nabled");
                            if (LBandBeam.Contains("baud"))
                            {
                                indexSpaceAfterName = LBandBeam.IndexOf("baud");
                                LBandBeam = LBandBeam.Substring(indexSpaceAfterName + 4);
                            }
                            Parser.parseInfo.satelliteBeams[index, 3] = LBandBeam;
                        }
                    }
                    else
                    {
                        Parser.parseInfo.satelliteBeams[index, 0] = null;
                        Parser.parseInfo.satelliteBeams[index, 1] = null;
                        Parser.parseInfo.satelliteBeams[index, 2] = null;
                        Parser.parseInfo.satelliteBeams[index, 3] = null;
                    }

                }

                // The select mode query is sent before the event fires at the end of this method.
                // Its reply then lands in the glsm branch, which in turn asks for antenna power.
                parsedDataReady = true;

                // Get LBand select mode
                Program.myParser.sendMessage(CLBRGetLBandSelectMode);

            }

            // Message for selection of satellite beam table
            else if (LBRMessage.Contains(LBRSetLBandBeams))
            {
                // query serial port for satellite beam table for input into main menu
                Program.myParser.sendMessage(CLBRListLBandBeams);
            }

            // Query of satellite beam selection
            else if (LBRMessage.Contains(LBRGetLBandSelectMode))
            {
                // Takes field 3 of the LBandSelectMode line, drops one leading space and stores it
                // as the selected beam.
                int indexLBandSelectMode;
                int indexNextRecord;
                String LBandSelectMode = null;
                Parser.parseInfo.selectedBeamSection = true;

                indexLBandSelectMode = LBRMessage.IndexOf("LBandSelectMode", 0, LBRMessage.Length);
                if (indexLBandSelectMode > 0)
                {
                    indexNextRecord = LBRMessage.IndexOf('\r', indexLBandSelectMode, LBRMessage.Length - indexLBandSelectMode);
                    // The substring keeps the '\r' (length + 1), so getCsvField can use "\r" as
                    // the end marker.
                    LBandSelectMode = LBRMessage.Substring(indexLBandSelectMode, indexNextRecord - indexLBandSelectMode + 1);
                    LBandSelectMode = Program.myParser.getCsvField(ref LBandSelectMode, 3, "\r");
                    if (LBandSelectMode.StartsWith(" "))
                    {
                        LBandSelectMode = LBandSelectMode.Substring(1, LBandSelectMode.Length - 1);
                    }
                    Parser.parseInfo.selectedBeam = LBandSelectMode;
                }

                // Sends the antenna power query, whose reply is handled by the gapw branch below.
                parsedDataReady = true;

                // Get Antenna Power
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetAntennaPower);
            }

            // Message for selection of satellite beam
            else if (LBRMessage.Contains(LBRSetLBandSelectMode))
            {
                // query serial port for satellite beam for input into main menu
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetLBandSelectMode);
            }

            // Query of antenna power level
            else if (LBRMessage.Contains(LBRGetAntennaPower))
            {
                // Takes field 2 of the AntennaPower line, including its '\r', with leading spaces
                // trimmed.
                int indexAntennaPower;
                int indexNextRecord;
                String APower = null;
                Parser.parseInfo.antennaPowerSection = true;

                indexAntennaPower = LBRMessage.IndexOf("AntennaPower", 0, LBRMessage.Length);
                if (indexAntennaPower > 0)
                {
                    indexNextRecord = LBRMessage.IndexOf('\r', indexAntennaPower, LBRMessage.Length - indexAntennaPower);
                    APower = LBRMessage.Substring(indexAntennaPower, indexNextRecord - indexAntennaPower + 1);
                    Parser.parseInfo.antennaPower = Program.myParser.getCsvField(ref APower, 2, "\r");
                    if (Parser.parseInfo.antennaPower.StartsWith(" "))
                    {
                        Parser.parseInfo.antennaPower = Parser.parseInfo.antennaPower.TrimStart(' ');    // string trim function
                    }
                }

                parsedDataReady = true;
            }

            // Message for setting of antenna power level
            else if (LBRMessage.Contains(LBRSetAntennaPower))
            {
                // A set-power echo only triggers a fresh query; the gapw reply then refreshes the
                // shown value.
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetAntennaPower);
            }

            // results of query of communications settings
            else if (LBRMessage.Contains(LBRGetComSettings))
            {
                // Fills portSettings columns 0 (baud) and 1 (frame format) for up to three SER
                // lines. No event is raised here; the chain continues with the data in/out query.
                int indexComPort, nextCrCommaPosition, indexBaudAtEnd;
                int index;
                String comPort = null;
                String baud = null;

                indexComPort = 0;
                nextCrCommaPosition = 0;
                indexBaudAtEnd = 0;
                // Reads at most three SER port lines, which become rows 0 to 2 of portSettings. If
                // fewer ports are found, the rows left over keep their earlier values. The closing
                // prompt ("SER1>") also holds "SER", but no '\r' follows it, so the search ends
                // there.
                for (index = 0; index < 3; index++)
                {
                    indexComPort = LBRMessage.IndexOf("SER", nextCrCommaPosition, LBRMessage.Length - nextCrCommaPosition);
                    if (indexComPort > 0)
                    {
                        // With no '\r' after the match, the hit is the closing prompt and the loop
                        // stops.
                        nextCrCommaPosition = LBRMessage.IndexOf('\r', indexComPort);
                        if (nextCrCommaPosition < 0)
                            break;
                        comPort = LBRMessage.Substring(indexComPort, nextCrCommaPosition - indexComPort);
                        indexBaudAtEnd = comPort.IndexOf("baud", 0, comPort.Length);
                        // Field 1 starts with "baud", possibly after one space, so 4 or 5
                        // characters are skipped. For example " baud115200" becomes "115200".
                        if (indexBaudAtEnd > 0)
                        {
                            baud = Program.myParser.getCsvField(ref comPort, 1, "none");
                            indexComPort = (baud.StartsWith(" ")) ? 5 : 4;
                            Parser.parseInfo.portSettings[index, 0] = baud.Substring(indexComPort);
                        }
                        // Column 1 is set to "8-N-1" only when fields 2, 3 and 4 hold bits8, No
                        // and bit1; otherwise it keeps its earlier value.
                        baud = Program.myParser.getCsvField(ref comPort, 2, "none");
                        if (baud.Contains("bits8"))
                        {
                            baud = Program.myParser.getCsvField(ref comPort, 3, "none");
                            if (baud.Contains("No"))
                            {
                                baud = Program.myParser.getCsvField(ref comPort, 4, "none");
                                if (baud.Contains("bit1"))
                                {
                                    Parser.parseInfo.portSettings[index, 1] = "8-N-1";
                                }
                            }
                        }
                    }
                }
                // Next link in the chain: gcs leads to gdio, then to gso, and only the gso reply
                // raises the event.
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetDataInOut);

            }

            // results of query of data in/data out settings
            else if (LBRMessage.Contains(LBRGetDataInOut))
            {
                // For up to three SER lines, column 2 gets field 1 and column 3 gets field 2 of
                // the data in/out line, with one leading space removed.
                int indexcomPort = 0;
                int nextCrCommaPosition = 0;
                int subIndex = 0;
                String comPort = null;
                String setting = null;
                for (int index = 0; index < 3; index++)
                {
                    if ((indexcomPort = LBRMessage.IndexOf("SER", nextCrCommaPosition, LBRMessage.Length - nextCrCommaPosition)) > 0)
                    {
                        nextCrCommaPosition = LBRMessage.IndexOf('\r', indexcomPort);
                        if (nextCrCommaPosition < 0)
                            break;  // The closing prompt, as in the com settings above.
                        comPort = LBRMessage.Substring(indexcomPort, nextCrCommaPosition - indexcomPort);
                        setting = Program.myParser.getCsvField(ref comPort, 1, ")");
                        subIndex = (setting.StartsWith(" ")) ? 1 : 0;
                        Parser.parseInfo.portSettings[index, 2] = setting.Substring(subIndex);
                        setting = Program.myParser.getCsvField(ref comPort, 2, ")");
                        subIndex = (setting.StartsWith(" ")) ? 1 : 0;
                        Parser.parseInfo.portSettings[index, 3] = setting.Substring(subIndex);
                    }
                }
                // Sends the SBF output query, which finishes this chain.
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetSBFOutput);
            }

            // results of query of SBF output settings
            else if (LBRMessage.Contains(LBRGetSBFOutput))
            {
                // Reads the four status flags from field 3 of the SBFOutput line. This happens
                // only when that line mentions SER1 and OnChange; otherwise the flags keep their
                // earlier values, yet the event is still raised.
                int indexSBFOut = 0;
                int indexNextRecord = 0;
                String SBFOutput = null;
                String SBFMessage = null;

                indexSBFOut = LBRMessage.IndexOf("SBFOutput", 0, LBRMessage.Length);
                if (indexSBFOut > 0)
                {
                    indexNextRecord = LBRMessage.IndexOf('\r', indexSBFOut);
                    SBFOutput = LBRMessage.Substring(indexSBFOut, indexNextRecord - indexSBFOut);
                    if (SBFOutput.Contains("SER1") && SBFOutput.Contains("OnChange"))
                    {
                        SBFMessage = Program.myParser.getCsvField(ref SBFOutput, 3, "OnChange");
                        // Each flag is true when its block name appears anywhere in field 3.
                        Parser.parseInfo.lbandReceiverStatus = (SBFMessage.Contains("LBandReceiverStatus")) ? true : false;
                        Parser.parseInfo.lbandTrackerStatus = (SBFMessage.Contains("LBandTrackerStatus")) ? true : false;
                        Parser.parseInfo.lorlerixDecoderStatus = (SBFMessage.Contains("LorlerixDecoderStatus")) ? true : false;
                        Parser.parseInfo.lorlerixMessages = (SBFMessage.Contains("LorlerixMessages")) ? true : false;
                    }
                }

                parsedDataReady = true;

            }

            // results of listing of LORLERIX reference stations
            else if (LBRMessage.Contains(LBRListReferenceStations))
            {
                // Rebuilds column 0 of referenceStations from up to 40 LorlerixReferenceStation
                // lines, taking field 1 with leading spaces trimmed.
                int index = 0;
                int indexRefStation;
                int indexNextRecord = 0;
                String refStations = null;
                String refStation = null;

                // Clears every row and column first, so stations from an earlier, longer list and
                // their yes/no marks do not survive.
                Array.Clear(Parser.parseInfo.referenceStations, 0, Parser.parseInfo.referenceStations.Length);

                while (index < 40)
                {
                    if ((indexRefStation = LBRMessage.IndexOf("LorlerixReferenceStation", indexNextRecord, LBRMessage.Length - indexNextRecord)) > 0)
                    {
                        indexNextRecord = LBRMessage.IndexOf('\r', indexRefStation);
                        refStations = LBRMessage.Substring(indexRefStation, indexNextRecord - indexRefStation + 1);
                        refStation = Program.myParser.getCsvField(ref refStations, 1, "\r");
                        if (refStation.StartsWith(" "))
                        {
                            refStation = refStation.TrimStart(' ');
                        }
                        Parser.parseInfo.referenceStations[index, 0] = refStation;
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }

                // The selection query follows so columns 1 and 2 can be filled against this list.
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetReferenceStations);
            }

            // results of query of currently selected LORLERIX reference stations
            else if (LBRMessage.Contains(LBRGetReferenceStations))
            {
                // Reads up to two LorlerixReferenceStations lines. The first fills column 1 and
                // the second fills column 2 of every listed station with "yes" or "no".
                int indexBL, indexVRS;
                int indexNextRecord = 0;
                String blLine = null;
                String rtcmLine = null;

                for (indexBL = 1; indexBL < 3; indexBL++)
                {
                    if ((indexVRS = LBRMessage.IndexOf("LorlerixReferenceStations", indexNextRecord, LBRMessage.Length - indexNextRecord)) > 0)
                    {
                        indexNextRecord = LBRMessage.IndexOf('\r', indexVRS);
                        blLine = LBRMessage.Substring(indexVRS, indexNextRecord - indexVRS + 1);
                        // The RTCM value is the text between quotes after "RTCM".
                        rtcmLine = Program.myParser.getWrappedString(ref blLine, "RTCM", '"');

                        // List no data
                        if (rtcmLine.Equals("none"))
                        {
                            // "none" marks every known station "no", and "all" marks every one
                            // "yes". Only rows with a name in column 0 are touched.
                            for (int innerIndex = 0; innerIndex < 40; innerIndex++)
                            {
                                if (Parser.parseInfo.referenceStations[innerIndex, 0] != null)
                                {
                                    Parser.parseInfo.referenceStations[innerIndex, indexBL] = "no";
                                }
                            }
                        }
                        // List all data
                        else if (rtcmLine.Equals("all"))
                        {
                            for (int innerIndex = 0; innerIndex < 40; innerIndex++)
                            {
                                if (Parser.parseInfo.referenceStations[innerIndex, 0] != null)
                                {
                                    Parser.parseInfo.referenceStations[innerIndex, indexBL] = "yes";
                                }
                            }
                        }
                        // List all but ...
                        else if (rtcmLine.Contains("all-"))
                        {
                            // "all-" lists the excluded stations. A station whose name occurs
                            // anywhere in the line is marked "no" and the rest "yes"; the match is
                            // by substring.
                            for (int innerIndex = 0; innerIndex < 40; innerIndex++)
                            {
                                if (Parser.parseInfo.referenceStations[innerIndex, 0] != null)
                                {
                                    if (rtcmLine.Contains(Parser.parseInfo.referenceStations[innerIndex, 0]))
                                    {
                                        Parser.parseInfo.referenceStations[innerIndex, indexBL] = "no";
                                    }
                                    else
                                    {
                                        Parser.parseInfo.referenceStations[innerIndex, indexBL] = "yes";
                                    }
                                }
                            }
                        }
                        // Combination of stations
                        else if (rtcmLine != null)
                        {
                            // Any other value lists the chosen stations. Names found in the line
                            // are marked "yes" and all others "no".
                            for (int innerIndex = 0; innerIndex < 40; innerIndex++)
                            {
                                if (Parser.parseInfo.referenceStations[innerIndex, 0] != null)
                                {
                                    if (rtcmLine.Contains(Parser.parseInfo.referenceStations[innerIndex, 0]))
                                    {
                                        Parser.parseInfo.referenceStations[innerIndex, indexBL] = "yes";
                                    }
                                    else
                                    {
                                        Parser.parseInfo.referenceStations[innerIndex, indexBL] = "no";
                                    }
                                }
                            }
                        }
                    }
                }
                // Final wrap up of response to query of reference stations
                parsedDataReady = true;
            }

            // results of setting of LORLERIX reference sations
            else if (LBRMessage.Contains(LBRSetReferenceStations))
            {
                // A set echo only triggers a fresh selection query, so the columns are rebuilt
                // from the receiver's state.
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetReferenceStations);
            }

            // results of setting of access code
            else if (LBRMessage.Contains(LBRSetAccessCode0000))
            {
                // Don't want code reset to 7777 shown in message field in GUI --- swallow it
                Program.myParser.sendMessage(Program.myLBR1.CLBRSetAccessCode7777);
            }
            else if (LBRMessage.Contains(LBRSetAccessCode7777))
            {
                // Don't want code reset to 7777 shown in message field in GUI --- swallow it
            }

            // results of polling signal status in TD format
            else if (LBRMessage.Contains("$TD") && Program.menuIdent == "signalStatus")
            {
                // "$TD" frames arrive through the ASCII display path; they raise the event only
                // while the signal status menu is active and change no parse data here.
                parsedDataReady = true;
            }

            // Spew to message window
            if (parsedDataReady)
            {
                // parseInfo is passed by ref. The flag is cleared only after a raise, but the next
                // call clears it at the top anyway.
                if (ParseReady != null)
                {
                    ParseReady(this, ref Parser.parseInfo);
                    parsedDataReady = false;
                }

            }

        }


        /// <summary>
        /// Read-only accessors handing the command strings to other classes. CLBRSetLBandBeams,
        /// CLBRSetLBandSelectMode and CLBRSetAntennaPower return strings that end in a comma and
        /// carry no line ending, unlike the query strings.
        /// </summary>
        public string CLBRGetIdentification
        {
            get { return LBRGetIdentification; }
        }


        public string CLBRGetSubscription
        {
            get { return LBRGetSubscription; }
        }


        public string CLBRSetASCIIDisplayOutput
        {
            get { return LBRSetASCIIDisplayOutput; }
        }


        public string CLBRListLBandBeams
        {
            get { return LBRListLBandBeams; }
        }


        public string CLBRGetLBandBeams
        {
            get { return LBRGetLBandBeams; }
        }


        public string CLBRSetLBandBeams
        {
            get { return LBRSetLBandBeams; }
        }


        public string CLBRGetLBandSelectMode
        {
            get { return LBRGetLBandSelectMode; }
        }


        public string CLBRSetLBandSelectMode
        {
            get { return LBRSetLBandSelectMode; }
        }


        public string CLBRGetAntennaPower
        {
            get { return LBRGetAntennaPower; }
        }


        public string CLBRSetAntennaPower
        {
            get { return LBRSetAntennaPower; }
        }


        public string CLBRListReferenceStations
        {
            get { return LBRListReferenceStations; }
        }


        public string CLBRGetReferenceStations
        {
            get { return LBRGetReferenceStations; }
        }


        public string CLBRSetAccessCode0000
        {
            get { return LBRSetAccessCode0000; }
        }


        public string CLBRSetAccessCode7777
        {
            get { return LBRSetAccessCode7777; }
        }


        public string CLBRGetComSettings
        {
            get { return LBRGetComSettings; }
        }


        public string CLBRGetDataInOut
        {
            get { return LBRGetDataInOut; }
        }


        public string CLBRGetSBFOutput
        {
            get { return LBRGetSBFOutput; }
        }


        public string CLBRSaveSettings
        {
            get { return LBRSaveSettings; }
        }


        public string CLBRHardResetNone
        {
            get { return LBRHardResetNone; }
        }


        /// <summary>
        /// Text of the most recently completed frame, updated at every end marker the filter
        /// checks, whether or not that frame was parsed.
        /// </summary>
        public string ExtractedString
        {
            get { return extractedString; }
        }


        /// <summary>
        /// Drops any partial frame, returns the filter to Search and sets the boot-loader step to
        /// 0. The boot-loader mode calls it when a normal receiver prompt appears at step 1.
        /// </summary>
        public void resetLBRResponseFilter()
        {
            filteredDataIndex = 0;
            mode = 0;
            Parser.bootLoaderInfo.step = 0;
        }
    }
}
