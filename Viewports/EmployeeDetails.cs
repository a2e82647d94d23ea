namespace Mvc.DerivedPattern.NorthWind.Tutorial.Viewports
{
	using System;
	using System.Windows.Forms;
	using Mvc.DerivedPattern.NorthWind.Tutorial.Controllers;
	using Mvc.DerivedPattern.NorthWind.Tutorial.Models;

	/// <summary>
	/// Viewport to display and edit the selected Employee's details
	/// </summary>
	/// <remarks>
	/// Implements the <see cref="IViewPort"/> interface which directs the rendering of
	/// this viewport. Like <see cref="OrderDetails"/> it is bound directly to the row of
	/// tblSelectEmployee held in the Model.
	/// </remarks>
	public class EmployeeDetails : System.Windows.Forms.UserControl, IViewPort
	{
		private System.Windows.Forms.GroupBox grpEmployeeDetails;
		private System.Windows.Forms.TextBox txtEmployeeId;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.TextBox txtTitleOfCourtesy;
		private System.Windows.Forms.TextBox txtTitle;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Viewports.OrdersDateTimePicker dtpBirthDate;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Viewports.OrdersDateTimePicker dtpHireDate;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.TextBox txtRegion;
		private System.Windows.Forms.TextBox txtPostalCode;
		private System.Windows.Forms.TextBox txtCountry;
		private System.Windows.Forms.TextBox txtHomePhone;
		private System.Windows.Forms.TextBox txtExtension;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.Button btnSave;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Controllers.Controller NwindController;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Models.Model NwindModel;
		/// <summary>
		/// Current row of tblSelectEmployee, re-read from the BindingContext on every populate
		/// and every save.
		/// </summary>
		private System.Data.DataRowView boundRow;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="controller"><see cref="Controller"/></param>
		/// <param name="model"><see cref="Model"/></param>
		public EmployeeDetails(Controller controller, Model model)
		{
			InitializeComponent();
			NwindController = controller;
			NwindModel = model;
			// Rebind whenever the model has loaded or saved an employee
			NwindModel.EmployeeDetailSelected += new DataFetchHandler(((IViewPort)this).PopulateViewPort);
			NwindModel.EmployeeUpdated += new DataFetchHandler(((IViewPort)this).PopulateViewPort);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			grpEmployeeDetails = new System.Windows.Forms.GroupBox();
			txtEmployeeId = new System.Windows.Forms.TextBox();
			txtFirstName = new System.Windows.Forms.TextBox();
			txtLastName = new System.Windows.Forms.TextBox();
			txtTitleOfCourtesy = new System.Windows.Forms.TextBox();
			txtTitle = new System.Windows.Forms.TextBox();
			dtpBirthDate = new OrdersDateTimePicker();
			dtpHireDate = new OrdersDateTimePicker();
			txtExtension = new System.Windows.Forms.TextBox();
			txtAddress = new System.Windows.Forms.TextBox();
			txtCity = new System.Windows.Forms.TextBox();
			txtRegion = new System.Windows.Forms.TextBox();
			txtPostalCode = new System.Windows.Forms.TextBox();
			txtCountry = new System.Windows.Forms.TextBox();
			txtHomePhone = new System.Windows.Forms.TextBox();
			txtNotes = new System.Windows.Forms.TextBox();
			btnSave = new System.Windows.Forms.Button();
			grpEmployeeDetails.SuspendLayout();
			this.SuspendLayout();

			// grpEmployeeDetails
			grpEmployeeDetails.Dock = System.Windows.Forms.DockStyle.Top;
			grpEmployeeDetails.Location = new System.Drawing.Point(0, 0);
			grpEmployeeDetails.Name = "grpEmployeeDetails";
			grpEmployeeDetails.Size = new System.Drawing.Size(722, 490);
			grpEmployeeDetails.TabStop = false;
			grpEmployeeDetails.Text = "Employee";

			// The left column, then the right column, then the notes across the bottom
			AddField("lblEmployeeId", "Employee ID", txtEmployeeId, "txtEmployeeId", 16, 32, 74, 20);
			AddField("lblFirstName", "First Name", txtFirstName, "txtFirstName", 16, 68, 184, 20);
			AddField("lblLastName", "Last Name", txtLastName, "txtLastName", 16, 104, 184, 20);
			AddField("lblTitleOfCourtesy", "Title of Courtesy", txtTitleOfCourtesy, "txtTitleOfCourtesy", 16, 140, 184, 20);
			AddField("lblTitle", "Title", txtTitle, "txtTitle", 16, 176, 184, 20);
			AddField("lblBirthDate", "Birth Date", dtpBirthDate, "dtpBirthDate", 16, 212, 186, 20);
			AddField("lblHireDate", "Hire Date", dtpHireDate, "dtpHireDate", 16, 248, 186, 20);
			AddField("lblExtension", "Extension", txtExtension, "txtExtension", 16, 284, 74, 20);
			AddField("lblAddress", "Address", txtAddress, "txtAddress", 372, 32, 184, 62);
			AddField("lblCity", "City", txtCity, "txtCity", 372, 104, 184, 20);
			AddField("lblRegion", "Region", txtRegion, "txtRegion", 372, 140, 184, 20);
			AddField("lblPostalCode", "Postal Code", txtPostalCode, "txtPostalCode", 372, 176, 72, 20);
			AddField("lblCountry", "Country", txtCountry, "txtCountry", 372, 212, 184, 20);
			AddField("lblHomePhone", "Home Phone", txtHomePhone, "txtHomePhone", 372, 248, 184, 20);
			AddField("lblNotes", "Notes", txtNotes, "txtNotes", 16, 320, 560, 120);

			txtEmployeeId.ReadOnly = true;
			txtFirstName.MaxLength = 10;
			txtLastName.MaxLength = 20;
			txtTitleOfCourtesy.MaxLength = 25;
			txtTitle.MaxLength = 30;
			txtExtension.MaxLength = 4;
			txtAddress.MaxLength = 60;
			txtAddress.Multiline = true;
			txtCity.MaxLength = 15;
			txtRegion.MaxLength = 15;
			txtPostalCode.MaxLength = 10;
			txtCountry.MaxLength = 15;
			txtHomePhone.MaxLength = 24;
			txtNotes.Multiline = true;
			txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			foreach (OrdersDateTimePicker picker in new OrdersDateTimePicker[] {dtpBirthDate, dtpHireDate})
			{
				picker.Checked = false;
				picker.CustomFormat = "dd-MM-yyyy";
				picker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
				picker.ShowCheckBox = true;
			}

			// btnSave
			btnSave.Location = new System.Drawing.Point(620, 450);
			btnSave.Name = "btnSave";
			btnSave.TabIndex = grpEmployeeDetails.Controls.Count;
			btnSave.Text = "Save";
			btnSave.Click += new System.EventHandler(this.btnSave_Click);
			grpEmployeeDetails.Controls.Add(btnSave);

			// ctlEmployeeDetails
			this.Controls.Add(grpEmployeeDetails);
			this.Name = "ctlEmployeeDetails";
			this.Size = new System.Drawing.Size(722, 682);
			grpEmployeeDetails.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Places a captioned field in the group box: its label at (x, y), the field beside it.
		/// </summary>
		private void AddField(string labelName, string caption, Control field, string fieldName,
			int x, int y, int width, int height)
		{
			Label label = new Label();
			label.Location = new System.Drawing.Point(x, y);
			label.Name = labelName;
			label.Size = new System.Drawing.Size(116, 23);
			label.Text = caption;
			field.Location = new System.Drawing.Point(x + 116, y);
			field.Name = fieldName;
			field.Size = new System.Drawing.Size(width, height);
			field.TabIndex = grpEmployeeDetails.Controls.Count;
			if (field is TextBox)
				((TextBox) field).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			grpEmployeeDetails.Controls.AddRange(new Control[] {field, label});
		}
		#endregion

		/// <summary>
		/// Event handler for Save button. Commits the edited fields into the bound row and
		/// tells the Controller to save it.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			boundRow = (System.Data.DataRowView)
				this.BindingContext[NwindModel.Employee.tblSelectEmployee].Current;
			// Every field is written into one edit, so the row is committed once at EndEdit.
			boundRow.BeginEdit();
			foreach (Control current in grpEmployeeDetails.Controls)
				foreach (Binding binding in current.DataBindings)
					binding.WriteValue();
			boundRow.EndEdit();

			NwindController.ControlHub(Controller.NorthWindControlMessages.UpdateEmployeeDetails);
		}

		/// <summary>
		/// Sets up the viewport for display.
		/// </summary>
		/// <param name="id">Employee to load</param>
		public void Show( int id )
		{
			// Set the parameter of the stored procedure, then have the Controller load the model
			NwindModel.EmployeeDal.sqlCmdSelectEmployeeDetails.Parameters["@EmployeeID"].Value = id;
			NwindController.ControlHub(Controller.NorthWindControlMessages.LoadEmployeeDetails);
			this.Show();
		}

		#region IViewPort members
		/// <summary>
		/// Clears any existing bindings and rebinds the fields to the current row of
		/// tblSelectEmployee.
		/// </summary>
		void IViewPort.PopulateViewPort()
		{
			foreach (Control current in grpEmployeeDetails.Controls)
				current.DataBindings.Clear();

			boundRow = (System.Data.DataRowView)
				this.BindingContext[NwindModel.Employee.tblSelectEmployee].Current;
			((IViewPort)this).SetUpBindings();
		}

		/// <summary>
		/// Binds each field to its column of the current row; PopulateViewPort sets that row first.
		/// </summary>
		void IViewPort.SetUpBindings()
		{
			this.txtEmployeeId.DataBindings.Add(new Binding("Text", boundRow, "EmployeeID"));
			this.txtFirstName.DataBindings.Add(new Binding("Text", boundRow, "FirstName"));
			this.txtLastName.DataBindings.Add(new Binding("Text", boundRow, "LastName"));
			this.txtTitleOfCourtesy.DataBindings.Add(new Binding("Text", boundRow, "TitleOfCourtesy"));
			this.txtTitle.DataBindings.Add(new Binding("Text", boundRow, "Title"));
			this.dtpBirthDate.DataBindings.Add(new Binding("Value", boundRow, "BirthDate"));
			this.dtpHireDate.DataBindings.Add(new Binding("Value", boundRow, "HireDate"));
			this.txtAddress.DataBindings.Add(new Binding("Text", boundRow, "Address"));
			this.txtCity.DataBindings.Add(new Binding("Text", boundRow, "City"));
			this.txtRegion.DataBindings.Add(new Binding("Text", boundRow, "Region"));
			this.txtPostalCode.DataBindings.Add(new Binding("Text", boundRow, "PostalCode"));
			this.txtCountry.DataBindings.Add(new Binding("Text", boundRow, "Country"));
			this.txtHomePhone.DataBindings.Add(new Binding("Text", boundRow, "HomePhone"));
			this.txtExtension.DataBindings.Add(new Binding("Text", boundRow, "Extension"));
			this.txtNotes.DataBindings.Add(new Binding("Text", boundRow, "Notes"));
		}
		#endregion
	}
}
