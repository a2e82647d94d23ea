/*
 * Runs the application as a maximized MDI container; each click on "New" opens another child form
 * inside it, and the "Window" menu lists the open children.
 */
namespace Mvc.DerivedPattern.NorthWind.Tutorial.Harness
{
	/// <summary>
	/// This is a vanilla container form for the Northwind application that instantiates the model, views
	/// and controller.
	/// </summary>
	public class frmNwindMdi : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mnuNewEmployee;
		private System.Windows.Forms.MenuItem mitmNew;
		private System.Windows.Forms.MenuItem mitmWindowList;
		/// <summary>
		/// Never assigned here, so Dispose only disposes the base form.
		/// </summary>
		private System.ComponentModel.Container components = null;

		[System.STAThread]
		static void Main() 
		{
			System.Windows.Forms.Application.Run(new frmNwindMdi());
		}

		public frmNwindMdi()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mnuNewEmployee = new System.Windows.Forms.MainMenu();
			this.mitmNew = new System.Windows.Forms.MenuItem();
			this.mitmWindowList = new System.Windows.Forms.MenuItem();
			// 
			// mnuNewEmployee
			// 
			this.mnuNewEmployee.MenuItems.AddRange(new System.Windows.Forms.MenuItem[]
													  {
														  this.mitmNew,
														  this.mitmWindowList
													  });
			// 
			// mitmNew
			// 
			this.mitmNew.Index = 0;
			this.mitmNew.Text = "New";
			this.mitmNew.Click += new System.EventHandler(this.mitmNew_Click);
			// 
			// mitmWindowList
			// 
			this.mitmWindowList.Index = 1;
			this.mitmWindowList.MdiList = true;
			this.mitmWindowList.Text = "Window";
			// 
			// frmNwindMdi
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(940, 699);
			this.IsMdiContainer = true;
			this.Menu = this.mnuNewEmployee;
			this.Name = "frmNwindMdi";
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
			this.Text = "NorthWind MVC Derived Pattern";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		}


		private void mitmNew_Click(object sender, System.EventArgs e)
		{
			frmNwindMdiChild newMdiChild = new frmNwindMdiChild();
			// Set before Show so the child opens inside this container rather than as a separate
			// window.
			newMdiChild.MdiParent = this;
			newMdiChild.Show();
		}
	}
}
