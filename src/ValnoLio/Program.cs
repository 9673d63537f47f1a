/*
 * Starts the WinForms demo window only when this process is the first to create a named system
 * mutex, so a later launch exits without showing anything.
 */
using System; 
using System.Windows.Forms;
using System.Threading; 

namespace ValnoLio
{
    static class Program
    {
        static System.Threading.Mutex mutex = new System.Threading.Mutex(true, "{8F6F0AC4-B9A1-45fd-A8CF-72F04E6BDE8F}");

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
       [STAThread]
       static void Main()
        {
            bool appRun; 
            // appRun comes back true only when this call created the named mutex; the using block
            // holds it until Application.Run returns.
            using (Mutex mutex = new Mutex(true,"SignleInstance", out appRun))
            {
                if (appRun) 
                {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new WSNDemoMain());
                }

            }

        }
}
}
