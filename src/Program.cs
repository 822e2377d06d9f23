/*
 * Runs the main form, in debug mode when any argument is exactly "/debug".
 */
using System;
using System.Windows.Forms;

namespace UDC2Stick
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            bool bDebug = Array.IndexOf(args, "/debug") >= 0;
            Application.Run(new MainForm(bDebug));
        }
    }
}
