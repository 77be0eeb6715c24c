/*
 * Borderless, topmost splash window centred on the screen, showing a background image from the
 * module's resources and a label with the platform version followed by the module assembly's
 * version.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;

using System.Reflection;
using System.Windows.Forms;

using Calvanex.I18N;

using JALNOTIX.Core;
using JALNOTIX.Core.Web;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using JALNOTIX.Core.Web.Hosting.RemoteWindows;
using JALNOTIX.Core.Web.Hosting.SystemWeb;
using JALNOTIX.Core.Windows.Tools;
using JALNOTIX.Core.Initialization;
using JALNOTIX.Core.Cluster;

namespace Calvanex.UI.Windows
{
	public class CalvanexClientSplashForm : Form {
		#region fields

		private Label _versionLabel;

		#endregion

		public CalvanexClientSplashForm(IModule clientModule) {
			// Sets both the culture and the UI culture of the calling thread to ru-RU before the
			// controls are built, and the change stays on that thread after the form is gone.
			Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
			InitializeComponent(clientModule);
		}

		protected virtual void InitializeComponent(IModule clientModule) {
			SuspendLayout();

			_versionLabel = new Label();
			_versionLabel.Size = new Size(250, 250);
			_versionLabel.Padding = new Padding(19, 17, 0, 0);
			_versionLabel.Font = new Font("Verdana", 10, GraphicsUnit.Pixel);
			_versionLabel.ForeColor = Color.FromArgb(255, 212, 229, 244);
			_versionLabel.BackColor = Color.Transparent;
			_versionLabel.Text = PlatformShared.Version + " " + clientModule.Context.Assembly.GetName().Version.ToString();
			Controls.Add(_versionLabel);

			// 
			// CalvanexClientSplashForm
			//
            FormBorderStyle = FormBorderStyle.None;
            BackgroundImage = clientModule.Resources.GetManager().GetImage("default:\\Content\\Images\\client-splashscreen.png");
			TopMost = true;
			ShowInTaskbar = false;
			Size = new Size(500, 310);
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
            ShowIcon = true;

			ResumeLayout(false);
			PerformLayout();
		}
	}

}
