// Stand-in for the FPGA board that GraphGenCNNManager drives over TCP: it runs no network. It
// keeps the bytes it is sent, hands them back when asked, and answers Compute and ComputeArm with
// the time it spent on the request, in cycles of a 100 MHz clock.
// Run: mono Board.exe [address] [port], default 127.0.0.1 7.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs
{
    public class Board
    {
        private byte[] memory = new byte[0];
        private uint offset;
        private readonly TcpListener listener;

        public Board(string address, int port)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
        }

        static void Main(string[] args)
        {
            new Board(args.Length > 0 ? args[0] : "127.0.0.1", args.Length > 1 ? int.Parse(args[1]) : 7).ServeAll();
        }

        /// <summary>
        /// Serves connections on a background thread, for a caller in the same process.
        /// </summary>
        public void Start()
        {
            new Thread(ServeAll) { IsBackground = true }.Start();
        }

        public byte[] Read(uint address, int size)
        {
            byte[] data = new byte[size];
            lock (this)
            {
                if (address < memory.Length)
                    Array.Copy(memory, address, data, 0, Math.Min(size, memory.Length - address));
            }
            return data;
        }

        public void Write(uint address, byte[] data)
        {
            lock (this)
            {
                if (address + data.Length > memory.Length)
                    Array.Resize(ref memory, (int)address + data.Length);
                data.CopyTo(memory, address);
            }
        }

        /// <summary>
        /// One connection after another; each ends when the program closes it.
        /// </summary>
        private void ServeAll()
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// Each command byte is echoed, then answered as Form1.ActionTypes says; every command
        /// ends with Waiting (0). Addresses in a header are relative to the last offset sent.
        /// </summary>
        private void Serve(NetworkStream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            BinaryWriter writer = new BinaryWriter(stream);
            while (true)
            {
                byte command = reader.ReadByte();
                Stopwatch watch = Stopwatch.StartNew();
                writer.Write(command);
                switch (command)
                {
                    case 1: // Read
                        {
                            uint address = offset + reader.ReadUInt32();
                            int size = (int)reader.ReadUInt32();
                            writer.Write((byte)2); // Reading
                            writer.Write(Read(address, size));
                            break;
                        }
                    case 3: // Write
                        {
                            uint address = offset + reader.ReadUInt32();
                            int size = (int)reader.ReadUInt32();
                            writer.Write((byte)4); // Writing
                            Write(address, reader.ReadBytes(size));
                            break;
                        }
                    case 5: // Compute
                        writer.Write((byte)6); // ComputeDump
                        goto case 9;
                    case 9: // ComputeArm
                        writer.Write((ulong)(watch.ElapsedTicks * 100000000.0 / Stopwatch.Frequency));
                        break;
                    case 8: // SendOffset
                        offset = reader.ReadUInt32();
                        reader.ReadUInt32();
                        break;
                }
                writer.Write((byte)0); // Waiting
            }
        }
    }
}
