/*
 * Runs as a hidden window with a tray icon; it starts the embedded HTTP server and opens a client
 * process pointed at it. Server state changes are handled on the UI thread. Once the server
 * reports Started, the local URL is built from the reported port, the client is launched and the
 * tray's first menu item is enabled. Exit stops the server and quits; closing the form disposes
 * the server.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using JALNOTIX.Core;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.UI.Windows
{
    public class CalvanexClientForm : Form
    {
        private IHttpServer _server;
        private string _url;

        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip trayIconContextMenu;
        private System.ComponentModel.IContainer components = null;

        public CalvanexClientForm(IHttpServer server, IPAddress ip, ushort port)
        {
            _server = server;

            // Captured so the state handler runs through the form's synchronization context
            // instead of on whichever thread raises the event.
            var uiContext = System.Threading.SynchronizationContext.Current;
            server.ServerStateChanged += (s, e) => uiContext.Post(_ =>
            {
                // Error and CantStartThread show the exception text instead of opening the client.
                if (e.State == HttpServerState.Error || e.State == HttpServerState.CantStartThread)
                {
                    MessageBox.Show(e.ServerException.ToString());
                }
                else if (e.State == HttpServerState.Started)
                {
                    _url = $"http://localhost:{e.Port}/";
                    Open();
                    // Item 0 is assumed to be the Open entry from GetMenuItems; the count check
                    // covers overrides that return no items.
                    if (trayIconContextMenu.Items.Count > 0)
                        trayIconContextMenu.Items[0].Enabled = true;
                }
            }, null);

            InitializeComponent();

            if (_url != null)
                trayIconContextMenu.Items[0].Enabled = true;

            // The client URL is taken from the port reported in the Started event, not from the
            // value passed here.
            server.Start(ip, 0);
        }

        protected override void OnShown(EventArgs e)
        {
            // Together with the off-screen location, this keeps the window from showing; all
            // interaction goes through the tray menu.
            Hide();
        }

        protected virtual void Open()
        {
            var application = System.IO.Path.Combine(PlatformPaths.Default.Root, Process.GetCurrentProcess().ProcessName);
            // Relaunches the current executable from the platform root with a DefaultNode argument
            // and the server URL.
            var arguments = $"DefaultNode /url:{_url}";

            var startInfo = new ProcessStartInfo(application, arguments) { CreateNoWindow = true, UseShellExecute = false };
            Process.Start(startInfo);
        }


        protected virtual void OnOpenMenuItemClick(object sender)
        {
            Open();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (_server != null)
                _server.Dispose();
        }

        protected virtual void OnExitMenuItemClick(object sender)
        {
            if (_server != null)
                _server.Stop();

            // Disposing the tray icon removes it from the notification area before the process
            // exits.
            trayIcon.Dispose();
            Application.Exit();
        }

        public virtual ToolStripItem[] GetMenuItems()
        {
            var openMenuItem = new ToolStripMenuItem("Открыть");
            openMenuItem.Font = new Font(openMenuItem.Font, FontStyle.Bold);
            // Disabled until the server reports Started.
            openMenuItem.Enabled = false;

            var exitMenuItemSeparator = new ToolStripSeparator();
            var exitMenuItem = new ToolStripMenuItem("Выход");

            openMenuItem.Click += (sender, e) => OnOpenMenuItemClick(sender);
            exitMenuItem.Click += (sender, e) => OnExitMenuItemClick(sender);

            return new ToolStripItem[] { openMenuItem, exitMenuItemSeparator, exitMenuItem };
        }

        public virtual Icon GetIcon()
        {
            using (var iconReader = PContext.ExecutingModule.Resources.GetReader().UnpackToStream("default:\\Content\\Images\\favicon.ico"))
            {
                // Returns null when the icon resource can't be unpacked; the tray and window then
                // have no icon.
                return iconReader == null ? null : new Icon(iconReader);
            }
        }

        public virtual string TrayToolTipText { get { return "ОЛИМПОКС:КЛИЕНТ"; } }
        public virtual string WindowCaptionText { get { return TrayToolTipText; } }

        /// <summary>
        /// Инициализация компонентов формы
        /// </summary>
        protected virtual void InitializeComponent()
        {
            var icon = GetIcon();

            this.components = new System.ComponentModel.Container();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(components);
            this.trayIconContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            this.trayIconContextMenu.SuspendLayout();
            this.SuspendLayout();

            this.trayIcon.ContextMenuStrip = this.trayIconContextMenu;
            this.trayIcon.Icon = icon;
            this.trayIcon.Text = TrayToolTipText;
            this.trayIcon.Visible = true;

            this.trayIconContextMenu.Items.AddRange(GetMenuItems());

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Size = new System.Drawing.Size(250, 120);
            this.Location = new System.Drawing.Point(-1000, -1000);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = true;
            this.Text = WindowCaptionText;
            this.trayIconContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
