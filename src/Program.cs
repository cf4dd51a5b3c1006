using System;
using System.Windows.Forms;


namespace KWL_Update
{
    /// <summary>
    /// main class
    /// </summary>
    static class Program
    {
        /// <summary>
        /// main entry point
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Both calls must run before the first window is created; the second throws
            // InvalidOperationException afterwards.
            Application.SetCompatibleTextRenderingDefault(false);
            //Form 1 is ui managing form
            Application.Run(new Form1());




        }



    }
}
