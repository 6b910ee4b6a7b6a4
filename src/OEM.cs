/*
 * Splits a stream of serial characters into '$'-started, '\n'-ended sentences, parses the
 * recognised ones and writes the results into the shared static Parser.parseInfo and
 * Parser.bootLoaderInfo structures. OEMResponseFilter keeps its partial sentence in filteredData,
 * filteredDataIndex and mode between calls, so one sentence may arrive over several reads; each
 * finished sentence goes to parseOEMMessage. That method picks a branch from the sentence's first
 * field, fills the matching fields, and for some replies sends the next query through
 * Program.myParser.sendMessage, so beam, reference-station and port readings arrive as chains of
 * query and reply. Subscribers are told through OnParsedDataReady, or OnBootLoaderDataReady during
 * firmware upload, and the query sentences are exposed as read-only properties.
 */
using System;
using System.Text;

namespace LBAND_Control
{
    /// <summary>
    /// Holds filter state across calls, so a single instance must be fed the received chunks in
    /// arrival order and not from two threads at once.
    /// </summary>
    public class OEM
    {
        #region Private Resources

        // Message command sets destined for the OEM - $PRPS sentences.
        private const string OEMGetErrorStatus = "$PRPS,QRY,DDE*1E\r\n";
        /// <summary>
        /// Complete sentences with checksum and CRLF already appended; they are sent exactly as
        /// they are returned by the matching properties.
        /// </summary>
        private const string OEMGetFWVersions = "$PRPS,QRY,DDV*0D\r\n";
        private const string OEMGetSubscription = "$PRPS,QRY,VST*0A\r\n";
        private const string OEMGetSignalStatus = "$PRPS,QRY,DDS*08\r\n";
        private const string OEMGetDiagnosticData = "$PRPS,QRY,DDX*03\r\n";
        private const string OEMGetGPSData = "$PRPS,QRY,GGA*1A\r\n";
        private const string OEMGetChannelSelect = "$PRPS,QRY,DDD*1F\r\n";
        /// <summary>
        /// A prefix only: the DDC branch appends a two-digit beam number, '*', a checksum and CRLF
        /// before sending it.
        /// </summary>
        private const string OEMGetChannelData = "$PRPS,QRY,DDC,";
        /// <summary>
        /// Prefix without checksum or line end; the caller must finish the sentence before it is
        /// sent.
        /// </summary>
        private const string OEMSetChannel = "$PRPS,DDD,M,";
        private const string OEMSetChannelData = "$PRPS,DDC,";
        private const string OEMGetRefList = "$PRPS,QRY,DDL*17\r\n";
        private const string OEMGetRefSelected = "$PRPS,QRY,DDR,0*15\r\n";
        /// <summary>
        /// Prefix only: the DDP branch appends the port digit and direction letter, for example
        /// "1,R*", then the checksum and CRLF.
        /// </summary>
        private const string OEMGetComSettings = "$PRPS,QRY,DDP,";

        // Bootloader command sets destined for the OEM.
        private const string OEMEnterProgrammingMode = "$PRPS,DPM,1*69\r\n";
        /// <summary>
        /// Sent unchanged, like the queries above; the ACK replies they draw are handled by the
        /// bootloader part of parseOEMMessage.
        /// </summary>
        private const string OEMFlashReset = "$PRPS,DPM,2*6A\r\n";
        private const string OEMExitProgrammingMode = "$PRPS,DPM,0*68\r\n";

        // Message handler prototypes
        public delegate void ParsedDataHandler(object parser, ref ParsedInfoEventArgs e);
        /// <summary>
        /// Both delegates take the event arguments by ref, so a handler gets the caller's
        /// Parser.parseInfo or Parser.bootLoaderInfo variable itself and may change or replace it.
        /// </summary>
        public delegate void BootLoaderDataHandler(object loader, ref BootLoaderEventArgs e);

        // Delegate and event declarations.
        private event ParsedDataHandler e_ParsedDataReady;
        private event BootLoaderDataHandler e_BootLoaderDataReady;

        /// <summary>
        /// Reused for each finished sentence: its length is set to zero at the start of each
        /// OEMResponseFilter call, and each sentence is inserted at its front and read back by its
        /// first filteredDataIndex characters only.
        /// </summary>
        private System.Text.StringBuilder message = new System.Text.StringBuilder();

        // Local status variables.
        private bool parsedDataReady;
        /// <summary>
        /// Flips on each block acknowledgement during firmware upload, so the progress text changes
        /// each time; it keeps its value between calls.
        /// </summary>
        private bool blockEven;
        /// <summary>
        /// Holds an OEMFilterModes value as an int, compared with casts in the switch of
        /// OEMResponseFilter.
        /// </summary>
        private int mode;
        /// <summary>
        /// The sentence being put together, kept between calls so that a sentence split over two
        /// serial reads is rebuilt whole.
        /// </summary>
        private char[] filteredData;
        /// <summary>
        /// The next free slot in filteredData, which is also the length of the partial sentence so
        /// far.
        /// </summary>
        private int filteredDataIndex;
        private string extractedString;

        // The class constructor.
        public OEM()
        {
            // With 1024 slots the overflow check drops a sentence once the index reaches 1023, so
            // the '\0' written after the last character always fits.
            this.filteredData = new char[1024];
            this.filteredDataIndex = 0;
            this.parsedDataReady = false;
            this.blockEven = false;
            // Starting in Search means any bytes before the first '$' are ignored.
            this.mode = (int)OEMFilterModes.Search;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The accessors only forward to the private event, so subscribe and unsubscribe behave as
        /// for a plain event.
        /// </summary>
        public event ParsedDataHandler OnParsedDataReady
        {
            add
            {
                e_ParsedDataReady += value;
            }
            remove
            {
                e_ParsedDataReady -= value;
            }
        }

        public event BootLoaderDataHandler OnBootLoaderDataReady
        {
            add
            {
                e_BootLoaderDataReady += value;
            }
            remove
            {
                e_BootLoaderDataReady -= value;
            }
        }

        #endregion

        #region Public Code - OEM Output Code

        /// <summary>
        /// Reads the first length characters of inputData through a three-step state machine. For
        /// "$PRPS,DDD,M,03" followed by CRLF: Search keeps the '$', Identify collects up to the
        /// first ',' to get "$PRPS," and accepts it, and CommandType collects up to '\n' and passes
        /// the whole sentence, CR and LF included, to parseOEMMessage. A header such as "$GPGGA,"
        /// has neither PRPS nor PVERIC and is dropped up to the next '$'. length must not exceed
        /// inputData.Length.
        /// </summary>
        public void OEMResponseFilter(char[] inputData, int length)
        {
            int i = 0;
            char ch;

            // Only the builder is emptied here; a half-finished sentence in filteredData stays, so
            // the next call carries on where this one stopped.
            this.message.Length = 0;

            while (i < length)
            {
                ch = inputData[i++];

                // A sentence too long for the filter buffer is discarded; look for the next one.
                if (mode != (int)OEMFilterModes.Search && filteredDataIndex >= filteredData.Length - 1)
                {
                    // The partial sentence is dropped, and the character just read is then handled
                    // in Search mode, so it counts only if it is a new '$'.
                    filteredDataIndex = 0;
                    mode = (int)OEMFilterModes.Search;
                }

                switch (mode)
                {
                    case ((int)OEMFilterModes.Search):
                        // Await the '$' sentence delimiter.
                        if (ch == (char)OEMIdentifiers.StartChar)
                        {
                            // We have found the OEM message start character.
                            filteredData[filteredDataIndex++] = ch;
                            // Every other character seen while searching is thrown away.
                            mode = (int)OEMFilterModes.Identify;
                        }
                        break;

                    case ((int)OEMFilterModes.Identify):
                        // The header is stored along with its ',' and stays in the buffer, so the
                        // sentence passed on later still starts with "$PRPS," or "$PVERIC,".
                        filteredData[filteredDataIndex++] = ch;

                        // Find the OEM message type.
                        // We will get either $PRPS or $PVERIC
                        if (ch == (char)OEMIdentifiers.FieldTerminator)
                        {
                            // We have found the first OEM command name field terminator.
                            filteredData[filteredDataIndex] = '\0';
                            // The copy goes to the front of the builder, and ToString(0,
                            // filteredDataIndex) takes exactly the header read so far, without the
                            // '\0'.
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);

                            // We have a recognized OEM message type - we will not deal with ADVL and debug messages.
                            if (extractedString.Contains("PRPS") || extractedString.Contains("PVERIC"))
                            {
                                // This is a substring test, so any header holding PRPS or PVERIC
                                // anywhere is accepted.
                                mode = (int)OEMFilterModes.CommandType;
                            }
                            else
                            {
                                // We have a message type we don't recognize: reset and look for new message.
                                filteredDataIndex = 0;
                                mode = (int)OEMFilterModes.Search;
                            }
                        }
                        break;

                    case ((int)OEMFilterModes.CommandType):
                        // Characters are stored up to and including '\n', so the '\r' before it is
                        // also part of the sentence.
                        filteredData[filteredDataIndex] = ch;
                        filteredDataIndex++;

                        // Find end of the sentence.
                        if (ch == (char)OEMIdentifiers.StringTerminator)
                        {
                            filteredData[filteredDataIndex] = '\0';
                            message.Insert(0, filteredData, 0, filteredDataIndex);
                            extractedString = message.ToString(0, filteredDataIndex);

                            // parseOEMMessage may send follow-up queries at this point, before the
                            // rest of this chunk is filtered.
                            this.parseOEMMessage(ref extractedString);

                            // Resetting after each sentence lets one chunk hold several sentences;
                            // each is parsed in turn inside the same loop.
                            filteredDataIndex = 0;              // Reset for next message.
                            mode = (int)OEMFilterModes.Search;  // Start looking for next message.
                        }
                        break;
                }
            }
        }

        #endregion

        #region Public Code - OEM Output Code

        /// <summary>
        /// Picks a branch from the field holding the message type, reads further fields with
        /// Program.myParser.getCsvField, and stores text forms in Parser.parseInfo. Branches that
        /// finish a displayable set of data set parsedDataReady, and the single check at the end
        /// raises OnParsedDataReady. Several branches also send the next query, so the device's
        /// replies come back here one after another. Substring and index calls expect fields of the
        /// lengths noted at each step.
        /// </summary>
        private void parseOEMMessage(ref string OEMMessage)
        {
            int j;
            uint hexBeam;
            string csvField;
            string csvFieldGPS1, csvFieldGPS2;
            int beamNumber;
            char rate;
            int refCount;
            string refField;
            int portNumber;
            string comPort;
            string ioMode;
            string comSpeed;
            string comParity;
            string speedText;
            string parityText;

            // Only branches that set this flag lead to the parsed-data event at the end; DDL, the
            // ACK branch and unmatched sentences never do.
            this.parsedDataReady = false;

            // Clear down our output structs ready for new data - apart from those which initiate the transmission of subsequent command sentences to the OEM (i.e. selector codes).
            Parser.parseInfo.statusSection = false;
            Parser.parseInfo.diagnosticSection = false;
            Parser.parseInfo.gpsDataSection = false;
            Parser.parseInfo.beamTableSection = false;
            Parser.parseInfo.selectedBeamSection = false;
            Parser.parseInfo.antennaPowerSection = false;

            // Find out what kind of message it is.
            csvField = Program.myParser.getCsvField(ref OEMMessage, 1, "\n");

            // Step 2: if the message type is relevant, parse and store the data in the appropriate data structure.
            if (csvField.Contains("DDE"))       // Error Status.
            {
                // A source or type code other than "0" or "1" leaves the earlier errorSource or
                // errorType as it was.
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                switch (csvField)
                {
                    case ("0"):
                        Parser.parseInfo.errorSource = "Demodulator";
                        break;
                    case ("1"):
                        Parser.parseInfo.errorSource = "Decoder";
                        break;
                }
                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                switch (csvField)
                {
                    case ("0"):
                        Parser.parseInfo.errorType = "Non-fatal";
                        break;
                    case ("1"):
                        Parser.parseInfo.errorType = "Fatal";
                        break;
                }
                csvField = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                // The error code field must hold at least two characters; anything after the first
                // two is dropped before the lookup.
                csvField = csvField.Substring(0, 2);  // Take off error code checksum.
                switch (csvField)
                {
                    case ("00"):
                        Parser.parseInfo.errorNumber = "No errors";
                        break;
                    case ("0F"):
                        Parser.parseInfo.errorNumber = "DSP Host Port communication fail on boot code download";
                        break;
                    case ("20"):
                        Parser.parseInfo.errorNumber = "PIA initialization failure on boot";
                        break;
                    case ("21"):
                        Parser.parseInfo.errorNumber = "PIA process failure";
                        break;
                    default:
                        Parser.parseInfo.errorNumber = "Unrecognised error code";
                        break;
                }
                if (Program.myParser.ConnectionDescriptor == null)
                {
                    // The descriptor is set only while it is still null, so a value set earlier is
                    // kept.
                    Program.myParser.ConnectionDescriptor = "PRPS"; // Only has a value if a connect message arrived first.
                }
                this.parsedDataReady = true;
            }

            else if (csvField.Contains("DDV"))      // Firmware Versions.
            {
                // Fields 2 to 5 are stored as they arrive; only the last field is trimmed.
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                Parser.parseInfo.serialNumber = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                Parser.parseInfo.bootLoaderVersion = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                Parser.parseInfo.decoderVersion = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 5, "\n");
                Parser.parseInfo.mainBoardType = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 6, "\n");
                // Keeps the first three characters of the last field and drops the '*' and
                // checksum after them; the field must hold at least three characters.
                csvField = csvField.Substring(0, 3);  // Take off checksum.
                Parser.parseInfo.demodulatorVersion = csvField;
                if (Program.myParser.ConnectionDescriptor == null)
                {
                    Program.myParser.ConnectionDescriptor = "PRPS"; // Only has a value if a connect message arrived first.
                }
                this.parsedDataReady = true;
            }

            else if (csvField.Contains("VST"))      // Service Subscription Info.
            {
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                // Contains is used, so the first letter test that matches wins; a field with
                // neither 'E' nor 'D' leaves the earlier serviceStatus.
                if (csvField.Contains("E"))
                {
                    Parser.parseInfo.serviceStatus = "Enabled";
                }
                else if (csvField.Contains("D"))
                {
                    Parser.parseInfo.serviceStatus = "Disabled";
                }
                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                // Tests run in order on substrings, so a field such as "70" matches the "0" test
                // and is shown as Unassigned before "7" is tried.
                if (csvField.Contains("0"))
                {
                    Parser.parseInfo.operatingMode = "Unassigned";
                }
                else if (csvField.Contains("7"))
                {
                    Parser.parseInfo.operatingMode = "Offshore, NCC Disable";
                }
                else if (csvField.Contains("8"))
                {
                    Parser.parseInfo.operatingMode = "Offshore, Permanent Enable";
                }
                else if (csvField.Contains("9"))
                {
                    Parser.parseInfo.operatingMode = "Offshore, User Accept Disable";
                }
                else
                {
                    Parser.parseInfo.operatingMode = ">> INVALID MODE FOR OFFSHORE USE <<";
                }
                csvField = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                if (csvField.Contains("0"))
                {
                    Parser.parseInfo.disableReceived = "no";
                }
                else if (csvField.Contains("1"))
                {
                    Parser.parseInfo.disableReceived = "yes";
                }
                // Skips the run of fields that contain 'T' and are longer than one character,
                // starting at field 5. It stops at the first field that fails the test, which
                // becomes serviceCharacter, and j is left at that field. If getCsvField returns
                // null first, serviceCharacter is set to null.
                j = 5;
                while ((csvField = Program.myParser.getCsvField(ref OEMMessage, j, "\n")) != null)
                {
                    if (!csvField.Contains("T") || csvField.Length <= 1)
                    {
                        break;
                    }
                    j++;
                }
                Parser.parseInfo.serviceCharacter = csvField;
                if (Parser.parseInfo.operatingMode == "Offshore, User Accept Disable" && Parser.parseInfo.serviceStatus == "Disabled")
                {
                    // The confirmation code sits three fields after the field found by the scan
                    // above and is read only in the user-accept mode while disabled. A field that
                    // starts with '\r' marks the end of the sentence and is skipped; otherwise its
                    // first four characters are kept.
                    csvField = Program.myParser.getCsvField(ref OEMMessage, j + 3, "\n");
                    if (!csvField.StartsWith("\r"))
                    {
                        Parser.parseInfo.confirmationCode = csvField.Substring(0, 4);
                    }
                }
                this.parsedDataReady = true;
            }

            else if (csvField.Contains("DDS"))      // Current Signal Status.
            {
                // The marker is set before parsing, so handlers learn which section this sentence
                // updated.
                Parser.parseInfo.statusSection = true;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                // Field 2 is a five-character flag string, one character per lock or signal state,
                // where '1' means on; it must hold at least five characters.
                Parser.parseInfo.frameSync = (csvField[0].Equals('1')) ? "in-lock" : "out-of-lock";
                Parser.parseInfo.symbolLock = (csvField[1].Equals('1')) ? "in-lock" : "out-of-lock";
                Parser.parseInfo.signalState = (csvField[2].Equals('1')) ? "signal present" : "no signal";
                Parser.parseInfo.carrierLock = (csvField[3].Equals('1')) ? "in-lock" : "out-of-lock";
                Parser.parseInfo.refLock = (csvField[4].Equals('1')) ? "in-lock" : "out-of-lock";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                // A bit error rate longer than one character is ignored and the earlier value is
                // kept.
                if (csvField.Length == 1)
                {
                    Parser.parseInfo.bitErrorRate = csvField;
                }
                csvField = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                // The hex field is integer-divided by 468 and shown with one decimal place by
                // putting '.' after the first digit. For "2D9C": 11676 / 468 = 24, giving "2.4". A
                // result of 5 becomes "05" and then "0.5", and 0 becomes "0.0".
                hexBeam = uint.Parse(csvField, System.Globalization.NumberStyles.AllowHexSpecifier);
                hexBeam = hexBeam / 468;
                csvField = hexBeam.ToString();
                if (hexBeam < 10)
                {
                    csvField = csvField.Insert(0, "0");  // If the value is less than 10, insert a 0.
                }
                Parser.parseInfo.signalStrength = csvField.Insert(1, ".");    // dB
                csvField = Program.myParser.getCsvField(ref OEMMessage, 5, "\n");
                if (csvField.Length == 1)
                {
                    // Only single-character IDs are mapped; any other letter leaves the earlier
                    // serviceID.
                    switch (csvField)
                    {
                        case ("V"):
                            Parser.parseInfo.serviceID = "V (Lorlerix)";
                            break;
                        case ("G"):
                            Parser.parseInfo.serviceID = "G (General ID)";
                            break;
                        case ("U"):
                            Parser.parseInfo.serviceID = "U (Unknown ID)";
                            break;
                        case (" "):
                            Parser.parseInfo.serviceID = "Blank (lost frame sync)";
                            break;
                        default:
                            break;
                    }
                }
                csvField = Program.myParser.getCsvField(ref OEMMessage, 6, "\n");
                Parser.parseInfo.tuningOffset = csvField;   // Hz
                csvField = Program.myParser.getCsvField(ref OEMMessage, 7, "\n");
                // Leading zeros are removed, so "0042" becomes "42" and an all-zero field becomes
                // an empty string.
                csvField = csvField.TrimStart(new char[] { '0' });
                Parser.parseInfo.AGC = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 8, "\n");
                // This writes the same serviceStatus that the VST branch sets, so the last
                // sentence of either kind decides the shown value; other codes leave it as it was.
                switch (csvField)
                {
                    case ("10"):
                        Parser.parseInfo.serviceStatus = "Enabled";
                        break;
                    case ("20"):
                        Parser.parseInfo.serviceStatus = "Disabled";
                        break;
                    default:
                        break;
                }
                // Field 10 holds seven event flags followed by the checksum and must hold at least
                // seven characters; field 9 is not read.
                csvField = Program.myParser.getCsvField(ref OEMMessage, 10, "\n");
                csvField = csvField.Substring(0, 7);  // Strip checksum.
                Parser.parseInfo.newStationList = (csvField[0].Equals('1')) ? "Yes" : "No";
                Parser.parseInfo.accessChanged = (csvField[1].Equals('1')) ? "Yes" : "No";
                Parser.parseInfo.broadcastReceived = (csvField[2].Equals('1')) ? "Yes" : "No";
                Parser.parseInfo.gpsDataReady = (csvField[3].Equals('1')) ? "Yes" : "No";
                Parser.parseInfo.nvramReset = (csvField[4].Equals('1')) ? "Yes" : "No";
                Parser.parseInfo.systemError = (csvField[5].Equals('1')) ? "Yes" : "No";
                Parser.parseInfo.diagnosticDataReady = (csvField[6].Equals('1')) ? "Yes" : "No";

                // Initiate the sending of additional request sentences to acquire resources we need to display (and that aren't sent automatically).
                if (Parser.parseInfo.diagnosticDataReady.Equals("Yes"))
                {
                    Program.myParser.sendMessage(Program.myOEM.COEMGetDiagnosticData);
                }
                else if (Parser.parseInfo.gpsDataReady.Equals("Yes"))
                {
                    Program.myParser.sendMessage(Program.myOEM.COEMGetGPSData);
                }

                parsedDataReady = true; // Generic.
            }

            else if (csvField.Contains("DDX"))      // Diagnostic Data.
            {
                Parser.parseInfo.diagnosticSection = true;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                if (csvField.StartsWith("0"))
                {
                    // One leading zero is dropped, so "05" becomes "5" and "00" becomes "0".
                    csvField = csvField.Substring(1);    // Remove error code leading 0.
                }
                Parser.parseInfo.qualityFigure = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                Parser.parseInfo.syncErrors = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                Parser.parseInfo.decodeErrors = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 5, "\n");
                Parser.parseInfo.channelID = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 6, "\n");
                // Three fields are joined into one display string, such as "(1, 2, 3)"; the signal
                // fields below get a 'v' after each value.
                Parser.parseInfo.berMinAvMax = "(" + csvField + ", ";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 7, "\n");
                Parser.parseInfo.berMinAvMax += csvField + ", ";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 8, "\n");
                Parser.parseInfo.berMinAvMax += csvField + ")";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 9, "\n");
                Parser.parseInfo.signalMinAvMax = "(" + csvField + "v, ";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 10, "\n");
                Parser.parseInfo.signalMinAvMax += csvField + "v, ";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 11, "\n");
                Parser.parseInfo.signalMinAvMax += csvField + "v)";
                csvField = Program.myParser.getCsvField(ref OEMMessage, 12, "\n");
                Parser.parseInfo.dTuningOffset = csvField;
                csvField = Program.myParser.getCsvField(ref OEMMessage, 13, "\n");
                Parser.parseInfo.dStatusFlags = csvField;

                this.parsedDataReady = true;
            }

            else if (csvField.Contains("GGA"))      // GPS Data.
            {
                Parser.parseInfo.gpsDataSection = true;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                // The time field hhmmss gets unit markers: "123519" becomes "12h 3519", then "12h
                // 35m 19", then "12h 35m 19s". The field must hold at least six characters.
                csvField = csvField.Insert(2, ("h "));    // Insert units marker strings at appropriate positions.
                csvField = csvField.Insert(6, ("m "));
                csvField += "s";
                Parser.parseInfo.utcTime = csvField;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                // Latitude ddmm.mmmm such as "4807.0380" is split into "0380" after the '.' and
                // "4807", then built as "48o 07' " plus convertGPSSeconds("0380") = "00.2" plus a
                // '"' mark. A field of five characters or fewer, such as an empty one with no fix,
                // is stored without formatting.
                if (csvField.Length > 5)
                {
                    csvFieldGPS1 = csvField.Substring(5);
                    csvField = csvField.Substring(0, 4);
                    csvField = csvField.Insert(2, "o ");
                    csvField += "' ";
                    csvField += convertGPSSeconds(csvFieldGPS1);
                    csvField += "\"";
                }
                Parser.parseInfo.gpsLat = csvField;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                // The hemisphere field is appended straight after the formatted latitude, for
                // example giving 48o 07' 00.2" followed by N.
                Parser.parseInfo.gpsLat += csvField;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 5, "\n");
                // Longitude is dddmm.mmmm. As for latitude, the first five chars are degrees and
                // whole minutes, and the chars after the '.' at index 5 go to convertGPSSeconds.
                if (csvField.Length > 6)
                {
                    // For "01131.0000" this gives "011o 31'" plus "00.0" plus '"'. Unlike
                    // latitude, no space follows the minute mark.
                    csvFieldGPS2 = csvField.Substring(6);
                    csvField = csvField.Substring(0, 5);
                    csvField = csvField.Insert(3, "o ");
                    csvField += "'";
                    csvField += convertGPSSeconds(csvFieldGPS2);
                    csvField += "\"";
                }
                Parser.parseInfo.gpsLong = csvField;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 6, "\n");
                Parser.parseInfo.gpsLong += csvField;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 7, "\n");
                Parser.parseInfo.gpsQuality = csvField;

                csvField = Program.myParser.getCsvField(ref OEMMessage, 8, "\n");
                // The satellite count loses one leading zero, so "08" is shown as "8".
                if (csvField.StartsWith("0"))
                {
                    csvField = csvField.Substring(1);    // Remove the leading 0.
                }
                Parser.parseInfo.gpsUsedSVs = csvField;

                this.parsedDataReady = true;
            }

            else if (csvField.Contains("DDC"))      // Beam Setup.
            {
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                // int.Parse requires a plain decimal number here. Row beamNumber - 1 of
                // satelliteBeams holds this beam: columns 0 to 2 take fields 3 to 5, column 3 the
                // rate text and column 4 the beam number.
                beamNumber = int.Parse(csvField);
                if (beamNumber > 0 && beamNumber <= 16)  // Store beam number.
                {
                    Parser.parseInfo.satelliteBeams[beamNumber - 1, 4] = csvField;
                }
                Parser.parseInfo.satelliteBeams[beamNumber - 1, 0] = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                Parser.parseInfo.satelliteBeams[beamNumber - 1, 1] = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                Parser.parseInfo.satelliteBeams[beamNumber - 1, 2] = Program.myParser.getCsvField(ref OEMMessage, 5, "\n");
                csvField = Program.myParser.getCsvField(ref OEMMessage, 6, "\n");   // Data rate.
                // Only the first character of the rate field is looked at; '0' to '3' become 600
                // to 4800, and any other character leaves the raw field, checksum included, in
                // column 3.
                rate = csvField[0];
                switch (rate)
                {
                    case ('0'):
                        csvField = "600";
                        break;
                    case ('1'):
                        csvField = "1200";
                        break;
                    case ('2'):
                        csvField = "2400";
                        break;
                    case ('3'):
                        csvField = "4800";
                        break;
                }
                Parser.parseInfo.satelliteBeams[beamNumber - 1, 3] = csvField;
                // Builds the query for the next beam. After beam 3: prefix "$PRPS,QRY,DDC," (14
                // characters) plus "4", then Insert at index 14 gives "$PRPS,QRY,DDC,04", then
                // '*', the checksum of the string so far and CRLF. From beam 9 on the number
                // already has two digits and is not padded.
                if (beamNumber < 16) // We have not read all the beams:
                {
                    csvField = Program.myOEM.COEMGetChannelData;
                    csvField += (beamNumber + 1).ToString();
                    if (beamNumber < 9)
                    {
                        csvField = csvField.Insert(14, "0");
                    }
                    csvField += "*";
                    csvField += Program.myParser.calculateChecksum(ref csvField);
                    csvField += "\r\n";
                    Program.myParser.sendMessage(csvField);
                }
                else // We have read them all, so go on to read the ref stations list:
                {
                    // After the sixteenth beam the chain moves to the channel-select query, whose
                    // reply is handled by the DDD branch.
                    Program.myParser.sendMessage(Program.myOEM.COEMGetChannelSelect);
                }
                // The event fires for every beam reply, so handlers see the table fill one row at
                // a time.
                Parser.parseInfo.beamTableSection = true;
                this.parsedDataReady = true;
            }

            else if (csvField.Contains("DDD"))      // Beam Select Report.
            {
                csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                // The first two characters of field 3 are kept as the selected beam, dropping
                // whatever follows them.
                csvField = csvField.Substring(0, 2);
                Parser.parseInfo.selectedBeam = csvField;
                Parser.parseInfo.selectedBeamSection = true;
                this.parsedDataReady = true;
            }

            else if (csvField.Contains("DDL"))      // 40 Reference Stations.
            {
                //pre-26/08/09: The TD-100 OEM sends 3 lots of 11 strings - each separated by commas- in this format (# indicates a blank field which is not transmitted).
                //10 pieces of data + checksum in this field (we don't bother with this at present).
                //$PRPS,DDL,1,M,U*4F,1,#,#,#,#,1,#,#,#,#,1,#,#,#*13,#,#,#,#,#,#,#*2F,#,#,#,#,#,#,#,#,#,#,#,#,#,#,#*41

                //post-26/08/09: L-Band production OEMs will send 40 lots of 3 pieces of data +
                //checksum, enclosed by 2 commas in this format (as produced by the above V2.2.9 
                //OEM).
                //$PRPS,DDL,1,M,U*4F,1,,3016,5DBB,1,,3027,5D9B,1,,3044,5DC4,1,,3045,5DC5,1,,3046,5DC6,1,,3048,5DC8,1,,3055,5DCF,1,,3059,5DC3,1,,3080,5DC0,1,,3093,5DD3,1,,3095,5DD5,1,,3096,5DD6*45

                refCount = 0;
                refField = null;
                // Clears both columns of every row, so entries from a longer earlier list do not
                // stay behind after a shorter one.
                Array.Clear(Parser.parseInfo.referenceStations, 0, Parser.parseInfo.referenceStations.Length);  // Reset the array to prevent clashes.
                if ((refField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n")) != null) // First field is additional '1' field.
                {
                    // Reads up to 40 entries, the station id being the third of each entry's four
                    // fields (fields 7, 11, 15 ... in the format above), and stops at the first
                    // null. No display event is raised here. The selected-station query is sent,
                    // and its reply (DDR) raises the event.
                    while (refCount < 40 && (refField = Program.myParser.getCsvField(ref OEMMessage, refCount * 4 + 7, "\n")) != null)
                    {
                        Parser.parseInfo.referenceStations[refCount, 0] = refField;
                        refCount++;
                    }
                    Program.myParser.sendMessage(Program.myOEM.COEMGetRefSelected);
                }
            }

            else if (csvField.Contains("DDR"))      // Reference Stations: Watched status.
            {
                // The watched flags are stored in column 1 against the row order built by the DDL
                // branch, so they match only if both replies list stations in the same order.
                refCount = 0;
                refField = null;
                // Field 3 must be "0", the selector used in the COEMGetRefSelected query; any
                // other reply is ignored and no event fires.
                if ((refField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n")) == "0") // Indicates reference station selection message.
                {
                    // Flags sit in every second field from field 5 (5, 7, 9 ...), up to 40 of
                    // them, stopping at the first null field.
                    while (refCount < 40 && (refField = Program.myParser.getCsvField(ref OEMMessage, refCount * 2 + 5, "\n")) != null)
                    {
                        if (refField.Length > 1 && refField[1] == '*')
                        {
                            // The last flag carries the '*' and checksum, so only its first
                            // character is kept; any value other than "1" is stored as "no".
                            refField = refField.Substring(0, 1);  // Strip off checksum.
                        }
                        Parser.parseInfo.referenceStations[refCount, 1] = (refField == "1") ? "yes" : "no";
                        refCount++;
                    }
                    // This is the only point that announces the reference-station table, after
                    // both the list and the flags are in.
                    this.parsedDataReady = true;
                }
            }

            else if (csvField.Contains("DDP"))      // COM Port Settings.
            {
                // Only ports "0" and "1" are handled; any other value ends the branch with no
                // event and no further query.
                csvField = Program.myParser.getCsvField(ref OEMMessage, 2, "\n");
                if (csvField == "0" || csvField == "1") // OEM Port A*/Port B.
                {
                    portNumber = int.Parse(csvField);

                    #region Set message destination and strip filter param for fields (beware data speed!)

                    csvField = Program.myParser.getCsvField(ref OEMMessage, 3, "\n");
                    // The chain runs: R reply for port 0, query 0,T; T reply for port 0, query
                    // 1,R; R reply for port 1, query 1,T; T reply for port 1, event. Columns of
                    // portSettings: 0 speed, 1 framing, 2 mode from the R reply, 3 mode from the T
                    // reply.
                    if (csvField == "R" || csvField == "T")  // Response message - to our app on Port A; Set message - to other device of passed packet structure thru Port B.
                    {
                        comPort = Program.myParser.getCsvField(ref OEMMessage, 4, "\n");
                        comSpeed = Program.myParser.getCsvField(ref OEMMessage, 5, "\n");
                        comParity = Program.myParser.getCsvField(ref OEMMessage, 6, "\n"); // Need trimming of checksum for this one.
                        // The framing field holds one code digit followed by the checksum, so it
                        // must not be empty.
                        comParity = comParity.Substring(0, 1);
                        ioMode = null;
                        // Codes outside 0 to 5 leave ioMode null, and null is then stored in the
                        // table.
                        switch (comPort)
                        {
                            case ("0"):
                                ioMode = "none";
                                break;
                            case ("1"):
                                ioMode = "RTCMa";
                                break;
                            case ("2"):
                                ioMode = "NMEA";
                                break;
                            case ("3"):
                                ioMode = "MON";
                                break;
                            case ("4"):
                                ioMode = "TEST";
                                break;
                            case ("5"):
                                ioMode = "DBUG";
                                break;
                            default:
                                break;
                        }

                        if (csvField == "T")  // Store Port B settings.
                        {
                            speedText = null;
                            // Codes 0 to 8 map to 110 to 38400; an unknown code stores null.
                            switch (comSpeed)
                            {
                                case ("0"):
                                    speedText = "110";
                                    break;
                                case ("1"):
                                    speedText = "300";
                                    break;
                                case ("2"):
                                    speedText = "600";
                                    break;
                                case ("3"):
                                    speedText = "1200";
                                    break;
                                case ("4"):
                                    speedText = "2400";
                                    break;
                                case ("5"):
                                    speedText = "4800";
                                    break;
                                case ("6"):
                                    speedText = "9600";
                                    break;
                                case ("7"):
                                    speedText = "19200";
                                    break;
                                case ("8"):
                                    speedText = "38400";
                                    break;
                                default:
                                    break;
                            }
                            Parser.parseInfo.portSettings[portNumber, 0] = speedText;
                            parityText = null;
                            switch (comParity)
                            {
                                case ("0"):
                                    parityText = "8-E-1";
                                    break;
                                case ("1"):
                                    parityText = "8-E-2";
                                    break;
                                case ("2"):
                                    parityText = "8-O-1";
                                    break;
                                case ("3"):
                                    parityText = "8-O-2";
                                    break;
                                case ("4"):
                                    parityText = "8-N-1";
                                    break;
                                case ("5"):
                                    parityText = "8-N-2";
                                    break;
                                default:
                                    break;
                            }
                            Parser.parseInfo.portSettings[portNumber, 1] = parityText;
                            Parser.parseInfo.portSettings[portNumber, 3] = ioMode;  // Current IO mode of Port A.

                            if (portNumber == 0)   // Get Port B settings next.
                            {
                                // Builds "$PRPS,QRY,DDP,1,R*", adds the checksum of that text and
                                // CRLF; the reply comes back through the R path for port 1.
                                csvField = Program.myOEM.COEMGetComSettings;    // "$PRPS,QRY,DDP,".
                                csvField += "1,R*";
                                csvField += Program.myParser.calculateChecksum(ref csvField);
                                csvField += "\r\n";
                                Program.myParser.sendMessage(csvField);
                            }
                            else
                            {
                                // The event fires only once port 1's T reply is stored, so
                                // handlers see both ports' settings together.
                                this.parsedDataReady = true;
                            }
                        }
                        else    // Store Port A settings and request Port B settings next, or dispatch stored settings to client.
                        {
                            Parser.parseInfo.portSettings[portNumber, 2] = ioMode; // Set input mode of Port B.
                            csvField = Program.myOEM.COEMGetComSettings;    // "$PRPS,QRY,DDP,".
                            // The T query goes to the same port whose R reply was just stored.
                            if (portNumber == 0)
                            {
                                csvField += "0,T*";
                            }
                            else if (portNumber == 1)
                            {
                                csvField += "1,T*";
                            }
                            csvField += Program.myParser.calculateChecksum(ref csvField);
                            csvField += "\r\n";
                            Program.myParser.sendMessage(csvField);
                        }
                    }
                    #endregion
                }
            }

            else if (csvField.Contains("ACK"))     // OEM acknowledged our message.
            {
                // Acknowledgements change anything only while Program.menuIdent is "FWUploadReset"
                // or "FWExit"; in any other menu state an ACK is ignored. This branch never sets
                // parsedDataReady, so it never raises the parsed-data event.
                if (Program.menuIdent == "FWUploadReset")
                {
                    // OEM is in bootloader mode and has responded with an acknowledge message to our $PVERIC,W command.
                    switch (Parser.bootLoaderInfo.step)
                    {
                        case (0):
                            Parser.bootLoaderInfo.progress = "\n\t\tErasing Flash memory ...";
                            Parser.bootLoaderInfo.step = 1;
                            if (this.e_BootLoaderDataReady != null)
                            {
                                this.e_BootLoaderDataReady(this, ref Parser.bootLoaderInfo);
                            }
                            break;
                        case (1):
                            // Only the step changes here; the erase text set by the earlier ACK is
                            // sent to subscribers again.
                            Parser.bootLoaderInfo.step = 2;
                            if (this.e_BootLoaderDataReady != null)
                            {
                                this.e_BootLoaderDataReady(this, ref Parser.bootLoaderInfo);
                            }
                            break;
                        case (2):
                            Parser.bootLoaderInfo.progress = "\n\t\tSending program data blocks";
                            // Both endings are nine characters long, so the progress text keeps
                            // its width while the dots move on each block ACK.
                            if (blockEven)
                            {
                                Parser.bootLoaderInfo.progress += "      ...";
                                blockEven = false;
                            }
                            else
                            {
                                Parser.bootLoaderInfo.progress += " ...     ";
                                blockEven = true;
                            }
                            if (this.e_BootLoaderDataReady != null)
                            {
                                this.e_BootLoaderDataReady(this, ref Parser.bootLoaderInfo);
                            }
                            break;
                        case (3):
                            Parser.bootLoaderInfo.step = 0;
                            Program.menuIdent = "FWUpload";
                            break;
                        default:
                            break;
                    }
                }
                else if (Program.menuIdent == "FWExit")
                {
                    Parser.bootLoaderInfo.progress = "\n\t\tInstallation Successful!";
                    // Step 3 is the value that case 3 of the upload switch resets to 0.
                    Parser.bootLoaderInfo.step = 3;
                    if (this.e_BootLoaderDataReady != null)
                    {
                        this.e_BootLoaderDataReady(this, ref Parser.bootLoaderInfo);
                    }
                }
            }

            // This is the only place the parsed-data event is raised, and only when a branch set
            // the flag and a subscriber exists.
            if (this.parsedDataReady && this.e_ParsedDataReady != null)
            {
                this.e_ParsedDataReady(this, ref Parser.parseInfo);
                this.parsedDataReady = false; // Faffage requires re-initializing.
            }
        }

        // Methods.
        private string convertGPSSeconds(string gpsSeconds)
        {
            ulong longVal;
            string val;

            // ulong.Parse throws FormatException for an empty or non-digit string, so the caller
            // must pass digits only.
            longVal = ulong.Parse(gpsSeconds);
            // Integer arithmetic truncates: "0380" gives 380 * 60 / 10000 = 2, and "9999" gives
            // 59.
            longVal = (longVal * 60) / 10000; // Convert to fraction of degree.
            val = longVal.ToString("000");    // Tenths of a second: 5 becomes "00.5", 50 "05.0".
            // The '.' goes before the last digit of the three-digit text, so 2 becomes "00.2" and
            // 59 becomes "05.9"; four-digit input never yields more than three digits.
            val = val.Insert(2, ".");
            return (val);
        }

        #endregion

        #region Public Code - OEM State

        /// <summary>
        /// Each property returns its constant unchanged. The channel-data, set-channel,
        /// set-channel-data and COM-settings ones are prefixes that need finishing before they are
        /// sent.
        /// </summary>
        public string COEMGetErrorStatus
        {
            get
            {
                return (OEMGetErrorStatus);
            }
        }

        public string COEMGetFWVersions
        {
            get
            {
                return (OEMGetFWVersions);
            }
        }

        public string COEMGetSubscription
        {
            get
            {
                return (OEMGetSubscription);
            }
        }

        public string COEMGetSignalStatus
        {
            get
            {
                return (OEMGetSignalStatus);
            }
        }

        public string COEMGetDiagnosticData
        {
            get
            {
                return (OEMGetDiagnosticData);
            }
        }

        public string COEMGetGPSData
        {
            get
            {
                return (OEMGetGPSData);
            }
        }

        public string COEMGetChannelSelect
        {
            get
            {
                return (OEMGetChannelSelect);
            }
        }

        public string COEMGetChannelData
        {
            get
            {
                return (OEMGetChannelData);
            }
        }

        public string COEMSetChannel
        {
            get
            {
                return (OEMSetChannel);
            }
        }

        public string COEMSetChannelData
        {
            get
            {
                return (OEMSetChannelData);
            }
        }

        public string COEMGetRefList
        {
            get
            {
                return (OEMGetRefList);
            }
        }

        public string COEMGetRefSelected
        {
            get
            {
                return (OEMGetRefSelected);
            }
        }

        public string COEMGetComSettings
        {
            get
            {
                return (OEMGetComSettings);
            }
        }

        /// <summary>
        /// The three programming-mode sentences come complete with checksum and CRLF and can be
        /// sent as they are.
        /// </summary>
        public string COEMEnterProgrammingMode
        {
            get
            {
                return (OEMEnterProgrammingMode);
            }
        }

        public string COEMFlashReset
        {
            get
            {
                return (OEMFlashReset);
            }
        }

        public string COEMExitProgrammingMode
        {
            get
            {
                return (OEMExitProgrammingMode);
            }
        }

        #endregion

        /// <summary>
        /// The filter moves from Search to Identify to CommandType and then back to Search after
        /// each sentence or on overflow; mode stores the value as an int.
        /// </summary>
        private enum OEMFilterModes
        {
            Search,
            Identify,
            CommandType,
            CommandBody,
            CommandError,
            ASCIIDisplay,
            MessageBody,
            BootLoader
        }

        /// <summary>
        /// Values are character codes, cast back to char for comparing with each input character in
        /// OEMResponseFilter.
        /// </summary>
        private enum OEMIdentifiers
        {
            StartChar = '$',
            FieldTerminator = ',',
            Status = 'T',
            ASCIIBlock = 'D',
            Message = 'E',
            SBFBlock = '@',
            StringTerminator = '\n'
        }
    }
}
