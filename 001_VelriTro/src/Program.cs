/*
 * Starts the application by running the list form with the command-line arguments. An
 * ArgumentException ends it silently, while running out of memory first shows a message box.
 */
using System;
using System.Windows.Forms;

namespace VelriTro
{
    static class Program
    {
        [MTAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.Run(new frmListDemo(args));
            }
            catch (System.ArgumentException)
            {
            }
            catch (System.OutOfMemoryException)
            {
                System.Windows.Forms.MessageBox.Show("Memory Exception", "CHTS", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
