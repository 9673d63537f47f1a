using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValnoLio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's main window, run as Program.Main runs it, on a UI thread of its own; the
    /// tests act on its controls through Invoke.
    /// </summary>
    public sealed class App : IDisposable
    {
        public WSNDemoMain Window;

        public App()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Window = new WSNDemoMain();
                Window.Load += (sender, e) => ready.Set();
                Application.Run(Window);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne(30000);
        }

        public T Ui<T>(Func<T> Read)
        {
            return (T)Window.Invoke(Read);
        }

        public void Ui(Action Act)
        {
            Window.Invoke(Act);
        }

        /// <summary>
        /// The control of that name in the form (the main window when none is given).
        /// </summary>
        public T Find<T>(string Name, Form In = null) where T : Control
        {
            return Ui(() => (T)(In ?? Window).Controls.Find(Name, true).First());
        }

        /// <summary>
        /// Clicks the button; a click that opens a message box is not waited for.
        /// </summary>
        /// <summary>
        /// One of the views hosted in the main window: "Configuration" or "MainFrm".
        /// </summary>
        public Form View(string Name)
        {
            return Ui(() => (Form)Window.Controls.Find(Name, true).First());
        }

        public void Click(string Name, Form In = null, bool Wait = true)
        {
            Button button = Find<Button>(Name, In);
            if (Wait)
                Ui(() => button.PerformClick());
            else
                Window.BeginInvoke((MethodInvoker)(() => button.PerformClick()));
        }

        public void Menu(string Name)
        {
            Ui(() => Window.MainMenuStrip.Items[Name].PerformClick());
        }

        /// <summary>
        /// Waits up to 15 seconds for the condition, read on the UI thread.
        /// </summary>
        public bool Until(Func<bool> Condition)
        {
            for (int i = 0; i < 300; i++)
            {
                if (Ui(Condition))
                    return true;
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// The message box on screen, if any, with its text (Mono's message box keeps it in a field).
        /// </summary>
        public Form MessageBox(out string Text)
        {
            Form box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"));
            Text = box == null ? null : (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            return box;
        }

        public void Dispose()
        {
            Ui(() => Window.Close());
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App>
    {
    }
}
