/*
 * Shared helpers for network data: a signed fixed-point format with 26 fractional bits,
 * little-endian reads and writes, stream fill and write loops, and conversion between 28x28
 * bitmaps and the 29x29 grid of 4-byte input values. GetSelectedItem picks the winning class among
 * the output values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace GraphGenCNNManager
{
    class CNNUtils
    {
        /// <summary>
        /// Scales by 2^26, so 1.0 becomes 67108864 and 0.5 becomes 33554432; magnitudes of 32 or
        /// more do not fit in the 32-bit result.
        /// </summary>
        public static int ToFixedPt(double d)
        {
            return (int)((long)(d * (1 << 26)));
        }
        public static double FromFixedPt(long l)
        {
            return ((double)l) / (1 << 26);
        }
        public static ulong ReadLittleEndianUInt64(byte[] b, int offset)
        {
            // BitConverter uses host byte order, so these helpers throw on big-endian hosts rather
            // than return swapped values.
            if (!BitConverter.IsLittleEndian)
                throw new NotSupportedException("Robin is lazy today");
            return BitConverter.ToUInt64(b, offset);
        }

        public static UInt32 ReadLittleEndianUInt32(byte[] b, int offset)
        {
            if (!BitConverter.IsLittleEndian)
                throw new NotSupportedException("Robin is lazy today");
            return BitConverter.ToUInt32(b, offset);
        }

        public static Int32 ReadLittleEndianInt32(byte[] b, int offset)
        {
            if(!BitConverter.IsLittleEndian)
                throw new NotSupportedException("Robin is lazy today");
            return BitConverter.ToInt32(b, offset);
        }

        public static void WriteLittleEndian(byte[] b, int offset, UInt32 value)
        {
            if (!BitConverter.IsLittleEndian)
                throw new NotSupportedException("Robin is lazy today");
            BitConverter.GetBytes(value).CopyTo(b, offset);
            
        }

        public static void WriteLittleEndian(byte[] b, int offset, Int32 value)
        {
            if (!BitConverter.IsLittleEndian)
                throw new NotSupportedException("Robin is lazy today");
            BitConverter.GetBytes(value).CopyTo(b, offset);

        }

        public static void ReadFully(Stream s, byte[] b)
        {
            ReadFully(s, 0, b);
        }

        public static void ReadFully(Stream s, int offset, byte[] b)
        {
            // Loops because Stream.Read may return fewer bytes than asked for, and stops at end of
            // stream, leaving the rest of the buffer as it was.
            for (int readOffset = 0; readOffset < b.Length; )
            {
                int read = s.Read(b, offset + readOffset, b.Length - offset - readOffset);
                if (read <= 0)
                    break;
                readOffset += read;
            }
        }

        public static void WriteFully(Stream s, byte[] b)
        {
            WriteFully(s, 0, b);
        }

        public static void WriteFully(Stream s, int offset, byte[] b)
        {
            // Writes b from offset to its end in one call.
            s.Write(b, offset, b.Length - offset);
        }

        public static Bitmap GenBitmap(byte[] vertices)
        {
            //input is 29 x 29
            Bitmap b = new Bitmap(28, 28);

            for (int i = 0; i < 28; i++)
            {
                for (int j = 0; j < 28; j++)
                {
                    // Reads only the inner 28x28 cells; for example, i=0 and j=0 is cell 30, at
                    // byte offset 120.
                    double pix = FromFixedPt(ReadLittleEndianInt32(vertices, 4 * (j + 1 + 29 * (i + 1)))); // +1 is for the edge
                    // Maps -1.0 to 0 and +1.0 to 255.
                    int col = (int)((pix + 1) * 127.5);
                    // pix must stay within -1..1 so that col stays within 0..255, which FromArgb
                    // requires.
                    b.SetPixel(j, i, Color.FromArgb(col, col, col));
                }
            }

            return b;
        }

        public static byte[] GenData(Bitmap bmp)
        {
            byte[] ar = new byte[29 * 29 * 4];
            for (int i = 0; i < 29; i++)
            {
                WriteLittleEndian(ar, i * 4, ToFixedPt(1.0));
                WriteLittleEndian(ar, i * 4 * 29, ToFixedPt(1.0));
            }
            for (int i = 0; i < 28; i++)
            {
                for (int j = 0; j < 28; j++)
                {
                    // Bright pixels become +1 and dark ones -1, matching readNext, where ink bytes
                    // (255) map to -1 and so draw as black in GenBitmap.
                    WriteLittleEndian(ar, 4 * (j + 1 + 29 * (i + 1)), ToFixedPt(bmp.GetPixel(j, i).GetBrightness() > 0.5 ? 1 : -1));
                }
            }

            return ar;
        }


        // return the location of outputs
        public static int GetOutputStart()
        {
            return 3205;
        }

        // return the # of outputs
        public static int GetOutputCount()
        {
            return 10;
        }

        public static int GetSelectedItem(byte[] vData)
        {
            // Takes the argmax over the first GetOutputCount values read from offset 0 of vData.
            // The strict comparison keeps the earliest index on ties, so 0.2, 0.9, 0.9 gives 1.
            double max = double.MinValue;
            int ret = -1;
            for (int i = 0; i < GetOutputCount(); i++)
            {
                double d = FromFixedPt(ReadLittleEndianInt32(vData, i * 4));
                if (d > max)
                {
                    max = d;
                    ret = i;
                }
            }
            return ret;
        }
    }
}
