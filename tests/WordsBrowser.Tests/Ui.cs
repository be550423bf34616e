using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AK.IO;
using WordsBrowser.Data;

namespace WordsBrowser.Tests
{
    /// <summary>
    /// Runs test bodies on a window thread, with a fresh settings folder each, and answers the
    /// message boxes and dialogs that they open.
    /// </summary>
    public static class Ui
    {
        private static readonly Control Marshal;
        private static readonly List<Exception> UiErrors = new List<Exception>();

        static Ui()
        {
            // The test host runs from the SDK's folder; the program finds Plugins/ and
            // SupSiteLink.xml in its application base, so the base is set to the test folder, as if
            // the program had been started from there.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase = Path.GetDirectoryName(typeof(Ui).Assembly.Location) + Path.DirectorySeparatorChar;
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "wbtests", "data"));

            // One window thread for every test, as the program has one.
            var ready = new ManualResetEvent(false);
            Control marshal = null;
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => UiErrors.Add(e.Exception);
            var thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                ready.Set();
                while (true)
                {
                    try
                    {
                        Application.Run();
                    }
                    catch (Exception ex)
                    {
                        UiErrors.Add(ex);
                    }
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            Marshal = marshal;
        }

        /// <summary>
        /// The texts of the message boxes that were shown, in order.
        /// </summary>
        public static List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// Runs the body on the window thread with a settings folder of its own; the windows it
        /// leaves open are closed afterwards.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Marshal.Invoke(new Action(() =>
            {
                try
                {
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "wbtests", Guid.NewGuid().ToString()));
                    Directory.CreateDirectory(new SettingsFolderProvider().GetFolder());
                    Messages.Clear();
                    UiErrors.Clear();
                    body();
                    WaitFor(() => true);
                    if (UiErrors.Count > 0)
                        throw new AggregateException(UiErrors);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                }
            }));
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Pumps messages until the condition holds; fails after ten seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// While it runs, each message box is recorded and closed with the answer, and each dialog
        /// of type T gets handle called on it.
        /// </summary>
        public static void WithDialogs<T>(Action<T> handle, DialogResult answer, Action action) where T : Form
        {
            var handled = new HashSet<Form>();
            Exception failure = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !handled.Contains(f)).ToList())
                {
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        handled.Add(form);
                        Messages.Add((string)text.GetValue(form));
                        form.DialogResult = answer;
                    }
                    else if (form is T)
                    {
                        // Handled after the tick, so that the timer still answers the message
                        // boxes that the handling opens.
                        handled.Add(form);
                        form.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                handle((T)form);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                                form.Close();
                            }
                        }));
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
                throw failure;
        }

        public static void WithMessages(DialogResult answer, Action action)
        {
            WithDialogs<Form>(f => { }, answer, action);
        }

        /// <summary>
        /// A file in the settings folder of the running test.
        /// </summary>
        public static string DataFile(string name)
        {
            return Path.Combine(new SettingsFolderProvider().GetFolder(), name);
        }

        /// <summary>
        /// The services and the main window, made as Program.Main makes them after the licence
        /// check.
        /// </summary>
        public static WBrowser NewMainWindow(out IPeriodWordLinksService service)
        {
            service = new PeriodWordLinksService(new PeriodWordLinksXmlFileDataAccessFactory(new PeriodWordLinksXmlFileCreator("PeriodWordLinks.xml")));
            var siteLinkService = new SiteLinkService(new SiteLinkXmlFileDataAccessFactory());
            var browser = new WBrowser(service, siteLinkService, new XmlFileRepeatQueryProviderFactory().GetRepeatQueryProvider(),
                new XmlFileTranslateQueryProviderFactory().GetTranslateQueryProvider());
            browser.Show();
            return browser;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Calls a protected or private method, as the control itself does on a user's action.
        /// </summary>
        public static object Call(object owner, Type type, string name, params object[] args)
        {
            return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Clicks the middle of a grid cell with the button, through the window messages that a
        /// user's click sends, so the grid raises its own events as Mono does for it.
        /// </summary>
        public static void ClickCell(DataGridViewCell cell, MouseButtons button = MouseButtons.Left)
        {
            var grid = cell.DataGridView;
            var bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            Click(grid, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, button);
        }

        /// <summary>
        /// Clicks the point of the control with the button, through the window messages of a
        /// user's click.
        /// </summary>
        public static void Click(Control control, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            var point = (IntPtr)(y << 16 | x);
            var down = button == MouseButtons.Left ? 0x201 : 0x204;
            var keys = (IntPtr)(button == MouseButtons.Left ? 1 : 2);
            Send(control, down, keys, point);
            Send(control, down + 1, IntPtr.Zero, point);
            WaitFor(() => true);
        }

        /// <summary>
        /// Presses a key on the control through the window messages that a user's key press sends:
        /// key down, the character that Return gives, and key up.
        /// </summary>
        public static void PressKey(Control control, Keys key)
        {
            Send(control, 0x100, (IntPtr)key, IntPtr.Zero);
            if (key == Keys.Return)
                Send(control, 0x102, (IntPtr)'\r', IntPtr.Zero);
            Send(control, 0x101, (IntPtr)key, IntPtr.Zero);
            WaitFor(() => true);
        }

        /// <summary>
        /// Hands a window message to the control's own WndProc, as the message loop does.
        /// </summary>
        private static void Send(Control control, int msg, IntPtr wParam, IntPtr lParam)
        {
            Call(control, typeof(Control), "WndProc", Message.Create(control.Handle, msg, wParam, lParam));
        }

        /// <summary>
        /// The control of type T with the text, anywhere in the window.
        /// </summary>
        public static T Find<T>(Control root, string text) where T : Control
        {
            return root.Controls.Cast<Control>()
                .Select(c => c is T && c.Text == text ? (T)c : Find<T>(c, text))
                .FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Saves sites in SiteLinks.xml, as the first start does with the sites chosen.
        /// </summary>
        public static void AddFavourites(params string[] links)
        {
            var service = new SiteLinkService(new SiteLinkXmlFileDataAccessFactory());
            foreach (var link in links)
                service.Add(new Models.SiteLink { Name = link, Link = link });
            service.SaveChanges();
        }
    }
}
