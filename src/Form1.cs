/*
 * Drives a board over TCP to run MNIST digit recognition on two loaded graph copies, "large" and
 * "small", and shows the recognized digit, the running accuracy and mean run times. On load it
 * reads both binary files and the MNIST data, then uploads each copy after selecting its base
 * offset. Each pass writes the next image's pixels into each copy's vertex region, triggers a
 * compute, reads back an 8-byte cycle count and the output words, and updates the counters and
 * labels. All board traffic shares one lazily created stream, using a one-byte command/acknowledge
 * handshake around every payload. Run starts a thread that repeatedly pushes the Next handler onto
 * the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.IO.Ports;
using System.Drawing;
using GraphGenCNNManager.Properties;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace GraphGenCNNManager
{
    public class Form1 : Form
    {
        /// <summary>
        /// Byte values used on the wire. Command values (Read, Write, Compute, SendOffset,
        /// ComputeArm) are written and must be echoed back. Reading, Writing, ComputeDump and
        /// Waiting are only read, as the board's progress acknowledgements.
        /// </summary>
        public enum ActionTypes
        {
            Waiting = 0,
            Read = 1,
            Reading = 2,
            Write = 3,
            Writing = 4,
            Compute = 5,
            ComputeDump = 6,
            ComputeDump_start = 7,
            SendOffset = 8,
            ComputeArm = 9
        }

        #region fields
        /// <summary>
        /// Null until the first board call; every protocol method creates it on demand through
        /// CreateStreams. It is shared by all methods without locking.
        /// </summary>
        private BufferedStream tcpstream = null;
        /// <summary>
        /// Keyed "large" and "small". An entry is set to null while it is being reloaded.
        /// </summary>
        private IDictionary<String, CnnInfo> CnnData = new Dictionary<String, CnnInfo>();
        /// <summary>
        /// The gap between the two bases, smallOffset - largeOffset = 0x1000000 (16,777,216), is
        /// passed to loadFile for the large file.
        /// </summary>
        private uint largeOffset = 0x1000000; // default values
        private uint smallOffset = 0x2000000; // default values
        /// <summary>
        /// ARM data is written at armOffset - lastOffset, so write addresses are taken relative to
        /// the last base sent.
        /// </summary>
        private uint armOffset = 0x3000000;
        /// <summary>
        /// Updated only by sendOffset, so it always holds the base the board last received.
        /// </summary>
        private uint lastOffset;
        /// <summary>
        /// Vertex offset of the copy selected last; computeARM reads its results relative to it.
        /// </summary>
        private uint lastVOffset;
        private byte[] armData = null;
        /// <summary>
        /// The *total fields sum cycle counts returned by the board, and the *runs fields count
        /// passes; each label shows total / runs / 100000.
        /// </summary>
        private ulong totalruns = 0;
        private ulong smallruns = 0;
        private ulong largeruns = 0;
        private ulong smalltotal = 0;
        private ulong largetotal = 0;
        private ulong armruns = 0;
        private ulong armtotal = 0;
        /// <summary>
        /// correctLabels and totalLabels drive the Accuracy label, and they count only images that
        /// carry a label.
        /// </summary>
        private ulong correctLabels = 0;
        private ulong totalLabels = 0;

        // set to true to use per-image io threads, false to do synchronous io.
        private bool usethread = true;
        /// <summary>
        /// Null means no background run. Setting it back to null is the stop signal that bgThread's
        /// loop checks.
        /// </summary>
        private Thread theBGThread = null;

        private String FormatStr = "{0:0.00}";
        #endregion

        public Form1()
        {
            InitializeComponent();
        }

        private void CreateStreams()
        {
            // The host comes from settings and the port is 7. Both timeouts are 60 s, so a silent
            // board makes a blocking read or write throw after a minute.
            TcpClient tcpClient = new TcpClient(Settings.Default.BoardAddress, 7);
            tcpClient.ReceiveTimeout = 60 * 1000;
            tcpClient.SendTimeout = 60 * 1000;
            tcpstream = new BufferedStream(tcpClient.GetStream());
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any load failure shows a message and exits before anything is sent. Each copy is then
        /// uploaded after its own sendOffset, because the region offsets are written relative to
        /// that base.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                this.CnnData["large"] = CnnInfo.loadFile("dram-merge.bin", (int)(smallOffset - largeOffset));
                // A null result is turned into an exception so that it reaches the same catch as a
                // read failure.
                if (this.CnnData["large"] == null) throw new Exception();
            }
            catch
            {
                MessageBox.Show("Could not load data file dram-merge.bin. Exiting.", "Could not load data file", MessageBoxButtons.OK);
                Application.Exit();
                // Application.Exit only starts shutdown, so the return keeps the uploads below
                // from running.
                return;
            }

            try
            {
                this.CnnData["small"] = CnnInfo.loadFile("dram-merge-small.bin");
                if (this.CnnData["small"] == null) throw new Exception();
            }
            catch
            {
                MessageBox.Show("Could not load data file dram-merge-small.bin. Exiting.", "Could not load data file", MessageBoxButtons.OK);
                Application.Exit();
                return;
            }

            try
            {
                CNNMnistFile.init(Settings.Default.ImageFile, Settings.Default.LabelFile);
            }
            catch {
                MessageBox.Show("Could not load MNIST data. Exiting.", "Could not load data file", MessageBoxButtons.OK);
                Application.Exit();
                return;
            }

            sendOffset(this.largeOffset);
            sendData(CnnData["large"], true); // also set voffset past other copy
            setImage(CNNUtils.GenBitmap(CnnData["large"].vertices));
            sendOffset(this.smallOffset);
            sendData(CnnData["small"], true); // also set voffset past other copy
            // Small was the last base sent, so the vertex offset follows small.
            lastVOffset = this.CnnData["small"].voffset;
            Recognized.BackColor = Color.White;
            Recognized.Text = "";
        }

        private void setImage(Image img)
        {
            currentImage.Image = img;
        }

        /// <summary>
        /// Uploads regions in order: header, then vertices and edges only when includeVE is true,
        /// then groups, instructions and hazards. A null copy sends nothing.
        /// </summary>
        private void sendData(CnnInfo data, bool includeVE)
        {
            if (data != null)
            {
                sendData(data.header, data.headeroffset);
                if (includeVE)
                {
                    sendData(data.vertices, data.voffset);
                    sendData(data.edges, data.eoffset);
                }
                // The mask clears the top four bits of the group offset, e.g. 0x10001000 becomes
                // 0x00001000.
                sendData(data.groups, data.goffset & 0x0FFFFFFF);
                sendData(data.instructions, data.ioffset);
                sendData(data.hazards, data.hoffset);
            }
        }

        /// <summary>
        /// Replaces the cached copy from disk; nothing is sent here.
        /// </summary>
        private void getLargeData()
        {
            this.CnnData["large"] = CnnInfo.loadFile("dram-merge.bin", (int)(smallOffset - largeOffset));
        }

        private void getSmallData()
        {
            this.CnnData["small"] = CnnInfo.loadFile("dram-merge-small.bin");
        }

        /// <summary>
        /// Reads the whole file; any exception from File.ReadAllBytes reaches the caller.
        /// </summary>
        private void loadArmData(String FileName)
        {
            this.armData = File.ReadAllBytes(FileName);
        }

        /// <summary>
        /// On cancel armData is left as it was, which is null when the caller has just cleared it.
        /// </summary>
        private void getArmData()
        {
            OpenFileDialog of = new OpenFileDialog();
            of.CheckFileExists = of.CheckPathExists = true;
            of.ShowReadOnly = false;
            of.Title = "Select ARM data file";
            if (of.ShowDialog() != DialogResult.OK) return;
            loadArmData(of.FileName);
        }

        /// <summary>
        /// Acts only when large becomes checked, so the base and vertex offset follow the selected
        /// copy. The handler for the button losing its check does nothing.
        /// </summary>
        private void edges_16k_CheckedChanged(object sender, EventArgs e)
        {
            if (this.large.Checked == true)
            {
                sendOffset(this.largeOffset);
                lastVOffset = this.CnnData["large"].voffset;
            }
        }

        private void edges_8k_CheckedChanged(object sender, EventArgs e)
        {
            if (this.small.Checked == true)
            {
                sendOffset(this.smallOffset);
                lastVOffset = this.CnnData["small"].voffset;
            }
        }

        /// <summary>
        /// Builds the 8-byte request header: address then size, each little-endian. E.g. addr
        /// 0x01000010, size 0x20 gives 10 00 00 01 20 00 00 00.
        /// </summary>
        private byte[] formatSizeCmd(uint size, uint addr)
        {
            return new Byte[8] { (byte)(addr & 255),
                                    (byte)((addr>>8) & 255),
                                    (byte)((addr>>16) & 255),
                                    (byte)((addr>>24) & 255),
                                    (byte)(size & 255),
                                    (byte)((size>>8) & 255),
                                    (byte)((size>>16) & 255),
                                    (byte)((size>>24) & 255)};
        }

        /// <summary>
        /// When write is set, it sends the byte and flushes so it leaves the BufferedStream before
        /// the blocking read. When read is set, it reads one byte and compares. A mismatch only
        /// posts a message box through BeginInvoke, so the caller does not block and the protocol
        /// carries on.
        /// </summary>
        private void writeReadItem(Byte item, Boolean write=true, Boolean read=true)
        {
            if (tcpstream == null)
            {
                CreateStreams();
            }
            Byte[] rbuf = new Byte[1];
            if (write)
            {
                rbuf[0] = item;
                tcpstream.Write(rbuf, 0, 1);
                tcpstream.Flush();
            }
            if (read)
            {
                tcpstream.Read(rbuf, 0, 1);
                if (item != rbuf[0])
                {
                    BeginInvoke(new EventHandler((s, e) =>
                    {
                        MessageBox.Show("Read " + rbuf[0] + " instead of " + item, "Read invalid char",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                }
            }
            return;
        }

        /// <summary>
        /// Handshake: Write is echoed, the 8-byte header goes out, the board answers Writing, the
        /// payload goes out, and the board answers Waiting. data must be non-null because its
        /// Length is read.
        /// </summary>
        private void sendData(Byte[] data, uint offset)
        {
            if (tcpstream == null)
            {
                CreateStreams();
            }
            writeReadItem((Byte)ActionTypes.Write, true, true);
            CNNUtils.WriteFully(tcpstream, 0, formatSizeCmd((uint)data.Length, offset));
            writeReadItem((Byte)ActionTypes.Writing, false, true);
            CNNUtils.WriteFully(tcpstream, 0, data);
            writeReadItem((Byte)ActionTypes.Waiting, false, true);
            return;
        }

        /// <summary>
        /// Mirror of sendData: the board answers Reading before the payload and Waiting after it.
        /// data.Length bytes are read into data.
        /// </summary>
        private void getData(byte[] data, uint offset)
        {
            if (tcpstream == null)
            {
                CreateStreams();
            }
            writeReadItem((Byte)ActionTypes.Read, true, true);
            CNNUtils.WriteFully(tcpstream, 0, formatSizeCmd((uint)data.Length, offset));
            writeReadItem((Byte)ActionTypes.Reading, false, true);
            CNNUtils.ReadFully(tcpstream, 0, data);
            writeReadItem((Byte)ActionTypes.Waiting, false, true);
        }

        /// <summary>
        /// Sends a header with size 0 and no payload, so only Waiting follows. lastOffset is set
        /// only after the board acknowledges.
        /// </summary>
        private void sendOffset(uint offset)
        {
            if (tcpstream == null)
            {
                CreateStreams();
            }
            writeReadItem((Byte)ActionTypes.SendOffset, true, true);
            CNNUtils.WriteFully(tcpstream, 0, formatSizeCmd(0, offset));
            writeReadItem((Byte)ActionTypes.Waiting, false, true);
            lastOffset = offset;
        }

        /// <summary>
        /// Compute is echoed, ComputeDump is expected, then 8 bytes of little-endian cycles, then
        /// Waiting. The output words are then read as GetOutputCount 32-bit values at vOffset + 4 *
        /// GetOutputStart, e.g. start 10 and count 10 read 40 bytes at vOffset + 40.
        /// </summary>
        private ulong compute(uint vOffset, Boolean updateRecognized)
        {
            Byte[] cycles = new Byte[8];
            writeReadItem((Byte)ActionTypes.Compute, true, true);
            writeReadItem((Byte)ActionTypes.ComputeDump, false, true);
            CNNUtils.ReadFully(tcpstream, 0, cycles);
            ulong toret = CNNUtils.ReadLittleEndianUInt64(cycles, 0);
            writeReadItem((Byte)ActionTypes.Waiting, false, true);
            Byte[] resBytes = new byte[4 * CNNUtils.GetOutputCount()];
            getData(resBytes,
                vOffset + (uint)(4 * CNNUtils.GetOutputStart())
                );
            // An empty ImageLabel means the image has no label: the background turns white and
            // accuracy is left unchanged.
            if (updateRecognized){
                this.Recognized.Text = "" + CNNUtils.GetSelectedItem(resBytes);
                if (ImageLabel.Text != "")
                {
                    totalLabels++;
                    if (ImageLabel.Text == Recognized.Text)
                    {
                        correctLabels++;
                        Recognized.BackColor = Color.Chartreuse;
                    }
                    else
                    {
                        Recognized.BackColor = Color.Firebrick;
                    }
                    // E.g. 7 correct out of 9 gives 77.78, which Math.Round turns into "78%".
                    Accuracy.Text = (Math.Round((double)correctLabels * 100 / totalLabels)).ToString() + "%";
                }
                else
                {
                    Recognized.BackColor = Color.White;
                }
            }
            return toret;
        }

        /// <summary>
        /// Same as compute, except that the board sends the 8 cycle bytes right after echoing
        /// ComputeArm, with no ComputeDump acknowledgement.
        /// </summary>
        private ulong computeARM(uint vOffset, Boolean updateRecognized)
        {
            Byte[] cycles = new Byte[64 / 8];
            writeReadItem((Byte)ActionTypes.ComputeArm, true, true);

            CNNUtils.ReadFully(tcpstream, 0, cycles);
            ulong toret = CNNUtils.ReadLittleEndianUInt64(cycles, 0);
            writeReadItem((Byte)ActionTypes.Waiting, false, true);
            Byte[] resBytes = new byte[4 * CNNUtils.GetOutputCount()];
            getData(resBytes,
                vOffset + (uint)(4 * CNNUtils.GetOutputStart())
                );
            if (updateRecognized)
            {
                this.Recognized.Text = "" + CNNUtils.GetSelectedItem(resBytes);
                if (ImageLabel.Text != "")
                {
                    totalLabels++;
                    if (ImageLabel.Text == Recognized.Text)
                    {
                        correctLabels++;
                        Recognized.BackColor = Color.Chartreuse;
                    }
                    else
                    {
                        Recognized.BackColor = Color.Firebrick;
                    }
                    Accuracy.Text = (Math.Round((double)correctLabels * 100 / totalLabels)).ToString() + "%";
                }
                else
                {
                    Recognized.BackColor = Color.White;
                }
            }
            return toret;
        }

        /// <summary>
        /// Each iteration blocks in Invoke until one Next pass finishes on the UI thread, so passes
        /// never overlap. Exceptions are swallowed both inside and around Invoke, so only nulling
        /// theBGThread or aborting the thread ends the loop.
        /// </summary>
        private void bgThread()
        {
            while (theBGThread != null)
            {
                // if thread is now null, break out of while loop
                try
                {
                    this.Invoke(new EventHandler((s, e) =>
                    {
                        try
                        {
                            SuspendLayout();
                            LoadButton_Click(s, e);
                            ResumeLayout();
                            // Forces a repaint so each image and result shows before the next
                            // Invoke arrives.
                            Update();
                        }
                        catch { }
                    }));
                }
                catch {}
            }
        }

        /// <summary>
        /// For each loaded copy, it selects the base, writes the pixels into the vertex region and
        /// copies them into the cached vertices, so later uploads that include vertices carry this
        /// image. Nothing happens before the stream exists. When both copies run, lastVOffset ends
        /// on small.
        /// </summary>
        private void setData(Byte[] data)
        {
            if (CnnData.ContainsKey("large") && (CnnData["large"] != null) && (tcpstream != null))
            {
                sendOffset(this.largeOffset);
                lastVOffset = CnnData["large"].voffset;
                sendData(data, CnnData["large"].voffset);
                data.CopyTo(CnnData["large"].vertices, 0);
            }
            if (CnnData.ContainsKey("small") && (CnnData["small"] != null) && (tcpstream != null))
            {
                sendOffset(this.smallOffset);
                lastVOffset = CnnData["small"].voffset;
                sendData(data, CnnData["small"].voffset);
                data.CopyTo(CnnData["small"].vertices, 0);
            }
        }

        /// <summary>
        /// readNext returning null prompts for new image and label files, which are saved to
        /// settings. Files that init rejects are reported and asked for again. Cancelling either
        /// dialog returns without running recognition.
        /// </summary>
        private void LoadButton_Click(object sender, EventArgs e)
        {
            while (CNNMnistFile.readNext() == null)
            {
                ImageLabel.Text = "";
                OpenFileDialog of = new OpenFileDialog();
                of.CheckFileExists = of.CheckPathExists = true;
                of.ShowReadOnly = false;
                of.Title = "Select image file";
                String imgFile, lblFile;
                if (of.ShowDialog() != DialogResult.OK) return;
                imgFile = of.FileName;
                of.Title = "Select label file";
                if (of.ShowDialog() != DialogResult.OK) return;
                lblFile = of.FileName;
                try
                {
                    CNNMnistFile.init(imgFile, lblFile);
                }
                catch
                {
                    MessageBox.Show("Could not load MNIST data.", "Could not load data file", MessageBoxButtons.OK);
                    continue;
                }
                Settings.Default.ImageFile = imgFile;
                Settings.Default.LabelFile = lblFile;
                Settings.Default.Save();
            }
            // usethread gates only the bitmap display; the labels and the upload happen either
            // way.
            if (usethread)
                setImage(CNNUtils.GenBitmap(CNNMnistFile.current.data));
            ImageLabel.Text = "" + CNNMnistFile.current.digit;
            setData(CNNMnistFile.current.data);
            // A synthetic left click runs recognition on whichever copy is checked.
            edges_race_MouseClick(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// A left click on Small selects its base and computes once. E.g. cycles of 250000 over 2
        /// runs show 1.25.
        /// </summary>
        private void edges_8k_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                sendOffset(this.smallOffset);
                lastVOffset = this.CnnData["small"].voffset;
                smalltotal += this.compute(this.CnnData["small"].voffset, true);
                smallruns += 1;
                totalruns += 1;
                RunsLabel.Text = "Items Recognized: " + totalruns;
                SmallGroupLabel.Text = string.Format(FormatStr, (double)smalltotal / smallruns / 100000.0);
            }
        }

        private void edges_16k_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                sendOffset(this.largeOffset);
                lastVOffset = this.CnnData["large"].voffset;
                largetotal += this.compute(this.CnnData["large"].voffset, true);
                largeruns += 1;
                totalruns += 1;
                RunsLabel.Text = "Items Recognized: " + totalruns;
                LargeGroupLabel.Text = string.Format(FormatStr, (double)largetotal / largeruns / 100000.0);
            }
        }

        /// <summary>
        /// large, small and ARM are RadioButtons in the same GroupBox, so normally only one branch
        /// is checked. The ARM branch sends no base and reads results at lastVOffset.
        /// </summary>
        private void edges_race_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.large.Checked == true)
                {
                    sendOffset(this.largeOffset);
                    largetotal += this.compute(this.CnnData["large"].voffset, true);
                    largeruns += 1;
                    LargeGroupLabel.Text = string.Format(FormatStr, (double)largetotal / largeruns / 100000.0);
                }
                if (this.small.Checked == true)
                {
                    sendOffset(this.smallOffset);
                    smalltotal += this.compute(this.CnnData["small"].voffset, true);
                    smallruns += 1;
                    SmallGroupLabel.Text = string.Format(FormatStr, (double)smalltotal / smallruns / 100000.0);
                }
                if (this.ARM.Checked == true)
                {
                    // reported cycles are for 3B+ at 1.4GHz. We measure at 3.33GHz
                    armtotal += (this.computeARM(lastVOffset, true));
                    armruns += 1;
                    // E.g. 3,333,333 cycles in one run gives 1,000,000 / 100000, which shows as
                    // 10.00.
                    ArmGroupLabel.Text = string.Format(FormatStr, (double)armtotal / 3.3333333333335 / armruns / 100000.0);

                }
                totalruns += 1;
                RunsLabel.Text = "Items Recognized: " + totalruns;
            }
        }

        /// <summary>
        /// Toggles between starting and stopping. With usethread false, passes run directly on the
        /// UI thread, with Update repainting between them.
        /// </summary>
        private void Run_Click(object sender, EventArgs e)
        {
            if (theBGThread == null){
                Run.Text = "Stop";
                if (usethread)
                {
                    theBGThread = new Thread(this.bgThread);
                    theBGThread.Start();
                } else {
                    while (true)
                    {
                        LoadButton_Click(sender, e);
                        edges_race_MouseClick(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        Update();
                    }
                }
            } else {
                // The reference is kept before nulling the field so the loop can see the signal
                // and Abort can still reach the thread. Any exception from Abort is swallowed.
                Thread tmp = theBGThread;
                theBGThread = null; // to break bgThread out of its loop
                try{tmp.Abort();}catch{}
                Run.Text = "Run";
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A right click reloads small from disk, uploads the full copy including vertices at its
        /// base, and resets small's statistics.
        /// </summary>
        private void small_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.CnnData["small"] = null;
                sendOffset(this.smallOffset);
                getSmallData();
                sendData(this.CnnData["small"], true);
                smalltotal = 0;
                smallruns = 0;
            }
        }

        private void large_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The file is read before sendOffset here, whereas small reads it after; either
                // way the base is sent before the upload.
                this.CnnData["large"] = null;
                getLargeData();
                sendOffset(this.largeOffset);
                sendData(this.CnnData["large"], true);
                largetotal = 0;
                largeruns = 0;
            }
        }

        private void groupBox1_Enter_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses the same stop signal as Run, so the loop exits when the form closes.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // signal bgThread to stop
                if (theBGThread != null)
                {
                    Thread tmp = theBGThread;
                    theBGThread = null; // to break bgThread out of its loop
                    try { tmp.Abort(); }
                    catch { }
                }
            }
            catch { }
        }

        private void label1_Click_1(object sender, EventArgs e)
        {

        }

        private void Camera_Click(object sender, EventArgs e)
        {

        }

        private void currentImage_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A right click asks for an ARM file and writes it at armOffset - lastOffset, e.g.
        /// 0x3000000 - 0x2000000 = 0x1000000 after small was selected. It then resets the ARM
        /// statistics.
        /// </summary>
        private void ARM_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.armData = null;
                getArmData();
                sendData(this.armData, armOffset - lastOffset);
                armtotal = 0;
                armruns = 0;
            }
        }

        #region designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox currentImage;
        private System.Windows.Forms.Button Run;
        private System.Windows.Forms.RadioButton small;
        private System.Windows.Forms.RadioButton large;
        private System.Windows.Forms.GroupBox GroupEdges;
        private System.Windows.Forms.Button LoadButton;
        private System.Windows.Forms.GroupBox meanRunTimes;
        private System.Windows.Forms.Label LargeGroupLabel;
        private System.Windows.Forms.Label SmallGroupLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label RunsLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label Accuracy;
        private System.Windows.Forms.Label ImageLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label Recognized;
        private System.Windows.Forms.RadioButton ARM;
        private System.Windows.Forms.Label ArmGroupLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Disposes components only on an explicit Dispose call; the base class handles the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the handlers: each of large and small gets CheckedChanged, MouseClick and MouseUp,
        /// and ARM and its labels start hidden. large starts checked, and Form1_Load is attached to
        /// Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.currentImage = new System.Windows.Forms.PictureBox();
            this.Run = new System.Windows.Forms.Button();
            this.small = new System.Windows.Forms.RadioButton();
            this.large = new System.Windows.Forms.RadioButton();
            this.GroupEdges = new System.Windows.Forms.GroupBox();
            this.ARM = new System.Windows.Forms.RadioButton();
            this.LoadButton = new System.Windows.Forms.Button();
            this.meanRunTimes = new System.Windows.Forms.GroupBox();
            this.ArmGroupLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LargeGroupLabel = new System.Windows.Forms.Label();
            this.SmallGroupLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.RunsLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Accuracy = new System.Windows.Forms.Label();
            this.ImageLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.Recognized = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.currentImage)).BeginInit();
            this.GroupEdges.SuspendLayout();
            this.meanRunTimes.SuspendLayout();
            this.SuspendLayout();
            // 
            // currentImage
            // 
            this.currentImage.BackColor = System.Drawing.Color.White;
            this.currentImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.currentImage.Location = new System.Drawing.Point(189, 12);
            this.currentImage.Name = "currentImage";
            this.currentImage.Size = new System.Drawing.Size(232, 232);
            this.currentImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.currentImage.TabIndex = 0;
            this.currentImage.TabStop = false;
            this.currentImage.Click += new System.EventHandler(this.currentImage_Click);
            // 
            // Run
            // 
            this.Run.Location = new System.Drawing.Point(82, 12);
            this.Run.Name = "Run";
            this.Run.Size = new System.Drawing.Size(65, 23);
            this.Run.TabIndex = 1;
            this.Run.Text = "Run";
            this.Run.UseVisualStyleBackColor = true;
            this.Run.Click += new System.EventHandler(this.Run_Click);
            // 
            // small
            // 
            this.small.Appearance = System.Windows.Forms.Appearance.Button;
            this.small.Location = new System.Drawing.Point(4, 19);
            this.small.Name = "small";
            this.small.Size = new System.Drawing.Size(50, 42);
            this.small.TabIndex = 2;
            this.small.Text = "Small";
            this.small.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.small.UseVisualStyleBackColor = true;
            this.small.CheckedChanged += new System.EventHandler(this.edges_8k_CheckedChanged);
            this.small.MouseClick += new System.Windows.Forms.MouseEventHandler(this.edges_8k_MouseClick);
            this.small.MouseUp += new System.Windows.Forms.MouseEventHandler(this.small_MouseUp);
            // 
            // large
            // 
            this.large.Appearance = System.Windows.Forms.Appearance.Button;
            this.large.Checked = true;
            this.large.Location = new System.Drawing.Point(56, 19);
            this.large.Name = "large";
            this.large.Size = new System.Drawing.Size(49, 42);
            this.large.TabIndex = 3;
            this.large.TabStop = true;
            this.large.Text = "Large";
            this.large.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.large.UseVisualStyleBackColor = true;
            this.large.CheckedChanged += new System.EventHandler(this.edges_16k_CheckedChanged);
            this.large.MouseClick += new System.Windows.Forms.MouseEventHandler(this.edges_16k_MouseClick);
            this.large.MouseUp += new System.Windows.Forms.MouseEventHandler(this.large_MouseUp);
            // 
            // GroupEdges
            // 
            this.GroupEdges.Controls.Add(this.ARM);
            this.GroupEdges.Controls.Add(this.large);
            this.GroupEdges.Controls.Add(this.small);
            this.GroupEdges.Location = new System.Drawing.Point(13, 42);
            this.GroupEdges.Name = "GroupEdges";
            this.GroupEdges.Size = new System.Drawing.Size(109, 67);
            this.GroupEdges.TabIndex = 4;
            this.GroupEdges.TabStop = false;
            this.GroupEdges.Text = "Group Size";
            // 
            // ARM
            // 
            this.ARM.Appearance = System.Windows.Forms.Appearance.Button;
            this.ARM.Location = new System.Drawing.Point(6, 19);
            this.ARM.Name = "ARM";
            this.ARM.Size = new System.Drawing.Size(49, 42);
            this.ARM.TabIndex = 4;
            this.ARM.Text = "ARM CPU";
            this.ARM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ARM.UseVisualStyleBackColor = true;
            this.ARM.Visible = false;
            this.ARM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.edges_race_MouseClick);
            this.ARM.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ARM_MouseUp);
            // 
            // LoadButton
            // 
            this.LoadButton.Location = new System.Drawing.Point(15, 12);
            this.LoadButton.Name = "LoadButton";
            this.LoadButton.Size = new System.Drawing.Size(65, 23);
            this.LoadButton.TabIndex = 5;
            this.LoadButton.Text = "Next";
            this.LoadButton.UseVisualStyleBackColor = true;
            this.LoadButton.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // meanRunTimes
            // 
            this.meanRunTimes.Controls.Add(this.ArmGroupLabel);
            this.meanRunTimes.Controls.Add(this.label7);
            this.meanRunTimes.Controls.Add(this.LargeGroupLabel);
            this.meanRunTimes.Controls.Add(this.SmallGroupLabel);
            this.meanRunTimes.Controls.Add(this.label2);
            this.meanRunTimes.Controls.Add(this.label1);
            this.meanRunTimes.Location = new System.Drawing.Point(15, 132);
            this.meanRunTimes.Name = "meanRunTimes";
            this.meanRunTimes.Size = new System.Drawing.Size(160, 77);
            this.meanRunTimes.TabIndex = 7;
            this.meanRunTimes.TabStop = false;
            this.meanRunTimes.Text = "Mean Run Times (ms)";
            this.meanRunTimes.Enter += new System.EventHandler(this.groupBox1_Enter_1);
            // 
            // ArmGroupLabel
            // 
            this.ArmGroupLabel.AutoSize = true;
            this.ArmGroupLabel.Location = new System.Drawing.Point(103, 16);
            this.ArmGroupLabel.Name = "ArmGroupLabel";
            this.ArmGroupLabel.Size = new System.Drawing.Size(13, 13);
            this.ArmGroupLabel.TabIndex = 5;
            this.ArmGroupLabel.Text = "0";
            this.ArmGroupLabel.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "ARM:";
            this.label7.Visible = false;
            // 
            // LargeGroupLabel
            // 
            this.LargeGroupLabel.AutoSize = true;
            this.LargeGroupLabel.Location = new System.Drawing.Point(103, 56);
            this.LargeGroupLabel.Name = "LargeGroupLabel";
            this.LargeGroupLabel.Size = new System.Drawing.Size(13, 13);
            this.LargeGroupLabel.TabIndex = 3;
            this.LargeGroupLabel.Text = "0";
            // 
            // SmallGroupLabel
            // 
            this.SmallGroupLabel.AutoSize = true;
            this.SmallGroupLabel.Location = new System.Drawing.Point(103, 35);
            this.SmallGroupLabel.Name = "SmallGroupLabel";
            this.SmallGroupLabel.Size = new System.Drawing.Size(13, 13);
            this.SmallGroupLabel.TabIndex = 2;
            this.SmallGroupLabel.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "FPGA Large Group:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "FPGA Small Group:";
            this.label1.Click += new System.EventHandler(this.label1_Click_1);
            // 
            // RunsLabel
            // 
            this.RunsLabel.AutoSize = true;
            this.RunsLabel.Location = new System.Drawing.Point(10, 112);
            this.RunsLabel.Name = "RunsLabel";
            this.RunsLabel.Size = new System.Drawing.Size(99, 13);
            this.RunsLabel.TabIndex = 8;
            this.RunsLabel.Text = "Items recognized: 0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 240);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Label Recognition Accuracy:";
            // 
            // Accuracy
            // 
            this.Accuracy.AutoSize = true;
            this.Accuracy.Location = new System.Drawing.Point(154, 240);
            this.Accuracy.Name = "Accuracy";
            this.Accuracy.Size = new System.Drawing.Size(0, 13);
            this.Accuracy.TabIndex = 10;
            // 
            // ImageLabel
            // 
            this.ImageLabel.BackColor = System.Drawing.Color.White;
            this.ImageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 128F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImageLabel.Location = new System.Drawing.Point(12, 271);
            this.ImageLabel.Name = "ImageLabel";
            this.ImageLabel.Size = new System.Drawing.Size(197, 187);
            this.ImageLabel.TabIndex = 11;
            this.ImageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 255);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Character Label:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(219, 255);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(116, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Recognized Character:";
            // 
            // Recognized
            // 
            this.Recognized.BackColor = System.Drawing.Color.White;
            this.Recognized.Font = new System.Drawing.Font("Microsoft Sans Serif", 128F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Recognized.Location = new System.Drawing.Point(219, 271);
            this.Recognized.Name = "Recognized";
            this.Recognized.Size = new System.Drawing.Size(197, 187);
            this.Recognized.TabIndex = 14;
            this.Recognized.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 467);
            this.Controls.Add(this.Recognized);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ImageLabel);
            this.Controls.Add(this.Accuracy);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RunsLabel);
            this.Controls.Add(this.meanRunTimes);
            this.Controls.Add(this.LoadButton);
            this.Controls.Add(this.GroupEdges);
            this.Controls.Add(this.Run);
            this.Controls.Add(this.currentImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "GraphGen CNN Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.currentImage)).EndInit();
            this.GroupEdges.ResumeLayout(false);
            this.meanRunTimes.ResumeLayout(false);
            this.meanRunTimes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
