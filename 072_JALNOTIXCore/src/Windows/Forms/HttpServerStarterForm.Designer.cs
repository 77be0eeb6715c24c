using System;
using System.Windows.Forms;
using global::JALNOTIX.Core.Web.Hosting;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Net;
using System.Diagnostics;

namespace JALNOTIX.Core.Windows.Forms
{
	public class HttpServerStarterForm : Form
	{
		bool _initialHide = true;
		EventWaitHandle _initialized;
		IContainer components; 
		NotifyIcon trayIcon;
		ContextMenuStrip trayIconContextMenu;
		StatusStrip statusBar;
		ToolStripStatusLabel serverStateLabel;
		Button startButton;
		Button stopButton;
		FlowLayoutPanel buttonsPanel;
		FlowLayoutPanel infoPanel;
		Label portLabel;
		TextBox portTextBox;
		FlowLayoutPanel portPanel;

		public HttpServerStarterForm(IHttpServer server, IHttpServerConfigurationProvider config)
		{
			ServerConfiguration = config;
			Server = server;
			Server.ServerStateChangedAsync += this.ServerStateChangedHandler;
			using (_initialized = new EventWaitHandle(false, EventResetMode.ManualReset))
			{
				InitializeComponent();
				_initialized.Set();
			}
			_initialized = null;
		}

		public IHttpServerConfigurationProvider ServerConfiguration { get; private set; }
		public IHttpServer Server { get; private set; }
		
		protected virtual void OnServerStateChanged(HttpServerStateChangedEventArgs e)
		{
			var initialized = _initialized;
			if (initialized != null)
			{
				try { initialized.WaitOne(); }
				catch (ObjectDisposedException) { }
			}

			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => OnServerStateChanged(e)));
				return;
			}

			switch (e.State)
			{
				case HttpServerState.Started:
					portTextBox.Text = e.Port.ToString();
					portTextBox.Enabled = false;
					startButton.Enabled = false;
					stopButton.Enabled = true;
					serverStateLabel.Text = "Сервер запущен";
					break;

				case HttpServerState.Stopped:
					portTextBox.Enabled = true;
					startButton.Enabled = true;
					stopButton.Enabled = false;
					serverStateLabel.Text = "Сервер остановлен";
					break;

				case HttpServerState.Error:
				case HttpServerState.CantStartThread:
					serverStateLabel.Text = "Ошибка";
					break;
			}
		}

		private void ServerStateChangedHandler(object sender, HttpServerStateChangedEventArgs e)
		{
			new Action(() => OnServerStateChanged(e)).BeginInvoke(null, null);
		}

		protected override void OnShown(EventArgs e)
		{
			if (_initialHide)
			{
				Hide();
				_initialHide = false;
			}
		}

		void stopButton_Click(object sender, EventArgs e)
		{
			OnStopClicked(sender);
		}

		void startButton_Click(object sender, EventArgs e)
		{
			OnStartClicked(sender);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
			base.OnFormClosing(e);
		}
		protected virtual void OnStopClicked(object sender)
		{
			this.Server.Stop();
		}
		protected virtual void OnOpenMenuItemClick(object sender)
		{
			Process.Start(
				String.Format("http://{0}:{1}/",
				(ServerConfiguration.IP == IPAddress.Any
				? IPAddress.Loopback
				: ServerConfiguration.IP),
				ServerConfiguration.Port));
		}
		protected virtual void OnStartClicked(object sender)
		{
			ushort port;
			if (ushort.TryParse(portTextBox.Text, out port))
			{
				Server.Start(ServerConfiguration.IP, port);
			}
		}
		protected virtual void OnSetupMenuItemClick(object sender)
		{
			OpenSettings();
		}
		protected virtual void OnExitMenuItemClick(object sender)
		{
			if (this.Server != null)
			{
				this.Server.Stop();
			}
			this.trayIcon.Dispose();
			Application.Exit();
		}
		public virtual void OpenSettings()
		{
			var workingArea = Screen.PrimaryScreen.WorkingArea;
			Top = workingArea.Height / 2 - Height / 2;
			Left = workingArea.Width / 2 - Width / 2;
			Show();
		}

		public virtual ToolStripItem[] GetMenuItems()
		{
			var openMenuItem = new ToolStripMenuItem("Открыть");
			openMenuItem.Font = new Font(openMenuItem.Font, FontStyle.Bold);
			var setupMenuItem = new ToolStripMenuItem("Настройка");
			var sep = new ToolStripSeparator();
			var exitMenuItem = new ToolStripMenuItem("Выход");

			openMenuItem.Click += (sender, e) => OnOpenMenuItemClick(sender);
			setupMenuItem.Click += (sender, e) => OnSetupMenuItemClick(sender);
			exitMenuItem.Click += (sender, e) => OnExitMenuItemClick(sender);
			return new ToolStripItem[] { openMenuItem, setupMenuItem, sep, exitMenuItem };
		}

		public virtual Icon GetIcon()
		{
			var stream = typeof(HttpServerStarterForm)
				.Assembly
				.GetManifestResourceStream("JALNOTIX.Core.Resources.platform.ico");

			if (stream == null)
				return null;
			using (stream)
				return new Icon(stream);
		}



		public virtual string TrayToolTipText { get { return "Управление Http-сервером"; } }

		public virtual string WindowCaptionText { get { return this.TrayToolTipText; } }

		protected virtual void InitializeComponent()
		{
			Icon trayIconIcon = this.GetIcon();
			this.components = new System.ComponentModel.Container();
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayIconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.serverStateLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.startButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.infoPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.trayIconContextMenu.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.infoPanel.SuspendLayout();
			this.portPanel = new System.Windows.Forms.FlowLayoutPanel();

			this.SuspendLayout();
			// trayIcon
			this.trayIcon.ContextMenuStrip = this.trayIconContextMenu;
			this.trayIcon.Icon = trayIconIcon;
			this.trayIcon.Text = this.TrayToolTipText;
			this.trayIcon.Visible = true;
			// trayIconContextMenu
			this.trayIconContextMenu.Items.AddRange(this.GetMenuItems());
			// statusBar
			this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serverStateLabel});
			this.statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.statusBar.Location = new System.Drawing.Point(0, 270);
			this.statusBar.Size = new System.Drawing.Size(262, 22);
			// serverStateLabel
			this.serverStateLabel.AutoSize = true;
			this.serverStateLabel.Text = "Сервер остановлен";
			// startButton
			this.startButton.Enabled = false;
			this.startButton.Size = new System.Drawing.Size(85, 23);
			this.startButton.TabIndex = 1;
			this.startButton.Text = "Старт";
			this.startButton.UseVisualStyleBackColor = true;
			this.startButton.Click += new System.EventHandler(startButton_Click);
			// stopButton
			this.stopButton.Size = new System.Drawing.Size(85, 23);
			this.stopButton.TabIndex = 2;
			this.stopButton.Text = "Стоп";
			this.stopButton.UseVisualStyleBackColor = true;
			this.stopButton.Click += new System.EventHandler(stopButton_Click);
			// buttonsPanel
			this.buttonsPanel.Controls.Add(this.stopButton);
			this.buttonsPanel.Controls.Add(this.startButton);
			this.buttonsPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonsPanel.Padding = new System.Windows.Forms.Padding(25, 0, 25, 0);
			this.buttonsPanel.Size = new System.Drawing.Size(135, 160);
			// infoPanel
			this.infoPanel.Controls.Add(this.portPanel);
			this.infoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.infoPanel.Size = new System.Drawing.Size(105, 199);
			// portTextBox
			this.portTextBox.Enabled = false;
			this.portTextBox.Size = new System.Drawing.Size(59, 20);
			this.portTextBox.TabIndex = 3;
			// portLabel
			this.portLabel.Size = new System.Drawing.Size(35, 25);
			this.portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.portLabel.Text = "Порт:";
			// portPanel
			this.portPanel.Controls.Add(this.portLabel);
			this.portPanel.Controls.Add(this.portTextBox);
			this.portPanel.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
			// HttpServerStarterForm
			this.Controls.Add(this.infoPanel);
			this.Controls.Add(this.buttonsPanel);
			this.Controls.Add(this.statusBar);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Size = new System.Drawing.Size(250, 120);
			this.Location = new Point(-1000, -1000);
			this.StartPosition = FormStartPosition.Manual;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = trayIconIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = true;
			this.Text = this.WindowCaptionText;
			this.trayIconContextMenu.ResumeLayout(false);
			this.statusBar.ResumeLayout(false);
			this.statusBar.PerformLayout();
			this.buttonsPanel.ResumeLayout(false);
			this.infoPanel.ResumeLayout(false);
			this.infoPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
