using System;
using System.Windows.Forms;

namespace GraphGenCNNManager
{
    /// <summary>
    /// Main is marked STAThread because Windows Forms and its file dialogs need a single-threaded
    /// apartment.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
