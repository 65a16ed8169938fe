using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PdfSigner.Tests
{
    /// <summary>
    /// Drives the program's forms in this process under Xvfb: a fresh configuration folder, and a
    /// WinForms timer that answers each message box (recording its text) and each dialog.
    /// </summary>
    internal sealed class Gui : IDisposable
    {
        public readonly string Folder = TestEnv.NewFolder();
        public readonly List<string> Messages = new List<string>();
        /// <summary>The answer to a message box; Yes unless the test says otherwise.</summary>
        public Func<string, DialogResult> Answer = message => DialogResult.Yes;
        /// <summary>Called with each other modal dialog that is open.</summary>
        public Action<Form> OnDialog = dialog => dialog.Close();
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        public Gui()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, ".config"));
            // Mono's file dialogs open on the desktop folder and refuse a file name while it is missing
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Folder);
            _timer.Interval = 100;
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        string text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        Messages.Add(text);
                        form.DialogResult = Answer(text);
                    }
                    else if (form.Modal && !form.IsDisposed)
                    {
                        // posted, so that a message box the answer opens runs outside this tick
                        Form dialog = form;
                        dialog.BeginInvoke((Action)(() => { if (!dialog.IsDisposed) OnDialog(dialog); }));
                    }
                }
            };
            _timer.Start();
        }

        /// <summary>Writes the default configuration that the forms read, signing with a new PFX certificate.</summary>
        public void Configure(Action<Settings> change)
        {
            string written = TestEnv.WriteConfiguration(Folder, change);
            Directory.CreateDirectory(Path.GetDirectoryName(Txt.defaultConfigurationFile));
            File.Copy(written, Txt.defaultConfigurationFile, true);
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static object Call(object form, string method, params object[] arguments)
        {
            MethodInfo info = form.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == arguments.Length);
            return info.Invoke(form, arguments);
        }

        /// <summary>Calls an event handler as the control does.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>Answers Mono's file dialog with the path, as a user types it and presses Open or Save.</summary>
        public static void ChooseFile(Form dialog, string path)
        {
            List<Control> controls = new List<Control>();
            Action<Control> collect = null;
            collect = c => { controls.Add(c); foreach (Control child in c.Controls) collect(child); };
            collect(dialog);
            controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            controls.OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
        }

        /// <summary>Fills the dialog of type T once, when the main window opens it.</summary>
        public void WhenOpened<T>(Action<T> fill) where T : Form
        {
            bool done = false;
            OnDialog = dialog =>
            {
                if (dialog is T && !done)
                {
                    done = true;
                    fill((T)dialog);
                }
            };
        }

        public FrmMain ShowMain()
        {
            FrmMain main = new FrmMain();
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts a server process and waits until it accepts connections on the port.</summary>
        public static Process StartServer(string file, string arguments, int port)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return process;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            process.Kill();
            throw new Exception(file + " " + arguments + " did not start.");
        }

        public void Dispose()
        {
            _timer.Stop();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }
    }
}
