/*
 * Launches the program by showing a frmListDemo form built from the command-line arguments.
 */
using System;
using System.Windows.Forms;
namespace WeldeLio
{
    static class Program
    {
        [MTAThread]
        static void Main(string[] args)
        {
            // Blocks until this form closes, and then the program ends.
            Application.Run(new frmListDemo(args));
        }
        
    }
}
