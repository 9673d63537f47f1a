/*
 * Win32 user32 imports for registering a named window message and posting it, used to send a "show
 * me" request between instances of the program.
 */
using System.Runtime.InteropServices;

namespace ValnoLio.Classes
{
    class NativeMethods
    {
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME"); // Register Restore message received from another instance

        /// <summary>
        /// Posting to this handle sends the message to every top-level window, and PostMessage
        /// queues it without waiting for it to be handled.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff; // For SendMessage

        [DllImport("user32")]
        public static extern bool PostMessage(nint hwnd, int msg, nint wparam, nint lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);
    }
}
