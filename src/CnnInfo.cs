/*
 * Loads a compiled network file into memory as a 64-byte header followed by five byte sections:
 * groups, vertices, edges, instructions and hazards. Little-endian offsets in the header give
 * where each section starts. Each section runs to the next one's start, and hazards run to the end
 * of the file. The section buffers are sized from these differences, then filled by reading the
 * stream straight through in file order.
 */
using System;
using System.Windows.Forms;

namespace GraphGenCNNManager
{
    class CnnInfo
    {
        public UInt32 Length
        {
            get
            {
                // The section sizes are differences of consecutive offsets, so this sum telescopes
                // back to the file size.
                return (UInt32)(vertices.Length + edges.Length + instructions.Length + groups.Length + hazards.Length + header.Length);
            }
        }

        public byte[] vertices;
        public byte[] edges;
        public byte[] instructions;
        public byte[] groups;
        public byte[] hazards;
        public byte[] header;

        public UInt32 goffset;
        public UInt32 voffset;
        public UInt32 eoffset;
        public UInt32 ioffset;
        public UInt32 hoffset;

        public UInt32 headeroffset;

        public UInt32 totalsize;

        public static CnnInfo loadFile(string FileName, int additionalVOffset = 0)
        {
            System.IO.FileStream fs = null;
            try
            {
                fs = System.IO.File.OpenRead(FileName);

                CnnInfo ret = new CnnInfo();

                ret.header = new byte[16 * 4];
                CNNUtils.ReadFully(fs, 0, ret.header);

                ret.headeroffset = 0;

                ret.goffset = CNNUtils.ReadLittleEndianUInt32(ret.header, 0);
                ret.voffset = CNNUtils.ReadLittleEndianUInt32(ret.header, 4);
                ret.eoffset = CNNUtils.ReadLittleEndianUInt32(ret.header, 8);
                ret.ioffset = CNNUtils.ReadLittleEndianUInt32(ret.header, 12);
                ret.hoffset = CNNUtils.ReadLittleEndianUInt32(ret.header, 16);

                ret.totalsize = (UInt32)fs.Length;

                // Groups sit between the header and voffset. For example, voffset 100 and eoffset
                // 300 give 36 group bytes and 200 vertex bytes.
                ret.groups = new byte[ret.voffset - ret.header.Length];

                ret.vertices = new byte[ret.eoffset - ret.voffset];
                ret.edges = new byte[ret.ioffset - ret.eoffset];
                ret.instructions = new byte[ret.hoffset - ret.ioffset];
                ret.hazards = new byte[ret.totalsize - ret.hoffset];

                // There are no seeks between reads, so each buffer continues where the previous
                // one stopped and this order must match the section order in the file.
                CNNUtils.ReadFully(fs, 0, ret.groups);
                CNNUtils.ReadFully(fs, 0, ret.vertices);
                CNNUtils.ReadFully(fs, 0, ret.edges);
                CNNUtils.ReadFully(fs, 0, ret.instructions);
                CNNUtils.ReadFully(fs, 0, ret.hazards);

                fs.Close();

                return ret;
            }
            catch (Exception ex)
            {
                // Any exception from opening, sizing or reading is shown in a message box, and the
                // method then returns null.
                if (fs != null) fs.Close();
                MessageBox.Show(ex.ToString());
            }

            return null;
        }
    }
}
