/*
 * Runs a hidden window that starts an embedded HTTP server and shows a tray icon with Open and
 * Exit items. When the server reports Running, it stores a localhost URL on the reported port,
 * starts the current executable again with that URL, and enables the Open item. Exit stops the
 * server and ends the application, and closing the form disposes the server.
 */
using Calvanex.Core.Web.Hosting.HttpMini;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Calvanex.UI.Windows
{
    public class CalvanexClientForm : Form
    {
        private IHttpServer _server;
        private string _url;
        private System.ComponentModel.IContainer components = null;
        private NotifyIcon trayIcon;
        private ContextMenuStrip trayIconContextMenu;

        public CalvanexClientForm(IHttpServer server, IPAddress ip, ushort port)
        {
            _server = server;

            // The URL is built from the port reported by the Running event, not from the port
            // argument.
            server.Start(ip, 0);

            server.ServerStateChanged += (sender, e) =>
            {
                // On Terminated or Failed, the server exception text is shown instead of opening a
                // window.
                if(e.State == HttpServerState.Terminated || e.State == HttpServerState.Failed)
                    MessageBox.Show(e.ServerException.ToString());
                else if(e.State == HttpServerState.Running)
                {
                    _url = String.Format("http://localhost:{0}/", e.Port);
                    Open();
                    // Items[0] is the Open item, which is disabled until a URL exists.
                    if(trayIconContextMenu.Items.Count > 0)
                        trayIconContextMenu.Items[0].Enabled = true;
                }
            };

            InitializeComponent();
            // This covers a Running event handled before the menu existed: _url is already set, so
            // the Open item is enabled here.
            if(_url != null)
                trayIconContextMenu.Items[0].Enabled = true;
        }

        /// <summary>
        /// Hiding on first show leaves only the tray icon visible.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // прячем форму
            Hide();
        }

        protected virtual void Open()
        {
            // The executable path is the platform root plus the current process name, and the URL
            // is passed on its command line.
            string go = Path.Combine(PlatformPaths.Default.Root, Process.GetCurrentProcess().ProcessName);
            string pr = string.Format(@"DefaultNode /url:{0}", _url);
            var p = new ProcessStartInfo(go, pr) {CreateNoWindow = true, UseShellExecute = false};

            Process.Start(p);
        }

        protected virtual void OnOpenMenuItemClick(object sender)
        {
            Open();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if(_server != null)
                _server.Dispose();
        }


        /// <summary>
        /// The tray icon is disposed before Application.Exit so it is removed from the tray.
        /// </summary>
        protected virtual void OnExitMenuItemClick(object sender)
        {
            if(_server != null)
                _server.Stop();
            trayIcon.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// The Open item must stay first, because the constructor and the Running handler enable
        /// Items[0]. Overrides that change the list should keep that order.
        /// </summary>
        public virtual ToolStripItem[] GetMenuItems()
        {
            var newWindow = new ToolStripMenuItem("Открыть");
            newWindow.Font = new Font(newWindow.Font, FontStyle.Bold);
            newWindow.Enabled = false;
            var separator = new ToolStripSeparator();
            var exit = new ToolStripMenuItem("Выход");

            newWindow.Click += (sender, e) => OnOpenMenuItemClick(sender);
            exit.Click += (sender, e) => OnExitMenuItemClick(sender);

            return new ToolStripItem[] {newWindow, separator, exit};
        }

        /// <summary>
        /// A missing resource yields null, and the tray icon and the form then have no icon.
        /// </summary>
        public virtual Icon GetIcon()
        {
            var stream = PContext.ExecutingModule.Resources.GetReader().UnpackToStream(@"default:\Content\Images\favicon.ico");

            if(stream == null)
                return null;

            return new Icon(stream);
        }

        public virtual string TrayToolTipText
        {
            get { return "ОЛИМПОКС:КЛИЕНТ"; }
        }

        public virtual string WindowCaptionText
        {
            get { return TrayToolTipText; }
        }

        /// <summary>
        /// The off-screen location with manual start placement keeps the window out of view before
        /// OnShown hides it.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            Icon icon = GetIcon();

            components = new System.ComponentModel.Container();

            trayIcon = new NotifyIcon(components);
            trayIconContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            trayIconContextMenu.SuspendLayout();

            SuspendLayout();
            // Contextmenustrip
            trayIcon.ContextMenuStrip = trayIconContextMenu;
            trayIcon.Icon = icon;
            trayIcon.Text = TrayToolTipText;
            trayIcon.Visible = true;
            trayIconContextMenu.Items.AddRange(GetMenuItems());
            // MainForm
            AutoScaleMode = AutoScaleMode.Font;
            Size = new Size(250, 120);
            Location = new Point(-1000, -1000);
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = icon;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = true;
            Text = WindowCaptionText;
            trayIconContextMenu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
