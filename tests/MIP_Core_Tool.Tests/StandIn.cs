/*
 * Starts a local SQL Server process for one test and redirects the connection settings to it;
 * disposing puts the instance setting back and ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace MIP_Core_Tool.Tests
{
    /// <summary>
    /// The SQL Server stand-in from stubs/ with its sample data, on a port of its own, for one
    /// test; the settings point the program at it until it is disposed.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// The increment happens before use, so the first instance gets 14401 and concurrent ones
        /// never share a port.
        /// </summary>
        static int i_NextPort = 14400;
        public static readonly string s_Root = FindRoot();
        readonly Process server;
        /// <summary>
        /// Captured by the field initialiser, before the constructor changes the setting.
        /// </summary>
        readonly string s_Before = Properties.Settings.Default.ServerInstance;

        static string FindRoot()
        {
            string s_Dir = AppDomain.CurrentDomain.BaseDirectory;
            while (File.Exists(Path.Combine(s_Dir, "MIP_Core_Tool.sln")) == false)
            {
                // The trailing slash is trimmed first so GetDirectoryName drops a whole folder per
                // step.
                s_Dir = Path.GetDirectoryName(s_Dir.TrimEnd('/'));
            }
            return s_Dir;
        }

        public StandIn()
        {
            int i_Port = Interlocked.Increment(ref i_NextPort);
            string s_Dir = Path.Combine(s_Root, "stubs", "SqlServer");
            server = Process.Start(new ProcessStartInfo("dotnet",
                "\"" + Path.Combine(s_Dir, "bin", "Debug", "net10.0", "MipSqlServer.dll") + "\" " + i_Port + " \"" + Path.Combine(s_Dir, "sample-data.sql") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints a line beginning with "listening", so the settings
            // point at it only once it accepts connections.
            while (server.StandardOutput.ReadLine().StartsWith("listening") == false)
            {
            }
            Properties.Settings.Default.ServerInstance = "localhost," + i_Port;
            Properties.Settings.Default.Database = "MIP";
        }

        public void Dispose()
        {
            Properties.Settings.Default.ServerInstance = s_Before;
            server.Kill();
            // Waits for the process to end so its port is released before the next test.
            server.WaitForExit();
        }
    }
}
