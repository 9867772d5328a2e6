/*
 * Starts the application by running the main window, frmPrincipal, until it closes.
 */
using System;
using System.Windows.Forms;

namespace IOPU
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmPrincipal());
        }
    }
}
