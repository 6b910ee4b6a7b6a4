/*
 * Runs a firmware upload to a connected receiver and shows the receiver's version details, in two
 * Windows Forms classes that branch on whether the configured receiver type contains "Septentrio
 * LBR" or "Thales OEM". In FwUpload, the Browse handler picks a file and sends the first command.
 * Numbered bootloader steps then arrive through OnBootLoaderDataReady, which sends the next data
 * and posts each step to WriteToRichTextBox on the UI thread to update the text, progress bar and
 * buttons. The Septentrio path streams 2000-byte chunks from a 200 ms timer, while the Thales path
 * sends one 128-byte DPD sentence per step 2, each prepared one step ahead. When the user closes
 * either form, it clears Program.menuIdent, unhooks its receiver events and shows the main menu
 * again.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace LBAND_Control
{
	/// <summary>
	/// Upload dialog whose Exit button doubles as the in-progress flag: while it is disabled, user
	/// attempts to close the form are refused.
	/// </summary>
	public class FwUpload : System.Windows.Forms.Form
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.GroupBox fwUploadGroupBox;
        private System.Windows.Forms.ProgressBar uploadProgressBar;
        private System.Windows.Forms.Label upgradeFileLabel;
        private System.Windows.Forms.TextBox fileSelectedTextBox;
        private System.Windows.Forms.RichTextBox infoRichTextBox;
        private System.Windows.Forms.Timer bootLoaderTimer;
        private System.Windows.Forms.Label progressLabel;

        /// <summary>
        /// Reused for every Browse click; its filter is reset on each click to match the receiver
        /// type.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFWFileDialog = new OpenFileDialog();
        
        /// <summary>
        /// Reader over the upgrade file, opened on Browse for Thales or at step 3 for Septentrio,
        /// and closed once a read returns no bytes; null marks a file that could not be opened.
        /// </summary>
        private BinaryReader inputFile;
        /// <summary>
        /// Count of valid bytes now in buffer, which is what gets sent or hex-encoded; zero or less
        /// ends the transfer.
        /// </summary>
        private int readLength;
        private long fileLength;
        /// <summary>
        /// One fiftieth of the file length; with the bar's Step of 2 and the default Maximum of
        /// 100, fifty steps fill the bar. Example: a 100000-byte file gives 2000, so each full
        /// Septentrio chunk advances the bar once, and a file under 50 bytes gives 0, so every
        /// chunk steps.
        /// </summary>
        private long progressStep;
        /// <summary>
        /// Bytes read since the last bar step; it is reset to 0 at each step, so any excess over
        /// progressStep is dropped rather than carried over. For Thales it is increased in
        /// OnBootLoaderDataReady and checked and reset in WriteToRichTextBox.
        /// </summary>
        private long cumulativeReadLength;
        /// <summary>
        /// Target address of the next DPD sentence; it starts at 0, rises by 128 per chunk and is
        /// written as five hex digits.
        /// </summary>
        private long flashAddress;
        /// <summary>
        /// Shared by both paths: Septentrio fills up to 2000 bytes per read, Thales only 128.
        /// </summary>
        private byte[] buffer = new byte[2000];
        private string upgradeFilePath;
        /// <summary>
        /// Holds the complete next DPD sentence, built one chunk ahead so step 2 can send it at
        /// once and then prepare the following one.
        /// </summary>
        private string dpdMessage;

        private const string initText = "\n\t\tPlease 'Browse' for a valid receiver upgrade file....";
        private const string optionsInfo = "Press 'OK' to continue with the upload, or 'Cancel' to abort";
        private const string warningInfo = "Please do not disconnect or switch off the receiver while the upload is in progress";

        public FwUpload()
        {
			// InitializeComponent must run first, as it creates infoRichTextBox.
			this.InitializeComponent();	
            this.infoRichTextBox.Text = initText;

            this.openFWFileDialog.InitialDirectory = Startup.programPath;
            this.progressStep = 0;
            this.cumulativeReadLength = 0;
        }            

        /// <summary>
        /// Disposing components also releases bootLoaderTimer, because the timer was created with
        /// this.components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
			{
                if (this.components != null)
				{
                    this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
            
	    #region Windows Form Designer generated code
        // NOTE: The following procedure is required by the Windows Form Designer
	    // It can be modified using the Windows Form Designer.  
	    // Do not modify it using the code editor.
	    /// <summary>
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FwUpload));
            this.browseButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            this.fwUploadGroupBox = new System.Windows.Forms.GroupBox();
            this.progressLabel = new System.Windows.Forms.Label();
            this.fileSelectedTextBox = new System.Windows.Forms.TextBox();
            this.uploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.upgradeFileLabel = new System.Windows.Forms.Label();
            this.infoRichTextBox = new System.Windows.Forms.RichTextBox();
            this.bootLoaderTimer = new System.Windows.Forms.Timer(this.components);
            this.fwUploadGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseButton
            // 
            this.browseButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseButton.Location = new System.Drawing.Point(559, 45);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 25);
            this.browseButton.TabIndex = 0;
            this.browseButton.Text = "Browse...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exitButton.Location = new System.Drawing.Point(306, 252);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(75, 25);
            this.exitButton.TabIndex = 1;
            this.exitButton.Text = "Exit";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // fwUploadGroupBox
            // 
            this.fwUploadGroupBox.Controls.Add(this.progressLabel);
            this.fwUploadGroupBox.Controls.Add(this.fileSelectedTextBox);
            this.fwUploadGroupBox.Controls.Add(this.uploadProgressBar);
            this.fwUploadGroupBox.Controls.Add(this.upgradeFileLabel);
            this.fwUploadGroupBox.Controls.Add(this.browseButton);
            this.fwUploadGroupBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fwUploadGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.fwUploadGroupBox.Location = new System.Drawing.Point(12, 46);
            this.fwUploadGroupBox.Name = "fwUploadGroupBox";
            this.fwUploadGroupBox.Size = new System.Drawing.Size(659, 180);
            this.fwUploadGroupBox.TabIndex = 3;
            this.fwUploadGroupBox.TabStop = false;
            this.fwUploadGroupBox.Text = "Upload Firmware";
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progressLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressLabel.Location = new System.Drawing.Point(111, 117);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(57, 14);
            this.progressLabel.TabIndex = 6;
            this.progressLabel.Text = "Progress:";
            this.progressLabel.Visible = false;
            // 
            // fileSelectedTextBox
            // 
            this.fileSelectedTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileSelectedTextBox.Location = new System.Drawing.Point(103, 48);
            this.fileSelectedTextBox.Name = "fileSelectedTextBox";
            this.fileSelectedTextBox.ReadOnly = true;
            this.fileSelectedTextBox.Size = new System.Drawing.Size(450, 21);
            this.fileSelectedTextBox.TabIndex = 5;
            // 
            // uploadProgressBar
            // 
            this.uploadProgressBar.Location = new System.Drawing.Point(174, 108);
            this.uploadProgressBar.Name = "uploadProgressBar";
            this.uploadProgressBar.Size = new System.Drawing.Size(310, 35);
            this.uploadProgressBar.Step = 2;
            this.uploadProgressBar.TabIndex = 3;
            this.uploadProgressBar.Visible = false;
            // 
            // upgradeFileLabel
            // 
            this.upgradeFileLabel.AutoSize = true;
            this.upgradeFileLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeFileLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.upgradeFileLabel.Location = new System.Drawing.Point(15, 50);
            this.upgradeFileLabel.Name = "upgradeFileLabel";
            this.upgradeFileLabel.Size = new System.Drawing.Size(82, 14);
            this.upgradeFileLabel.TabIndex = 4;
            this.upgradeFileLabel.Text = "Upgrade File: ";
            // 
            // infoRichTextBox
            // 
            this.infoRichTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.infoRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.infoRichTextBox.MaxLength = 200;
            this.infoRichTextBox.Name = "infoRichTextBox";
            this.infoRichTextBox.ReadOnly = true;
            this.infoRichTextBox.Size = new System.Drawing.Size(711, 40);
            this.infoRichTextBox.TabIndex = 4;
            this.infoRichTextBox.Text = "";
            // 
            // bootLoaderTimer
            // 
            this.bootLoaderTimer.Interval = 200;
            this.bootLoaderTimer.Tick += new System.EventHandler(this.bootLoaderTimer_Tick);
            // 
            // FwUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 305);
            this.Controls.Add(this.fwUploadGroupBox);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.infoRichTextBox);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FwUpload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FwUpload_FormClosing);
            this.fwUploadGroupBox.ResumeLayout(false);
            this.fwUploadGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Receives numbered bootloader steps from the receiver object's event and acts on them for
        /// the configured type. It then hands the same arguments to WriteToRichTextBox, but only
        /// when the call arrives off the UI thread.
        /// </summary>
        public void OnBootLoaderDataReady(object loader, ref BootLoaderEventArgs e)
        {
            // Handle data sending for Septentrio lband...
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                // The timer check keeps a repeated step 3 from reopening the file and restarting
                // the read once chunks are already being sent.
                if ((e.step == 3) && (!bootLoaderTimer.Enabled))
                {
                    inputFile = null;   // Stays null if the file cannot be opened; WriteToRichTextBox then ends the upload.
                    try
                    {
                        inputFile = new BinaryReader(System.IO.File.Open(upgradeFilePath, FileMode.Open, FileAccess.Read));
                        fileLength = inputFile.BaseStream.Length;
                        progressStep = fileLength / 50;
                        // Only the first chunk is read here; bootLoaderTimer_Tick sends it and
                        // reads the rest.
                        readLength = inputFile.Read(buffer, 0, 2000);                                  
                        cumulativeReadLength = readLength;
                    }
                    catch (IOException)
                    {
                        System.Windows.Forms.MessageBox.Show("IO Exception");
                    }
                    catch (NotSupportedException)
                    {
                        System.Windows.Forms.MessageBox.Show("Not Supported Exception");
                    }
                }
            }

            // Handle flash data sending for OEM825 (set to  128 maxbytes for now)....
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                switch (e.step)
                {
                    // Step 1 follows the programming-mode request sent from Browse and answers it
                    // with the flash reset command.
                    case 1:
                        {
                            // need to send the $PRPS,COEM_FlashReset---->$PRPS COEM_EnterProgrammingMode trigger first...
                            Program.myParser.sendMessage(Program.myOEM.COEMFlashReset);
                            break;
                        }
                    // Step 2 sends the sentence built earlier (the first one by
                    // browseButton_Click) and then builds the next, so each step 2 moves one
                    // 128-byte chunk.
                    case 2:
                        {

                            // Send Initial COEM_DPD command....
                            Program.myParser.sendMessage(dpdMessage);
                            if ((readLength = inputFile.Read(buffer, 0, 128)) > 0)
                            {
                                cumulativeReadLength += readLength;
                                // The address is advanced before building, so the second sentence
                                // goes to 00080, the third to 00100 and so on, 128 bytes apart.
                                flashAddress += 128;

                                // NB: Compose subsequent $PRPS COEM_DPD commands here... 
                                dpdMessage = "$PRPS,DPD,";
                                // X5 pads to five uppercase hex digits, so 128 becomes 00080.
                                dpdMessage += flashAddress.ToString("X5");
                                dpdMessage += ',';
                                for (int i = 0; i < readLength; i++)
                                {
                                    // Each byte becomes two uppercase hex digits, so a full
                                    // 128-byte chunk adds 256 characters.
                                    dpdMessage += buffer[i].ToString("X2");
                                }

                                dpdMessage += '*';
                                // calculateChecksum is given the sentence built so far, up to and
                                // including the '*'.
                                dpdMessage += Program.myParser.calculateChecksum(ref dpdMessage);
            
                                dpdMessage += "\r\n";
                            }
                            else
                            {
                                // At end of file no new sentence is built, and dpdMessage still
                                // holds the last one sent.
                                inputFile.Close();

                                // notify end of upload...
                                Program.menuIdent = "FWExit";
                            }

                            break;
                        }
                    // Step 3 leaves programming mode and sets menuIdent back to the value set when
                    // the upload started.
                    case 3:
                        {
                            Program.myParser.sendMessage(Program.myOEM.COEMExitProgrammingMode);
                            Program.menuIdent = "FWUploadReset";
                            break;
                        }
                }
            }

			// InvokeRequired is true on a thread other than the one that created the control;
			// BeginInvoke queues WriteToRichTextBox on the UI thread without waiting for it.
			if (this.infoRichTextBox.InvokeRequired)
			{
				Parser.RichTextBoxWriteHandler myDelegate = new Parser.RichTextBoxWriteHandler(WriteToRichTextBox);
				this.BeginInvoke(myDelegate, new object[] { Program.myParser, e });
			}
        }

        /// <summary>
        /// Updates the form for each step on the UI thread. Septentrio uses steps 3 to 5 and Thales
        /// steps 1 to 3; any other step falls to default and changes nothing.
        /// </summary>
        public void WriteToRichTextBox(object sender, ref BootLoaderEventArgs e)
        {
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                switch (e.step)
                {
                    case 3:
                        {
                            // The upgrade file could not be opened, so nothing is sent and the
                            // upload ends as a failed one does.
                            if (inputFile == null)
                            {
                                e.progress = "\n\t\tInstallation Failed";
                                // goto case 5 reuses the finish path, so a failed open re-enables
                                // Browse and Exit and hides the progress bar.
                                goto case 5;
                            }
                            // Start sending upgrade file...
                            if (!bootLoaderTimer.Enabled)
                            {
                                // Starts the 200 ms send loop in bootLoaderTimer_Tick; the Enabled
                                // check keeps a repeated step 3 from restarting it.
                                bootLoaderTimer.Enabled = true;
                                bootLoaderTimer.Start();
                                this.uploadProgressBar.Style = ProgressBarStyle.Blocks;
                            }
                            break;
                        }
                    // Step 4 shows the reported text and switches the bar to marquee, which
                    // animates without tracking a value.
                    case 4:
                        {
                            this.infoRichTextBox.Text = e.progress;
                            this.uploadProgressBar.Style = ProgressBarStyle.Marquee;
                            break;
                        }
                    // Step 5 ends the upload; re-enabling Exit is what lets FwUpload_FormClosing
                    // allow the form to close again.
                    case 5:
                        {
                            this.infoRichTextBox.Text = e.progress;
                            this.uploadProgressBar.Visible = false;
                            this.progressLabel.Visible = false;
                            this.browseButton.Enabled = true;
                            this.exitButton.Enabled = true;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                switch (e.step)
                {
                    case 1:
                        {
                            this.infoRichTextBox.Text = e.progress;
                            this.uploadProgressBar.Style = ProgressBarStyle.Marquee;
                            break;
                        }
                    case 2:
                        {
                            this.infoRichTextBox.Text = e.progress;
                            this.uploadProgressBar.Style = ProgressBarStyle.Blocks;

                            // Follows the same rule as the timer: one bar step per progressStep
                            // bytes, here counted in OnBootLoaderDataReady.
                            if (cumulativeReadLength >= progressStep)
                            {
                                uploadProgressBar.PerformStep();
                                cumulativeReadLength = 0;
                            }

                            break;
                        }
                    // Thales step 3 marks the end of the upload. browseButton_Click also sends
                    // this step locally when the file cannot be opened.
                    case 3:
                        {
                            this.infoRichTextBox.Text = e.progress;

                            this.uploadProgressBar.Visible = false;
                            this.progressLabel.Visible = false;
                            this.browseButton.Enabled = true;
                            this.exitButton.Enabled = true;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }



        #region LocalClickHandlers
        /// <summary>
        /// Picks an upgrade file using a filter for the receiver type, then shows a confirmation
        /// and a warning. It disables Browse and Exit for the whole upload and sends the first
        /// command. Cancel at the first prompt clears the selection; after that, everything waits
        /// for bootloader events.
        /// </summary>
        private void browseButton_Click(object sender, System.EventArgs e)
        {
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                this.openFWFileDialog.Filter = "Septentrio Record Files (*.srec)|*.srec";
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                this.openFWFileDialog.Filter = "Binary Files (*.bin)|*.bin";
            }
           
            this.openFWFileDialog.FilterIndex = 1;
          
            if (this.openFWFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.upgradeFilePath = openFWFileDialog.FileName;
                this.fileSelectedTextBox.Text = this.upgradeFilePath;
                DialogResult dialogResult = MessageBox.Show(optionsInfo, "Start Upload?", MessageBoxButtons.OKCancel);
                
                switch (dialogResult)
                {
                    case (System.Windows.Forms.DialogResult.OK):
                        {
                            // Inform user not to switch off receiver during upgrade...
                            browseButton.Enabled = false;

                            if ((MessageBox.Show(warningInfo, "WARNING!", MessageBoxButtons.OK)) == System.Windows.Forms.DialogResult.OK)
                            {
                                exitButton.Enabled = false;

                                this.infoRichTextBox.Clear();
                                this.infoRichTextBox.Text = "\n\t\tStarting upgrade file installation ...";
                                this.uploadProgressBar.Visible = true;
                                this.progressLabel.Visible = true;

                                // Set before the first command is sent, so it is already in place
                                // when responses come back.
                                Program.menuIdent = "FWUploadReset";

                                // Start FW install proceedure... this invokes binary transfer callbacks in OnParseDataReady responses when auto-bauding...
                                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                                {
                                    // For Septentrio only a hard reset is sent here; the file is
                                    // opened later, at step 3 in OnBootLoaderDataReady.
                                    Program.myParser.sendMessage(Program.myLBR1.CLBRHardResetNone);
                                }

                                else if (Program.programConfig.Type.Contains("Thales OEM"))
                                {
                                     // Set up for OEM firmware upload...
                                    inputFile = null;
                                    try
                                    {
                                        inputFile = new BinaryReader(System.IO.File.Open(upgradeFilePath, FileMode.Open, FileAccess.Read));
                                        fileLength = inputFile.BaseStream.Length;
                                        progressStep = fileLength / 50;
                                        readLength = inputFile.Read(buffer, 0, 128);  

                                        cumulativeReadLength = readLength;
                                        // The first sentence is addressed at 00000, which is
                                        // written directly into the prefix below.
                                        flashAddress = 0;

                                        // With a full first chunk, the sentence is this prefix
                                        // plus 256 hex digits, then '*', the checksum and CR LF.
                                        dpdMessage = "$PRPS,DPD,00000,";

                                        for (int i = 0; i < readLength; i++)
                                        {
                                            dpdMessage += buffer[i].ToString("X2");                                            
                                        }

                                        dpdMessage += '*';
                                        dpdMessage += Program.myParser.calculateChecksum(ref dpdMessage);

                                        dpdMessage += "\r\n";

                                    }
                                    catch (IOException)
                                    {
                                        System.Windows.Forms.MessageBox.Show("IO Exception");
                                    }
                                    catch (NotSupportedException)
                                    {
                                        System.Windows.Forms.MessageBox.Show("Not Supported Exception");
                                    }

                                    // This request starts the Thales step sequence reported back
                                    // through OnBootLoaderDataReady. If the file could not be
                                    // opened it is not sent, and the upload ends as a failed one.
                                    if (inputFile != null)
                                        Program.myParser.sendMessage(Program.myOEM.COEMEnterProgrammingMode);
                                    else
                                    {
                                        // A locally built step 3 drives the same finish path as
                                        // the receiver's own step 3, restoring the buttons and
                                        // hiding the progress bar.
                                        BootLoaderEventArgs failed = new BootLoaderEventArgs();
                                        failed.step = 3;
                                        failed.progress = "\n\t\tInstallation Failed";
                                        WriteToRichTextBox(this, ref failed);
                                    }
                                }
                            }

                            break;
                        }

                    // Cancel only clears the text box; upgradeFilePath keeps the chosen path.
                    case (System.Windows.Forms.DialogResult.Cancel):
                        {
                            this.fileSelectedTextBox.Clear();
                            this.browseButton.Enabled = true;
                            this.exitButton.Enabled = true;

                            break;
                        }
                }  
            }   
        }

        private void exitButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// Each tick sends the chunk already in buffer and then reads the next, so one 2000-byte
		/// chunk goes out every 200 ms. Example: a 10000-byte file is sent in five ticks, the fifth
		/// also finding the end of the file.
		/// </summary>
		private void bootLoaderTimer_Tick(object sender, System.EventArgs e)
		{
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myParser.sendMessage(buffer, readLength);

                // At end of file the timer is stopped and the file closed; the buttons are only
                // restored when a later step 5 arrives.
                if ((readLength = inputFile.Read(buffer, 0, 2000)) <= 0)
                {
                    bootLoaderTimer.Stop();
                    bootLoaderTimer.Enabled = false;
                    inputFile.Close();
                }
                else
                {
                    cumulativeReadLength += readLength;

                    if (cumulativeReadLength >= progressStep)
                    {
                        uploadProgressBar.PerformStep();
                        cumulativeReadLength = 0;
                    }
                }
            }
		}
            
        #endregion LocalClickHandlers

        /// <summary>
        /// Only closes started by the user are filtered; a disabled Exit button marks an upload in
        /// progress and cancels the close.
        /// </summary>
        private void FwUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Do not exit if in mid-install..

                if (exitButton.Enabled)
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        // Removing a newly created delegate for the same method and target
                        // detaches the existing subscription, because delegates compare equal by
                        // target and method.
                        Program.myLBR1.OnBootLoaderDataReady -= new LBR1.BootLoaderDataHandler(OnBootLoaderDataReady);
                        Program.myLBR1.resetLBRResponseFilter();
                    }
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                    {
                        Program.myOEM.OnBootLoaderDataReady -= new OEM.BootLoaderDataHandler(OnBootLoaderDataReady);
                    }

                    this.bootLoaderTimer.Tick -= new System.EventHandler(this.bootLoaderTimer_Tick);
                    this.bootLoaderTimer.Dispose();

                    this.browseButton.Click -= new System.EventHandler(this.browseButton_Click);
                    this.exitButton.Click -= new System.EventHandler(this.exitButton_Click);

                    // Clearing menuIdent and showing the main menu hands control back to the main
                    // menu.
                    Program.menuIdent = null;
                    Startup.mainMenu.Show();
                }
                else
                    e.Cancel = true;
            }
        }
    }

    
    /// <summary>
    /// Read-only window listing receiver identity details, refilled each time a parsed-data event
    /// arrives.
    /// </summary>
    public class FWVersions : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.GroupBox groupBox1;

        public FWVersions()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

       
	    #region Windows Form Designer generated code
        // NOTE: The following procedure is required by the Windows Form Designer
	    // It can be modified using the Windows Form Designer.  
	    // Do not modify it using the code editor.
	    /// <summary>
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FWVersions));
            this.OKButton = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OKButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OKButton.Location = new System.Drawing.Point(139, 231);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 25);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "Exit";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.richTextBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.richTextBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.richTextBox1.Location = new System.Drawing.Point(18, 33);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBox1.ShowSelectionMargin = true;
            this.richTextBox1.Size = new System.Drawing.Size(295, 146);
            this.richTextBox1.TabIndex = 7;
            this.richTextBox1.TabStop = false;
            this.richTextBox1.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.richTextBox1);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox1.Location = new System.Drawing.Point(12, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 199);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Receiver Information";
            // 
            // FWVersions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 277);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWVersions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FWVersions_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #region LocalClickHandlers
        /// <summary>
        /// Handler for the receiver object's parsed-data event; it posts WriteToTextBox to the UI
        /// thread only when called from another thread, and does nothing when already on it.
        /// </summary>
        public void OnParsedDataReady(object parser, ref ParsedInfoEventArgs e)
        {
            if (this.richTextBox1.InvokeRequired)
            {
                Parser.TextBoxWriteHandler myDelegate = new Parser.TextBoxWriteHandler(WriteToTextBox);
                this.BeginInvoke(myDelegate, new object[] { Program.myParser, e });
            }
        }

        /// <summary>
        /// Builds one text block from the event's fields for the receiver type, replacing any
        /// earlier text. For Thales, bootLoaderVersion is shown as the OTPROM version,
        /// demodulatorVersion as the DSP FLASH firmware and mainBoardType as the DSP FLASH
        /// constants.
        /// </summary>
        public void WriteToTextBox(object sender, ref ParsedInfoEventArgs e)
        {
            // Stays null if the type matches neither receiver.
            string discText = null;

            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                discText = "\r\nLBR ID: ";
                discText += e.rxFullId;
                discText += "\r\nUnit Code: ";
                discText += e.serialNumber;
                discText += "\r\nDecoder Version: ";
                discText += e.decoderVersion;
                discText += "\r\nFirmware Version: ";
                discText += e.demodulatorVersion;
                discText += "\r\nBootloader Version: ";
                discText += e.bootLoaderVersion;
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                discText = "\r\nUnit Code: ";
                discText += e.serialNumber;
                discText += "\r\nDecoder FLASH Firmware Version: ";
                discText += e.decoderVersion;
                discText += "\r\nDecoder OTPROM Firmware Version: ";
                discText += e.bootLoaderVersion;
                discText += "\r\nDSP FLASH Firmware Version: ";
                discText += e.demodulatorVersion;
                discText += "\r\nDSP FLASH Constants Version: ";
                discText += e.mainBoardType;
            }
            richTextBox1.Text = discText;
        }
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion LocalClickHandlers

        /// <summary>
        /// Unlike FwUpload, this form never refuses to close; on a close started by the user it
        /// unhooks the parsed-data handler and returns to the main menu.
        /// </summary>
        private void FWVersions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    Program.myLBR1.OnParsedDataReady -= new LBR1.ParsedDataHandler(OnParsedDataReady);
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    Program.myOEM.OnParsedDataReady -= new OEM.ParsedDataHandler(OnParsedDataReady);
                }
                    
                this.OKButton.Click -= new System.EventHandler(this.OKButton_Click);

                Program.menuIdent = null;
                Startup.mainMenu.Show();
            }
        }
    }
}
