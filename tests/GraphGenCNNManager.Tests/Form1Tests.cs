using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GraphGenCNNManager.Properties;
using Xunit;

namespace GraphGenCNNManager.Tests
{
    /// <summary>
    /// Form1 as Program creates it, shown so that Form1_Load runs, against the stand-in board on
    /// 127.0.0.1 port 7, in a working folder of its own.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Large and Small are the board offsets that receive dram-merge.bin and
        /// dram-merge-small.bin. Outputs is the byte offset inside a network where the tests place
        /// the ten outputs that the form reads back.
        /// </summary>
        const uint Large = 0x1000000, Small = 0x2000000, Outputs = 64 + 4 * 3205;
        /// <summary>
        /// Static, so only one listener is bound to port 7 for every test in the class.
        /// </summary>
        static readonly Stubs.Board board = StartBoard();
        readonly string previousFolder = Environment.CurrentDirectory;
        readonly Form1 form;

        static Stubs.Board StartBoard()
        {
            Stubs.Board board = new Stubs.Board("127.0.0.1", 7);
            board.Start();
            return board;
        }

        /// <summary>
        /// Ten outputs, the highest at digit.
        /// </summary>
        static byte[] OutputsFor(int digit)
        {
            // Forty bytes hold ten 4-byte values. All of them are zero except the one at digit,
            // which therefore is the highest.
            byte[] outputs = new byte[40];
            CNNUtils.WriteLittleEndian(outputs, 4 * digit, CNNUtils.ToFixedPt(1.0));
            return outputs;
        }

        public Form1Tests()
        {
            string folder = DataFileTests.NewFolder();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dram-merge.bin"), Path.Combine(folder, "dram-merge.bin"));
            byte[] small = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dram-merge-small.bin"));
            OutputsFor(3).CopyTo(small, Outputs); // so that the small network's results tell from the large one's
            File.WriteAllBytes(Path.Combine(folder, "dram-merge-small.bin"), small);
            DataFileTests.WriteMnist(folder, new byte[] { 7, 2, 7 });
            Environment.CurrentDirectory = folder;
            // Zeroing both regions stops outputs written by an earlier test from deciding this
            // test's result.
            board.Write(Large, new byte[small.Length]);
            board.Write(Small, new byte[small.Length]);
            // BoardAddress is application-scoped and has no setter, so it is changed through the
            // indexer.
            Settings.Default["BoardAddress"] = "127.0.0.1";
            Settings.Default.ImageFile = "t10k-images.idx3-ubyte"; // the names written above, whatever a test saved
            Settings.Default.LabelFile = "t10k-labels.idx1-ubyte";
            form = new Form1();
            // Showing the form runs Form1_Load, which connects to the board and sends both
            // networks before any test body starts.
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            // The board serves one connection at a time. Closing the stream ends its read loop
            // with an IOException, and the board then accepts the next test's connection.
            Field<BufferedStream>("tcpstream").Close();
            Environment.CurrentDirectory = previousFolder;
        }

        T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        Control Find(string name)
        {
            // Searches every nested control and takes the first match; a missing name throws.
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Raises a mouse event on a control as a click does, through the handlers that the
        /// designer wires.
        /// </summary>
        void Mouse(string control, string name, MouseButtons button)
        {
            // OnMouseClick and OnMouseUp are protected, so they are invoked through reflection.
            // The arguments are one click at (0, 0) with no wheel delta.
            typeof(Control).GetMethod("On" + name, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find(control), new object[] { new MouseEventArgs(button, 1, 0, 0, 0) });
        }

        [Fact]
        public void StartSendsEachNetworkToItsOffset()
        {
            Assert.Equal(File.ReadAllBytes("dram-merge.bin"), board.Read(Large, 12924));
            Assert.Equal(File.ReadAllBytes("dram-merge-small.bin"), board.Read(Small, 12924));
        }

        [Fact]
        public void NextRecognisesTheImageOnTheCheckedNetwork()
        {
            // The large network is checked by default, so its outputs decide the result: first
            // item labelled 7, recognised 7, shown green.
            board.Write(Large + Outputs, OutputsFor(7));

            ((Button)Find("LoadButton")).PerformClick();

            byte[] image = CNNMnistFile.current.data;
            Assert.Equal(image, board.Read(Large + 64, image.Length));
            // The image is sent to both networks, 64 bytes past each one's offset.
            Assert.Equal(image, board.Read(Small + 64, image.Length));
            Assert.Equal("7", Find("ImageLabel").Text);
            Assert.Equal("7", Find("Recognized").Text);
            Assert.Equal(Color.Chartreuse, Find("Recognized").BackColor);

            ((Button)Find("LoadButton")).PerformClick();

            Assert.Equal("2", Find("ImageLabel").Text);
            Assert.Equal("7", Find("Recognized").Text);
            Assert.Equal(Color.Firebrick, Find("Recognized").BackColor);
            // The second item is labelled 2 but still recognised as 7, so one correct out of two
            // gives 50%.
            Assert.Equal("50%", Find("Accuracy").Text);
            Assert.Equal("Items Recognized: 2", Find("RunsLabel").Text);
        }

        /// <summary>
        /// Answers each modal dialog that opens while the form runs, in turn: a file dialog with
        /// the path typed in and Open clicked, a message box (null) by closing it.
        /// </summary>
        void Answer(params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            // The timer fires on the UI thread while a modal dialog runs its own message loop, and
            // checks every 100 ms for a visible form other than Form1. It disposes itself after
            // the last answer.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (dialog == null)
                    return;
                string answer = queue.Dequeue();
                if (queue.Count == 0)
                    timer.Dispose();
                if (answer == null)
                    dialog.Close();
                else
                {
                    // The topmost plain ComboBox is the one the path is typed into.
                    All(dialog).Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = answer;
                    All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                }
            };
            timer.Start();
        }

        static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control comes before its children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void NextAfterAFailedReadAsksForNewFilesUntilInitTakesThemAndSavesThem()
        {
            string folder = DataFileTests.NewFolder();
            DataFileTests.WriteMnist(folder, new byte[] { 1 });
            string images = Path.Combine(folder, "t10k-images.idx3-ubyte");
            // Keeping only the 16-byte header leaves no item, so the form's first read fails.
            File.WriteAllBytes(images, File.ReadAllBytes(images).Take(16).ToArray()); // no item to read
            CNNMnistFile.init(images, Path.Combine(folder, "t10k-labels.idx1-ubyte"));
            string goodImages = Path.GetFullPath("t10k-images.idx3-ubyte"), goodLabels = Path.GetFullPath("t10k-labels.idx1-ubyte");
            // The dialogs in order: an image file, then dram-merge.bin as the label file so init
            // fails, the error box closed, then the good pair, which init accepts and the settings
            // keep as full paths.
            Answer(goodImages, Path.GetFullPath("dram-merge.bin"), null, goodImages, goodLabels);

            ((Button)Find("LoadButton")).PerformClick();

            Assert.Equal("7", Find("ImageLabel").Text);
            Assert.Equal(goodImages, Settings.Default.ImageFile);
            Assert.Equal(goodLabels, Settings.Default.LabelFile);
        }

        [Fact]
        public void RunRecognisesItemsUntilStop()
        {
            Button run = (Button)Find("Run");
            int items = 0;
            // Stop is clicked while the third item shows; a loop that goes on is ended at the tenth.
            Find("RunsLabel").TextChanged += (s, e) =>
            {
                if (++items == 3)
                    run.PerformClick();
                if (items == 10)
                    typeof(Form1).GetField("theBGThread", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, null);
            };

            // A second click on the button, now labelled Stop, ends the loop.
            run.PerformClick();
            Assert.Equal("Stop", run.Text);
            Thread loop = Field<Thread>("theBGThread");
            Stopwatch watch = Stopwatch.StartNew();
            // Pumps messages so the form's handlers run while the loop thread is alive, and gives
            // up after 10 seconds.
            while (loop.IsAlive && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();

            Assert.Equal(3, items);
            Assert.Equal("Run", run.Text);
        }

        [Fact]
        public void SmallRunsTheSmallNetworkAndFillsItsMean()
        {
            ((RadioButton)Find("small")).Checked = true;
            Mouse("small", "MouseClick", MouseButtons.Left);

            Assert.Equal("3", Find("Recognized").Text);
            Assert.Equal(1UL, Field<ulong>("smallruns"));
            Assert.Matches(@"^\d+\.\d\d$", Find("SmallGroupLabel").Text);
        }

        [Fact]
        public void RightClickReloadsAndSendsTheNetworkAndRestartsItsMean()
        {
            // Both networks run once first, so that the counters the right-click must reset are
            // not already zero.
            Mouse("small", "MouseClick", MouseButtons.Left);
            Mouse("large", "MouseClick", MouseButtons.Left);
            foreach (var network in new[] { new { name = "small", file = "dram-merge-small.bin", offset = Small },
                                            new { name = "large", file = "dram-merge.bin", offset = Large } })
            {
                byte[] changed = File.ReadAllBytes(network.file);
                OutputsFor(5).CopyTo(changed, Outputs);
                File.WriteAllBytes(network.file, changed);

                // A right-button mouse-up reloads this network's file, sends it to its offset and
                // clears its run count and total.
                Mouse(network.name, "MouseUp", MouseButtons.Right);

                Assert.Equal(changed, board.Read(network.offset, changed.Length));
                Assert.Equal(0UL, Field<ulong>(network.name + "runs"));
                Assert.Equal(0UL, Field<ulong>(network.name + "total"));
            }

            ((Button)Find("LoadButton")).PerformClick();
            // Both networks now answer 5, so the digit shows 5 whichever network runs.
            Assert.Equal("5", Find("Recognized").Text);
        }

        [Fact]
        public void ArmRunsOnTheBoardsArmCoreAndFillsItsMean()
        {
            RadioButton arm = (RadioButton)Find("ARM");
            // As with small, the raised click runs the recognition, here on the board's ARM core.
            arm.Checked = true;

            Mouse("ARM", "MouseClick", MouseButtons.Left);

            Assert.False(arm.Visible);
            Assert.Equal("3", Find("Recognized").Text); // the outputs of the small network, sent last
            Assert.Equal(1UL, Field<ulong>("armruns"));
            Assert.Matches(@"^\d+\.\d\d$", Find("ArmGroupLabel").Text);
        }
    }
}
