/*
 * Reads MNIST-style image and label files in step and turns each 28x28 image into the 29x29
 * fixed-point input grid, with a border row and column fixed at 1.0. init opens both files and
 * checks their big-endian headers. readNext then returns one labelled image per call from the
 * shared static readers, and rewinds both files to their first record after the last one. A failed
 * init or read closes both readers and leaves them null.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;

namespace GraphGenCNNManager
{
    class MNistImage
    {
        public byte digit;
        public byte[] data;
    }

    class CNNMnistFile
    {
        /// <summary>
        /// These readers are static, so only one pair of files can be open at a time and every
        /// caller shares the same position.
        /// </summary>
        static BinaryReader fsBmp = null;
        static BinaryReader fsLabels = null;
        /// <summary>
        /// Counts the images left before the next rewind and is taken from the image file header.
        /// </summary>
        static int nItems;
        public static MNistImage current = null;

        public static void init(string FileNameBmp, string FileNameLabels)
        {
            try
            {
                fsBmp = new BinaryReader(File.OpenRead(FileNameBmp));
                fsLabels = new BinaryReader(File.OpenRead(FileNameLabels));

                // IDX headers are big-endian, hence the byte swap; an image file carries its magic
                // number, count, rows and columns.
                int magicNumber = IPAddress.NetworkToHostOrder(fsBmp.ReadInt32());
                nItems = IPAddress.NetworkToHostOrder(fsBmp.ReadInt32());
                int nrows = IPAddress.NetworkToHostOrder(fsBmp.ReadInt32());
                int ncols = IPAddress.NetworkToHostOrder(fsBmp.ReadInt32());

                if (nrows != 28 || ncols != 28 || magicNumber != 2051)
                {
                    throw new Exception("Invalid file");
                }

                magicNumber = IPAddress.NetworkToHostOrder(fsLabels.ReadInt32());

                if (magicNumber != 2049)
                {
                    throw new Exception("Invalid file");
                }

                // Skips the label count so the label stream sits on the first label.
                fsLabels.ReadInt32();
            }
            catch
            {
                if (fsBmp != null) fsBmp.Close();
                if (fsLabels != null) fsLabels.Close();
                fsBmp = null;
                fsLabels = null;
                throw;
            }
        }

        /// <summary>
        /// Returns null once nItems reaches 0 or after a read error; on error both readers are
        /// closed and dropped, so init must be called again.
        /// </summary>
        public static MNistImage readNext()
        {
            if (nItems > 0)
            {
                nItems--;
                try
                {
                    // Cleared first so that a read failing partway leaves no stale image visible.
                    current = null;
                    MNistImage ret = new MNistImage();
                    ret.digit = fsLabels.ReadByte();
                    ret.data = new byte[29 * 29 * 4];
                    for (int i = 0; i < 29; i++)
                    {
                        // Pixel rows and columns start at 1: row 0 (offset i*4) and column 0
                        // (offset i*4*29) form the 1.0 border.
                        CNNUtils.WriteLittleEndian(ret.data, i * 4, CNNUtils.ToFixedPt(1.0));
                        CNNUtils.WriteLittleEndian(ret.data, i * 4 * 29, CNNUtils.ToFixedPt(1.0));
                    }
                    for (int i = 0; i < 28; i++)
                    {
                        for (int j = 0; j < 28; j++)
                        {
                            // Inverts and scales each byte into about -1..1, so byte 0 becomes
                            // 0.992, 128 becomes -0.0078 and 255 becomes -1.0.
                            CNNUtils.WriteLittleEndian(ret.data, 4 * (j + 1 + 29 * (i + 1)), CNNUtils.ToFixedPt(((255 - fsBmp.ReadByte()) / 128.0) - 1.0));
                        }
                    }

                    current = ret;

                    if (nItems == 0)
                    {
                        try // read the next one if we can
                        {
                            // Rereads the count at offset 4, skips rows and columns to land on
                            // offset 16, and puts the labels back at offset 8. A failure here is
                            // swallowed, and the image just read is still returned.
                            fsBmp.BaseStream.Seek(4, SeekOrigin.Begin);
                            nItems = IPAddress.NetworkToHostOrder(fsBmp.ReadInt32());
                            fsBmp.BaseStream.Seek(8, SeekOrigin.Current);
                            fsLabels.BaseStream.Seek(8, SeekOrigin.Begin);
                        }
                        catch { }
                    }

                    return ret;
                }
                catch
                {
                    if (fsBmp != null) fsBmp.Close();
                    if (fsLabels != null) fsLabels.Close();
                    fsBmp = null;
                    fsLabels = null;
                    nItems = 0;
                    current = null;
                    return null;

                }
            }
            return null;
        }
    }
}
