/*
 * Shows only a fixed, bold, centred title for the tree's root node, with no model, controller or
 * bindings.
 */
namespace Mvc.DerivedPattern.NorthWind.Tutorial.Viewports
{
	using System.Windows.Forms;

	/// <summary>
	/// Viewport shown for the root node of the tree: the title of the workspace.
	/// </summary>
	public class NorthWindHeader : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblTitle;

		public NorthWindHeader()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();

			// lblTitle
			lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new System.Drawing.Size(722, 60);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "NorthWind Employees";
			lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// ctlNorthWindHeader
			this.Controls.Add(lblTitle);
			this.Name = "ctlNorthWindHeader";
			this.Size = new System.Drawing.Size(722, 682);
			this.ResumeLayout(false);
		}
	}
}
