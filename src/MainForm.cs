/*
 * Hidden, minimized form that, as it loads, starts the player executable found beside this program
 * and then closes itself. It reads the player name and message texts from the shared CHTResource
 * instance, which must be created before the form is constructed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VGPlayerStarter
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			////Custom icon
			this.Icon = CHTResource.Resource.GetIcon("ICON_MAIN");
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.SuspendLayout();
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(269, 91);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MainForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.OnMainFormLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnMainFormLoad(object sender, System.EventArgs e)
		{
			String strPlayerName = null;
			String strPlayerPath = null;
			//姓名
			strPlayerName = CHTResource.Resource.GetString("STR_PLAYERNAME");
			//路徑
			strPlayerPath = Application.StartupPath + "\\";
			// With start folder S and player name P, this runs S\P\P.exe when folder S\P exists,
			// otherwise S\P.exe.
			if(System.IO.Directory.Exists(strPlayerPath+strPlayerName))
			{
				strPlayerPath = strPlayerPath + strPlayerName + "\\" + strPlayerName + ".exe";
			}
			else
			{
				strPlayerPath = Application.StartupPath + "\\" + strPlayerName + ".exe";
			}
			//啟動播放器
			if(System.IO.File.Exists(strPlayerPath))
			{
				try
				{
					System.Diagnostics.Process.Start(strPlayerPath);
				}
				catch(Exception err)
				{
					// A launch failure is shown instead of thrown, so the form still reaches the
					// close below.
					MessageBox.Show(err.Message, CHTResource.Resource.GetString("STR_PROJECTNAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}					
			}
			else
			{
				MessageBox.Show(CHTResource.Resource.GetString("STR_NOTFOUNDPLAYER"), CHTResource.Resource.GetString("STR_PROJECTNAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			//離開
			this.Visible = false;
			// The form closes in every case, whether or not the player started.
			this.Close();
		}
	
	}
}
