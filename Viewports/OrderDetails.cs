namespace Mvc.DerivedPattern.NorthWind.Tutorial.Viewports
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Mvc.DerivedPattern.NorthWind.Tutorial.Controllers;
	using Mvc.DerivedPattern.NorthWind.Tutorial.Models;

	/// <summary>
	/// Viewport to display the selected Order Details / Header data
	/// </summary>
	/// <remarks>
	/// Implements the <see cref="IViewPort"/> interface which directs the rendering of
	/// this viewport.
	/// <para>
	/// The viewport is bound directly to the Northwind datasource for rendering. This sample
	/// does not attempt to cache the data to illustrate the capabilities of ADO.Net.
	/// </para>
	/// </remarks>		
	public class OrderDetails : System.Windows.Forms.UserControl, IViewPort
	{
		private System.Windows.Forms.GroupBox grpOrderDetails;
		private System.Windows.Forms.Label lblOrderId;
		private System.Windows.Forms.Label lblCustomerName;
		private System.Windows.Forms.Label lblOrderDate;
		private System.Windows.Forms.Label lblRequiredDate;
		private System.Windows.Forms.Label lblShippedDate;
		private System.Windows.Forms.Label lblShippedVia;
		private System.Windows.Forms.Label lblFreight;
		private System.Windows.Forms.Label lblShipName;
		private System.Windows.Forms.Label lblShipAddress;
		private System.Windows.Forms.Label lblShipCity;
		private System.Windows.Forms.Label lblShipRegion;
		private System.Windows.Forms.Label lblShipPostCode;
		private System.Windows.Forms.Label lblShipCountry;
		private System.Windows.Forms.TextBox txtOrderId;
		private System.Windows.Forms.TextBox txtCustomerName;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Viewports.OrdersDateTimePicker dtpOrderDate;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Viewports.OrdersDateTimePicker dtpRequiredDate;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Viewports.OrdersDateTimePicker dtpShippedDate;
		private System.Windows.Forms.TextBox txtShippedVia;
		private System.Windows.Forms.TextBox txtFreightCost;
		private System.Windows.Forms.TextBox txtShippingName;
		private System.Windows.Forms.TextBox txtShippingAddress;
		private System.Windows.Forms.TextBox txtShippingCity;
		private System.Windows.Forms.TextBox txtShippingRegion;
		private System.Windows.Forms.TextBox txtShippingPostCode;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.GroupBox grpDetails;
		private System.Windows.Forms.DataGrid dgdOrderDetails;
		private System.Windows.Forms.TextBox txtShippingCountry;
		private System.Windows.Forms.DataGridTableStyle orderDetailsTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn tbcProductName;
		private System.Windows.Forms.DataGridTextBoxColumn tbcUnitPrice;
		private System.Windows.Forms.DataGridTextBoxColumn tbcQuantity;
		private System.Windows.Forms.DataGridTextBoxColumn tbcDiscount;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Controllers.Controller NwindController;
		private Mvc.DerivedPattern.NorthWind.Tutorial.Models.Model NwindModel;
		/// <summary>
		/// Current row of tblSelectOrder. It is re-read from the BindingContext on every populate
		/// and every save, so it always follows the row currently selected.
		/// </summary>
		private System.Data.DataRowView boundRow;

		/// <summary>
		/// Generic designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="controller"><see cref="Controller"/></param>
		/// <param name="model"><see cref="Model"/></param>
		public OrderDetails(Controller controller,  Model model)
		{
			// This call is required by the designer.
			InitializeComponent();
			// Assign our controller and Model objects
			NwindController = controller;
			NwindModel = model;
			// Register the specific update methods to be run when
			// Data events are raised by the modle
			NwindModel.OrderSelected += new DataFetchHandler(((IViewPort)this).PopulateViewPort);
			// A saved order also triggers a full rebind, so the fields reload from the model after
			// UpdateOrder.
			NwindModel.OrderUpdated += new DataFetchHandler(((IViewPort)this).PopulateViewPort);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
		  System.Resources.ResourceManager resources =
			new System.Resources.ResourceManager(typeof (Mvc.DerivedPattern.NorthWind.Tutorial.Viewports.OrderDetails));
		  grpOrderDetails = new System.Windows.Forms.GroupBox();
		  btnSave = new System.Windows.Forms.Button();
		  txtShippingCountry = new System.Windows.Forms.TextBox();
		  txtShippingPostCode = new System.Windows.Forms.TextBox();
		  txtShippingRegion = new System.Windows.Forms.TextBox();
		  txtShippingCity = new System.Windows.Forms.TextBox();
		  txtShippingAddress = new System.Windows.Forms.TextBox();
		  txtShippingName = new System.Windows.Forms.TextBox();
		  txtFreightCost = new System.Windows.Forms.TextBox();
		  txtShippedVia = new System.Windows.Forms.TextBox();
		  dtpShippedDate = new OrdersDateTimePicker();
		  dtpRequiredDate = new OrdersDateTimePicker();
		  dtpOrderDate = new OrdersDateTimePicker();
		  txtCustomerName = new System.Windows.Forms.TextBox();
		  txtOrderId = new System.Windows.Forms.TextBox();
		  lblShipCountry = new System.Windows.Forms.Label();
		  lblShipPostCode = new System.Windows.Forms.Label();
		  lblShipRegion = new System.Windows.Forms.Label();
		  lblShipCity = new System.Windows.Forms.Label();
		  lblShipAddress = new System.Windows.Forms.Label();
		  lblShipName = new System.Windows.Forms.Label();
		  lblFreight = new System.Windows.Forms.Label();
		  lblShippedVia = new System.Windows.Forms.Label();
		  lblShippedDate = new System.Windows.Forms.Label();
		  lblRequiredDate = new System.Windows.Forms.Label();
		  lblOrderDate = new System.Windows.Forms.Label();
		  lblCustomerName = new System.Windows.Forms.Label();
		  lblOrderId = new System.Windows.Forms.Label();
		  grpDetails = new System.Windows.Forms.GroupBox();
		  dgdOrderDetails = new System.Windows.Forms.DataGrid();
		  orderDetailsTableStyle = new System.Windows.Forms.DataGridTableStyle();
		  tbcProductName = new System.Windows.Forms.DataGridTextBoxColumn();
		  tbcUnitPrice = new System.Windows.Forms.DataGridTextBoxColumn();
		  tbcQuantity = new System.Windows.Forms.DataGridTextBoxColumn();
		  tbcDiscount = new System.Windows.Forms.DataGridTextBoxColumn();
		  grpOrderDetails.SuspendLayout(); grpDetails.SuspendLayout();
		  ((System.ComponentModel.ISupportInitialize)(dgdOrderDetails)).BeginInit();
		  this.SuspendLayout();

		  // grpOrderDetails
		  grpOrderDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
			  btnSave, txtShippingCountry, txtShippingPostCode, txtShippingRegion,
			  txtShippingCity, txtShippingAddress, txtShippingName, txtFreightCost,
			  txtShippedVia, dtpShippedDate, dtpRequiredDate, dtpOrderDate,
			  txtCustomerName, txtOrderId, lblShipCountry, lblShipPostCode,
			  lblShipRegion, lblShipCity, lblShipAddress, lblShipName, lblFreight,
			  lblShippedVia, lblShippedDate, lblRequiredDate, lblOrderDate,
			  lblCustomerName, lblOrderId});
		  grpOrderDetails.Dock = System.Windows.Forms.DockStyle.Top;
		  grpOrderDetails.Location = new System.Drawing.Point(0, 0);
		  grpOrderDetails.Name = "grpOrderDetails";
		  grpOrderDetails.Size = new System.Drawing.Size(722, 358);
		  grpOrderDetails.TabIndex = 0;
		  grpOrderDetails.TabStop = false;
		  grpOrderDetails.Text = "Order";

		  // btnSave
		  btnSave.Location = new System.Drawing.Point(620, 322);
		  btnSave.Name = "btnSave";
		  btnSave.TabIndex = 26;
		  btnSave.Text = "Save";
		  btnSave.Click +=
			  new System.EventHandler(this.btnSave_Click);

		  // txtShippingCountry
		  txtShippingCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippingCountry.Location = new System.Drawing.Point(508, 284);
		  txtShippingCountry.MaxLength = 15;
		  txtShippingCountry.Name = "txtShippingCountry";
		  txtShippingCountry.Size = new System.Drawing.Size(184, 20);
		  txtShippingCountry.TabIndex = 25;
		  txtShippingCountry.Text = "";

		  // txtShippingPostCode
		  txtShippingPostCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippingPostCode.Location = new System.Drawing.Point(508, 248);
		  txtShippingPostCode.MaxLength = 10;
		  txtShippingPostCode.Name = "txtShippingPostCode";
		  txtShippingPostCode.Size = new System.Drawing.Size(72, 20);
		  txtShippingPostCode.TabIndex = 24;
		  txtShippingPostCode.Text = "";

		  // txtShippingRegion
		  txtShippingRegion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippingRegion.Location = new System.Drawing.Point(508, 212);
		  txtShippingRegion.MaxLength = 15;
		  txtShippingRegion.Name = "txtShippingRegion";
		  txtShippingRegion.Size = new System.Drawing.Size(184, 20);
		  txtShippingRegion.TabIndex = 23;
		  txtShippingRegion.Text = "";

		  // txtShippingCity
		  txtShippingCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippingCity.Location = new System.Drawing.Point(508, 176);
		  txtShippingCity.MaxLength = 15;
		  txtShippingCity.Name = "txtShippingCity";
		  txtShippingCity.Size = new System.Drawing.Size(184, 20);
		  txtShippingCity.TabIndex = 22;
		  txtShippingCity.Text = "";

		  // txtShippingAddress
		  txtShippingAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippingAddress.Location = new System.Drawing.Point(508, 104);
		  txtShippingAddress.MaxLength = 60;
		  txtShippingAddress.Multiline = true;
		  txtShippingAddress.Name = "txtShippingAddress";
		  txtShippingAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		  txtShippingAddress.Size = new System.Drawing.Size(184, 62);
		  txtShippingAddress.TabIndex = 21;
		  txtShippingAddress.Text = "";

		  // txtShippingName
		  txtShippingName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippingName.Location = new System.Drawing.Point(508, 68);
		  txtShippingName.MaxLength = 40;
		  txtShippingName.Name = "txtShippingName";
		  txtShippingName.ReadOnly = true;
		  txtShippingName.Size = new System.Drawing.Size(184, 20);
		  txtShippingName.TabIndex = 20;
		  txtShippingName.Text = "";

		  // txtFreightCost
		  txtFreightCost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtFreightCost.Location = new System.Drawing.Point(508, 32);
		  txtFreightCost.Name = "txtFreightCost";
		  txtFreightCost.Size = new System.Drawing.Size(184, 20);
		  txtFreightCost.TabIndex = 19;
		  txtFreightCost.Text = "";

		  // txtShippedVia
		  txtShippedVia.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtShippedVia.Location = new System.Drawing.Point(134, 224);
		  txtShippedVia.Multiline = true;
		  txtShippedVia.Name = "txtShippedVia";
		  txtShippedVia.ReadOnly = true;
		  txtShippedVia.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		  txtShippedVia.Size = new System.Drawing.Size(184, 48);
		  txtShippedVia.TabIndex = 18;
		  txtShippedVia.Text = "";

		  // dtpShippedDate
		  dtpShippedDate.Checked = false;
		  dtpShippedDate.CustomFormat = "dd-MM-yyyy";
		  dtpShippedDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		  dtpShippedDate.Location = new System.Drawing.Point(134, 186);
		  dtpShippedDate.Name = "dtpShippedDate";
		  dtpShippedDate.ShowCheckBox = true;
		  dtpShippedDate.Size = new System.Drawing.Size(186, 20);
		  dtpShippedDate.TabIndex = 17;
		  dtpShippedDate.Value =
		  ((System.DateTime)
		  (resources.GetObject("dtpShippedDate.Value")));

		  // dtpRequiredDate
		  dtpRequiredDate.Checked = false;
		  dtpRequiredDate.CustomFormat = "dd-MM-yyyy";
		  dtpRequiredDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		  dtpRequiredDate.Location = new System.Drawing.Point(134, 148);
		  dtpRequiredDate.Name = "dtpRequiredDate";
		  dtpRequiredDate.ShowCheckBox = true;
		  dtpRequiredDate.Size = new System.Drawing.Size(186, 20);
		  dtpRequiredDate.TabIndex = 16;
		  dtpRequiredDate.Value =
		  ((System.DateTime)
		  (resources.GetObject("dtpRequiredDate.Value")));

		  // dtpOrderDate
		  dtpOrderDate.Checked = false;
		  dtpOrderDate.CustomFormat = "dd-MM-yyyy";
		  dtpOrderDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		  dtpOrderDate.Location = new System.Drawing.Point(132, 110);
		  dtpOrderDate.Name = "dtpOrderDate";
		  dtpOrderDate.ShowCheckBox = true;
		  dtpOrderDate.Size = new System.Drawing.Size(186, 20);
		  dtpOrderDate.TabIndex = 15;
		  dtpOrderDate.Value =
		  ((System.DateTime)
		  (resources.GetObject("dtpOrderDate.Value")));

		  // txtCustomerName
		  txtCustomerName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtCustomerName.Location = new System.Drawing.Point(132, 70);
		  txtCustomerName.Name = "txtCustomerName";
		  txtCustomerName.ReadOnly = true;
		  txtCustomerName.Size = new System.Drawing.Size(184, 20);
		  txtCustomerName.TabIndex = 14;
		  txtCustomerName.Text = "";

		  // txtOrderId
		  txtOrderId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		  txtOrderId.Location = new System.Drawing.Point(130, 32);
		  txtOrderId.Name = "txtOrderId";
		  txtOrderId.ReadOnly = true;
		  txtOrderId.Size = new System.Drawing.Size(74, 20);
		  txtOrderId.TabIndex = 13;
		  txtOrderId.Text = "";

		  // lblShipCountry
		  lblShipCountry.Location = new System.Drawing.Point(372, 284);
		  lblShipCountry.Name = "lblShipCountry";
		  lblShipCountry.Size = new System.Drawing.Size(122, 23);
		  lblShipCountry.TabIndex = 12;
		  lblShipCountry.Text = "Shipping Country";

		  // lblShipPostCode
		  lblShipPostCode.Location = new System.Drawing.Point(372, 248);
		  lblShipPostCode.Name = "lblShipPostCode";
		  lblShipPostCode.Size = new System.Drawing.Size(122, 23);
		  lblShipPostCode.TabIndex = 11;
		  lblShipPostCode.Text = "Shipping Postal Code";

		  // lblShipRegion
		  lblShipRegion.Location = new System.Drawing.Point(372, 212);
		  lblShipRegion.Name = "lblShipRegion";
		  lblShipRegion.Size = new System.Drawing.Size(122, 23);
		  lblShipRegion.TabIndex = 10;
		  lblShipRegion.Text = "Shipping Region";

		  // lblShipCity
		  lblShipCity.Location = new System.Drawing.Point(372, 176);
		  lblShipCity.Name = "lblShipCity";
		  lblShipCity.Size = new System.Drawing.Size(122, 23);
		  lblShipCity.TabIndex = 9;
		  lblShipCity.Text = "Shipping City";

		  // lblShipAddress
		  lblShipAddress.Location = new System.Drawing.Point(372, 104);
		  lblShipAddress.Name = "lblShipAddress";
		  lblShipAddress.Size = new System.Drawing.Size(122, 23);
		  lblShipAddress.TabIndex = 8;
		  lblShipAddress.Text = "Shipping Address";

		  // lblShipName
		  lblShipName.Location = new System.Drawing.Point(372, 68);
		  lblShipName.Name = "lblShipName";
		  lblShipName.Size = new System.Drawing.Size(122, 23);
		  lblShipName.TabIndex = 7;
		  lblShipName.Text = "Shipping Name";

		  // lblFreight
		  lblFreight.Location = new System.Drawing.Point(372, 32);
		  lblFreight.Name = "lblFreight";
		  lblFreight.Size = new System.Drawing.Size(122, 23);
		  lblFreight.TabIndex = 6;
		  lblFreight.Text = "Freight Cost";

		  // lblShippedVia
		  lblShippedVia.Location = new System.Drawing.Point(16, 222);
		  lblShippedVia.Name = "lblShippedVia";
		  lblShippedVia.TabIndex = 5;
		  lblShippedVia.Text = "Shipped Via";

		  // lblShippedDate
		  lblShippedDate.Location = new System.Drawing.Point(16, 184);
		  lblShippedDate.Name = "lblShippedDate";
		  lblShippedDate.TabIndex = 4;
		  lblShippedDate.Text = "Shipped Date";

		  // lblRequiredDate
		  lblRequiredDate.Location = new System.Drawing.Point(16, 146);
		  lblRequiredDate.Name = "lblRequiredDate";
		  lblRequiredDate.TabIndex = 3;
		  lblRequiredDate.Text = "Required Date";

		  // lblOrderDate
		  lblOrderDate.Location = new System.Drawing.Point(16, 108);
		  lblOrderDate.Name = "lblOrderDate";
		  lblOrderDate.TabIndex = 2;
		  lblOrderDate.Text = "Order Date";

		  // lblCustomerName
		  lblCustomerName.Location = new System.Drawing.Point(16, 70);
		  lblCustomerName.Name = "lblCustomerName";
		  lblCustomerName.TabIndex = 1;
		  lblCustomerName.Text = "Customer Name";

		  // lblOrderId
		  lblOrderId.Location = new System.Drawing.Point(16, 32);
		  lblOrderId.Name = "lblOrderId";
		  lblOrderId.TabIndex = 0;
		  lblOrderId.Text = "Order ID";

		  // grpDetails
		  grpDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
			  dgdOrderDetails});
		  grpDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
		  grpDetails.Location = new System.Drawing.Point(0, 364);
		  grpDetails.Name = "grpDetails";
		  grpDetails.Size = new System.Drawing.Size(722, 318);
		  grpDetails.TabIndex = 1;
		  grpDetails.TabStop = false;
		  grpDetails.Text = "Order Details";

		  // dgdOrderDetails
		  dgdOrderDetails.DataMember = "";
		  dgdOrderDetails.Dock = System.Windows.Forms.DockStyle.Fill;
		  dgdOrderDetails.HeaderForeColor =
			  System.Drawing.SystemColors.ControlText;
		  dgdOrderDetails.Location = new System.Drawing.Point(3, 16);
		  dgdOrderDetails.Name = "dgdOrderDetails";
		  dgdOrderDetails.ReadOnly = true;
		  dgdOrderDetails.Size = new System.Drawing.Size(716, 299);
		  dgdOrderDetails.TabIndex = 0;
		  dgdOrderDetails.TableStyles.AddRange(
		  new System.Windows.Forms.DataGridTableStyle[] {
			  orderDetailsTableStyle});

		  // orderDetailsTableStyle
		  orderDetailsTableStyle.DataGrid = dgdOrderDetails;
		  orderDetailsTableStyle.GridColumnStyles.AddRange(
			  new System.Windows.Forms.DataGridColumnStyle[] {
				 tbcProductName, tbcUnitPrice,
				 tbcQuantity, tbcDiscount});
		  orderDetailsTableStyle.HeaderForeColor =
			  System.Drawing.SystemColors.ControlText;
		  orderDetailsTableStyle.MappingName = "tblSelectOrderDetails";

		  // tbcProductName
		  tbcProductName.Format = "";
		  tbcProductName.FormatInfo = null;
		  tbcProductName.HeaderText = "Product";
		  tbcProductName.MappingName = "ProductName";
		  tbcProductName.Width = 200;

		  // tbcUnitPrice
		  tbcUnitPrice.Format = "c";
		  tbcUnitPrice.FormatInfo = null;
		  tbcUnitPrice.HeaderText = "Cost";
		  tbcUnitPrice.MappingName = "UnitPrice";
		  tbcUnitPrice.Width = 75;

		  // tbcQuantity
		  tbcQuantity.Format = "";
		  tbcQuantity.FormatInfo = null;
		  tbcQuantity.HeaderText = "Quantity";
		  tbcQuantity.MappingName = "Quantity";
		  tbcQuantity.Width = 75;

		  // tbcDiscount
		  tbcDiscount.Format = "#0.00%";
		  tbcDiscount.FormatInfo = null;
		  tbcDiscount.HeaderText = "Discount";
		  tbcDiscount.MappingName = "Discount";
		  tbcDiscount.Width = 75;

		  // ctlOrderDetails
		  this.Controls.AddRange(new System.Windows.Forms.Control[] {
			  grpDetails, grpOrderDetails});
		  this.Name = "ctlOrderDetails";
		  this.Size = new System.Drawing.Size(722, 682);
		  grpOrderDetails.ResumeLayout(false); grpDetails.ResumeLayout(false);
		  ((System.ComponentModel.ISupportInitialize)(dgdOrderDetails)).EndInit();
		  this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Load a specific order from the model
		/// </summary>
		/// <param name="id">Order to load</param>
		private void LoadOrdersDetails(int id)
		{
			// Set the apporpriate values for the parameterized query in
			// the data file.
			NwindModel.EmployeeDal.sqlCmdSelectOrder.Parameters["@OrderID"].Value = id;
			// Both queries get the same id so the header and the line items describe one order.
			// They are set before LoadOrderDetails is sent so the refresh uses the new id.
			NwindModel.EmployeeDal.sqlCmdSelectOrderDetails.Parameters["@OrderID"].Value = id;
			// Tell the Controller to refesh the model and update the viewport.
			NwindController.ControlHub( Controller.NorthWindControlMessages.LoadOrderDetails );
		}

		/// <summary>
		/// Event handler to format tructured data type <see cref="decimal"/> to
		/// <see cref="string"/> for String binding object.
		/// </summary>
		/// <param name="sender">Object raising the event</param>
		/// <param name="e">State information</param>
		private void freight_Format(object sender, ConvertEventArgs e)
		{
			// This runs on display. It converts only when the target is string, using the current
			// culture's currency format, e.g. 32.38m becomes "$32.38" under en-US.
			if(e.DesiredType == typeof(string))
				e.Value = ((decimal)e.Value).ToString("c");
		}

		/// <summary>
		/// Event handler to parse <see cref="String"/> to <see cref="decimal"/>.
		/// </summary>
		/// <param name="sender">Object raising the event</param>
		/// <param name="e">State information</param>
		private void freight_Parse(object sender, ConvertEventArgs e)
		{
			// This reverses freight_Format. NumberStyles.Currency accepts the currency symbol and
			// group separators, so "$1,234.50" parses to 1234.50m.
			if(e.DesiredType == typeof(decimal))
				e.Value = decimal.Parse(
					e.Value.ToString(),
					System.Globalization.NumberStyles.Currency);
		}

		/// <summary>
		/// Event handler for Save button.  Performs the save to the data source.
		/// </summary>
		/// <param name="sender">Object raising the event</param>
		/// <param name="e">State information</param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// set up a datarowview object with a reference to the correct table 
			// and row in the correct data source
			boundRow = (System.Data.DataRowView)
			 this.BindingContext[NwindModel.Employee.tblSelectOrder].Current;
			// The date and freight writes are grouped into one edit, so the row is committed once
			// at EndEdit.
			boundRow.BeginEdit();
			// An unchecked picker stores DBNull rather than the date the picker still shows. The
			// same rule applies to all three dates.
			if (dtpOrderDate.Checked)
				boundRow["OrderDate"] = dtpOrderDate.Value;
			else boundRow["OrderDate"] = System.DBNull.Value;

			if (dtpRequiredDate.Checked)
				boundRow["RequiredDate"] = dtpRequiredDate.Value;
			else boundRow["RequiredDate"] = System.DBNull.Value;

			if (dtpShippedDate.Checked)
				boundRow["ShippedDate"] = dtpShippedDate.Value;
			else boundRow["ShippedDate"] = System.DBNull.Value;

			// The textbox holds the text produced by freight_Format, so the dollar sign is removed
			// and the rest read as the current culture's currency, e.g. "$32.38" becomes 32.38.
			boundRow["Freight"] = decimal.Parse(
				txtFreightCost.Text.Replace("$", ""), System.Globalization.NumberStyles.Currency);

			boundRow.EndEdit();

			// This is sent only after EndEdit, so the controller sees the committed row values.
			NwindController.ControlHub(Controller.NorthWindControlMessages.UpdateOrder);
		}
		/// <summary>
		/// Sets up the viewport for display.
		/// </summary>
		/// <param name="id"></param>
		/// <remarks>Sets the visibility of the viewport to true.</remarks>
		public void Show( int id )
		{
			// Load the desired order
			LoadOrdersDetails(id);
			// This calls the parameterless Control.Show overload, not this method.
			this.Show();
		}

		#region IViewPort members
		/// <summary>
		/// Clears any existing controls data bindings and
		/// rebinds them to the data tables held in the Model.
		/// <para>
		/// Binds the details data grid to the appropriate
		/// view in the Model object.
		/// </para>
		/// </summary>
		/// <remarks>
		/// Binds directly to the datatables, so changes may be made directly
		/// by the user in the grids.
		/// </remarks>
		void IViewPort.PopulateViewPort()
		{
			// clear any existing bindings to avoid populating the
			// wrong fields
			foreach (Control current in grpOrderDetails.Controls)
				current.DataBindings.Clear();

			// Get the dataRowView out of the bindingcontext for the dataset.
			// this is the actual DataRowView that edits will be applied to.
			boundRow = (System.Data.DataRowView)
				this.BindingContext[NwindModel.Employee.tblSelectOrder].Current;
			// Set the various bind fields
			((IViewPort)this).SetUpBindings();

			// Set the Order Details table to be sorted by product id
			NwindModel.Employee.tblSelectOrderDetails.DefaultView.Sort = "ProductID ASC";
			// Set the data grid for the line details to be bound to that sorted
			// default view
			this.dgdOrderDetails.DataSource = NwindModel.Employee.tblSelectOrderDetails.DefaultView;
		}

		/// <summary>
		/// Performs the manual creating of the binding objects and associating them with the
		/// correct objects and attributes within the Model object, and then adding those
		/// binding objects to the appropriate control.
		/// </summary>
		void IViewPort.SetUpBindings()
		{
			// Create the Binding object, then add it to the DataBindings.
			//
			Binding boundOrderID = new Binding("Text",
				boundRow, "OrderID");
			// Every binding targets boundRow, so this method must run after PopulateViewPort has
			// set boundRow to the current row.
			this.txtOrderId.DataBindings.Add(boundOrderID);

			Binding boundCompanyName= new Binding("Text",
				boundRow, "CompanyName");
			this.txtCustomerName.DataBindings.Add(boundCompanyName);

			Binding boundOrderDate = new Binding("Value",
				boundRow, "OrderDate");
			this.dtpOrderDate.DataBindings.Add(boundOrderDate);

			Binding boundRequiredDate = new Binding("Value",
				boundRow, "RequiredDate");
			this.dtpRequiredDate.DataBindings.Add(boundRequiredDate);

			Binding boundShippedDate = new Binding("Value",
				boundRow, "ShippedDate");
			this.dtpShippedDate.DataBindings.Add(boundShippedDate);

			Binding boundShippedVia = new Binding("Text",
				boundRow, "ShippedVia");
			this.txtShippedVia.DataBindings.Add(boundShippedVia);

			Binding boundFreight= new Binding("Text",
				boundRow, "Freight");
			// Format and Parse are attached before the binding is added, so the first display
			// already goes through freight_Format.
			boundFreight.Format += new ConvertEventHandler( freight_Format );
			boundFreight.Parse += new ConvertEventHandler( freight_Parse );
			this.txtFreightCost.DataBindings.Add(boundFreight);

			Binding boundShipName = new Binding("Text",
				boundRow, "ShipName");
			this.txtShippingName.DataBindings.Add(boundShipName);

			Binding boundShipAddress = new Binding("Text",
				boundRow, "ShipAddress");
			this.txtShippingAddress.DataBindings.Add(boundShipAddress);

			Binding boundShipCity = new Binding("Text",
				boundRow, "ShipCity");
			this.txtShippingCity.DataBindings.Add(boundShipCity);

			Binding boundShipRegion = new Binding("Text",
				boundRow, "ShipRegion");
			this.txtShippingRegion.DataBindings.Add(boundShipRegion);

			Binding boundShipPostalCode = new Binding("Text",
				boundRow, "ShipPostalCode");
			this.txtShippingPostCode.DataBindings.Add(boundShipPostalCode);

			Binding boundShipCountry = new Binding("Text",
				boundRow, "ShipCountry");
			this.txtShippingCountry.DataBindings.Add(boundShipCountry);
		}
		#endregion		
	}
}
