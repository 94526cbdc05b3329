/*
 * Starts the application by enabling visual styles and running the main catalogue window.
 */
using System;
using System.Windows.Forms;

namespace CDCatalog
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
