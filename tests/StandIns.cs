using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts node stand-ins (stubs/node) on ptys linked as /dev/ttyUSBn, as the README's start
    /// script does, and stops them when disposed.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        private readonly List<Process> mProcesses = new List<Process>();

        /// <summary>
        /// Starts socat with the given far end on /dev/ttyUSBn and waits for the link.
        /// </summary>
        public string StartPty(int Number, string FarEnd)
        {
            string device = "/dev/ttyUSB" + Number;
            ProcessStartInfo start = new ProcessStartInfo("socat", "PTY,link=" + device + ",raw,echo=0 " + FarEnd);
            start.UseShellExecute = false;
            mProcesses.Add(Process.Start(start));
            for (int i = 0; i < 100 && !File.Exists(device); i++)
                Thread.Sleep(50);
            return device;
        }

        /// <summary>
        /// A node stand-in with the given function word and options, once it runs; returns its log
        /// file.
        /// </summary>
        public string StartNode(int Number, string Args)
        {
            string log = Path.Combine(Path.GetTempPath(), "node" + Number + ".log");
            File.Delete(log);
            StartPty(Number, "EXEC:\"mono " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "node.exe") + " " + Args + " --log " + log + "\"");
            Assert.True(LogHas(log, "started"));
            return log;
        }

        /// <summary>
        /// Waits up to five seconds for a line of the stand-in's log that contains the text.
        /// </summary>
        public static bool LogHas(string Log, string Text)
        {
            for (int i = 0; i < 100; i++)
            {
                if (LogText(Log).Contains(Text))
                    return true;
                Thread.Sleep(50);
            }
            return false;
        }

        public static string LogText(string Log)
        {
            if (!File.Exists(Log))
                return "";
            using (FileStream fs = new FileStream(Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
                return reader.ReadToEnd();
        }

        public void Dispose()
        {
            foreach (Process p in mProcesses)
            {
                Process.Start("kill", p.Id.ToString()).WaitForExit();
                p.WaitForExit(3000);
            }
        }
    }
}
