/*
 * Tests the MNIST reader, the splitting of a network file into sections and the rendering of a 29
 * by 29 fixed-point grid as a bitmap. Each test builds its input files in a fresh temporary
 * folder, and Form1Tests reuses NewFolder and WriteMnist for its own working folder. Test
 * parallelisation is turned off for the whole assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

// CNNMnistFile keeps static state and WinForms wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GraphGenCNNManager.Tests
{
    public class DataFileTests
    {
        internal static string NewFolder()
        {
            // A random name gives each call a folder of its own, so tests never share files; the
            // folder is not deleted afterwards.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        static byte Pixel(int item, int row, int column)
        {
            // A pixel value that can be recomputed from its position. For example, item 2, row 1,
            // column 5 gives 80 + 3 + 5 = 88; the byte cast wraps values above 255.
            return (byte)(item * 40 + row * 3 + column);
        }

        /// <summary>
        /// Writes an MNIST-format pair under the names that Form1_Load opens.
        /// </summary>
        internal static void WriteMnist(string folder, byte[] labels, int imageMagic = 2051, int rows = 28)
        {
            using (BinaryWriter images = new BinaryWriter(File.Create(Path.Combine(folder, "t10k-images.idx3-ubyte"))))
            {
                // Each header field is a 32-bit integer written big-endian: the magic number, the
                // item count, the row count and a column count of 28.
                foreach (int value in new[] { imageMagic, labels.Length, rows, 28 })
                    images.Write(IPAddress.HostToNetworkOrder(value));
                // Pixels are written row-major, rows * 28 per item; i / 28 is the row and i % 28
                // is the column.
                for (int item = 0; item < labels.Length; item++)
                    for (int i = 0; i < rows * 28; i++)
                        images.Write(Pixel(item, i / 28, i % 28));
            }
            using (BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(folder, "t10k-labels.idx1-ubyte"))))
            {
                // Label file header: its magic number and the item count, both big-endian,
                // followed by one byte per label.
                file.Write(IPAddress.HostToNetworkOrder(2049));
                file.Write(IPAddress.HostToNetworkOrder(labels.Length));
                file.Write(labels);
            }
        }

        static void Init(string folder)
        {
            CNNMnistFile.init(Path.Combine(folder, "t10k-images.idx3-ubyte"), Path.Combine(folder, "t10k-labels.idx1-ubyte"));
        }

        [Fact]
        public void MnistItemsComeInOrderAsPaddedFixedPointAndStartOverAfterTheLast()
        {
            string folder = NewFolder();
            byte[] labels = { 7, 2, 9 };
            WriteMnist(folder, labels);
            Init(folder);
            // Four reads over three items check that the fourth read starts over at item 0 (n %
            // 3).
            for (int n = 0; n < 4; n++)
            {
                MNistImage image = CNNMnistFile.readNext();
                Assert.Equal(labels[n % 3], image.digit);
                for (int row = 0; row < 29; row++)
                    for (int column = 0; column < 29; column++)
                    {
                        // Row 0 and column 0 are padding at 1.0. Any other cell holds pixel p of
                        // row - 1 and column - 1 as (255 - p) / 128 - 1, scaled by 2^26. For
                        // example, p = 0 gives 0.9921875, stored as 66584576.
                        double value = row == 0 || column == 0 ? 1.0 : (255 - Pixel(n % 3, row - 1, column - 1)) / 128.0 - 1.0;
                        // The cell at (row, column) is the 4-byte integer at offset 4 * (column +
                        // 29 * row).
                        Assert.Equal((int)(value * (1 << 26)), BitConverter.ToInt32(image.data, 4 * (column + 29 * row)));
                    }
            }
        }

        [Fact]
        public void MnistInitRejectsAWrongImageMagicNumberOrSize()
        {
            string folder = NewFolder(), otherFolder = NewFolder();
            // Giving the image file the label file's magic number, or 27 rows instead of 28, must
            // make init throw exactly Exception and no subclass of it.
            WriteMnist(folder, new byte[] { 1 }, imageMagic: 2049);
            WriteMnist(otherFolder, new byte[] { 1 }, rows: 27);
            Assert.Throws<Exception>(() => Init(folder));
            Assert.Throws<Exception>(() => Init(otherFolder));
        }

        [Fact]
        public void LoadFileSplitsSectionsAtTheHeaderOffsets()
        {
            byte[] file = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            uint[] offsets = { 64, 72, 80, 84, 92 }; // groups, vertices, edges, instructions, hazards
            for (int i = 0; i < offsets.Length; i++)
                BitConverter.GetBytes(offsets[i]).CopyTo(file, 4 * i);
            string path = Path.Combine(NewFolder(), "net.bin");
            File.WriteAllBytes(path, file);

            CnnInfo info = CnnInfo.loadFile(path);

            Assert.Equal(file.Take(64), info.header);
            Assert.Equal(file.Skip(64).Take(8), info.groups);
            Assert.Equal(file.Skip(72).Take(8), info.vertices);
            Assert.Equal(file.Skip(80).Take(4), info.edges);
            Assert.Equal(file.Skip(84).Take(8), info.instructions);
            Assert.Equal(file.Skip(92), info.hazards);
        }

        [Fact]
        public void GenBitmapShowsPlusOneWhiteAndMinusOneBlack()
        {
            byte[] grid = new byte[29 * 29 * 4];
            for (int i = 0; i < 29 * 29; i++)
                CNNUtils.WriteLittleEndian(grid, 4 * i, CNNUtils.ToFixedPt(1.0));
            // Every cell is +1 except the one at row 1, column 2.
            CNNUtils.WriteLittleEndian(grid, 4 * (2 + 29 * 1), CNNUtils.ToFixedPt(-1.0));

            Bitmap bitmap = CNNUtils.GenBitmap(grid);

            // The padding row and column are left out of the image, so pixel (x, y) shows cell
            // (column x + 1, row y + 1), and the -1 cell appears at pixel (1, 0).
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(1, 0).ToArgb());
        }
    }
}
