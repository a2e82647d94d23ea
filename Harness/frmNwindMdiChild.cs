using Mvc.DerivedPattern.NorthWind.Tutorial.Controllers;
using Mvc.DerivedPattern.NorthWind.Tutorial.Models;
using Mvc.DerivedPattern.NorthWind.Tutorial.Viewports;

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Harness
{
	/// <summary>
	/// This is a vanilla MDI child form for the Northwind application that instantiates additional 
	/// viewports. It also coordinates messages to/from the controller on the basis of Tree selection events.
	/// Changes to the Model object are automatically reflected in the instatiation of trapped within an 
	/// event handler that deals with the TreeLoaded event of the Model object. Notice that the this object
	/// doesn't need bother about events trapped by views. It is the responsibility of the view to get 
	/// messages from and send messages to the controller itself.
	/// </summary>
	public class frmNwindMdiChild : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlTree;
		private System.Windows.Forms.Splitter sprNwindEmployee;
		private System.Windows.Forms.TreeView tvwNwindEmployees;
		private System.Windows.Forms.Panel pnlEmployeeWorkspace;
		/// <summary>
		/// The field is static, so every new workspace replaces the controller held by the
		/// workspaces opened before it.
		/// </summary>
		private static Controller NwindController;
		internal Model NwindModel;
		private EmployeeDetails eDetailsPort;
		private OrderDetails eOrderDetailsPort;
		private NorthWindHeader eHeaderPort;
		private System.ComponentModel.Container components = null;

		public frmNwindMdiChild()
		{
			InitializeComponent();
			
			NwindModel = new Model();
			NwindController = new Controller(NwindModel);
			// The handler is attached before the Load event asks for the tree, so the TreeLoaded
			// notification is not missed.
			NwindModel.TreeLoaded += new DataFetchHandler(this.NwindModel_TreeLoaded);
			tvwNwindEmployees.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwNwindEmployees_AfterSelect);

			eHeaderPort = new NorthWindHeader();
			eDetailsPort = new EmployeeDetails(NwindController, NwindModel);
			eOrderDetailsPort =new OrderDetails(NwindController, NwindModel);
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
			this.pnlTree = new System.Windows.Forms.Panel();
			this.tvwNwindEmployees = new System.Windows.Forms.TreeView();
			this.sprNwindEmployee = new System.Windows.Forms.Splitter();
			this.pnlEmployeeWorkspace = new System.Windows.Forms.Panel();
			this.pnlTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTree
			// 
			this.pnlTree.Controls.Add(this.tvwNwindEmployees);
			this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlTree.Location = new System.Drawing.Point(0, 0);
			this.pnlTree.Name = "pnlTree";
			this.pnlTree.Size = new System.Drawing.Size(260, 653);
			this.pnlTree.TabIndex = 0;
			// 
			// tvwNwindEmployees
			// 
			this.tvwNwindEmployees.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvwNwindEmployees.ImageIndex = -1;
			this.tvwNwindEmployees.Location = new System.Drawing.Point(0, 0);
			this.tvwNwindEmployees.Name = "tvwNwindEmployees";
			this.tvwNwindEmployees.SelectedImageIndex = -1;
			this.tvwNwindEmployees.Size = new System.Drawing.Size(260, 653);
			this.tvwNwindEmployees.TabIndex = 0;
			// 
			// sprNwindEmployee
			// 
			this.sprNwindEmployee.Location = new System.Drawing.Point(260, 0);
			this.sprNwindEmployee.Name = "sprNwindEmployee";
			this.sprNwindEmployee.Size = new System.Drawing.Size(4, 653);
			this.sprNwindEmployee.TabIndex = 1;
			this.sprNwindEmployee.TabStop = false;
			// 
			// pnlEmployeeWorkspace
			// 
			this.pnlEmployeeWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlEmployeeWorkspace.Location = new System.Drawing.Point(264, 0);
			this.pnlEmployeeWorkspace.Name = "pnlEmployeeWorkspace";
			this.pnlEmployeeWorkspace.Size = new System.Drawing.Size(450, 653);
			this.pnlEmployeeWorkspace.TabIndex = 2;
			// 
			// frmNwindMdiChild
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(714, 653);
			this.Controls.Add(this.pnlEmployeeWorkspace);
			this.Controls.Add(this.sprNwindEmployee);
			this.Controls.Add(this.pnlTree);
			this.Name = "frmNwindMdiChild";
			this.Text = "NorthWind Employees";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmNwindMdiChild_Load);
			this.pnlTree.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		private void frmNwindMdiChild_Load(object sender, System.EventArgs e)
		{
			// Tell the controller to load the employee tree
			NwindController.ControlHub(Controller.NorthWindControlMessages.LoadTreeData);
		}

		private void tvwNwindEmployees_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Diagnostics.Debug.WriteLine(e.Node.GetType().FullName);
			// Node kinds are matched by full type name, including the '+' nested-type form, so
			// renaming or moving the node classes silently stops the matching.
			switch (e.Node.GetType().FullName)
			{
				case "Mvc.DerivedPattern.NorthWind.Tutorial.Harness.frmNwindMdiChild+EmployeesNode":
				{
					// Clearing first leaves exactly one viewport in the workspace panel.
					pnlEmployeeWorkspace.Controls.Clear();
					pnlEmployeeWorkspace.Controls.Add(this.eHeaderPort);
					eHeaderPort.Show();
					break;
				}
				case "Mvc.DerivedPattern.NorthWind.Tutorial.Harness.frmNwindMdiChild+EmployeeNode":
				{
					pnlEmployeeWorkspace.Controls.Clear();
					pnlEmployeeWorkspace.Controls.Add(this.eDetailsPort);
					// Make sure the details port displays correctly
					eDetailsPort.Show(((EmployeeNode) e.Node).Id);
					break;
				}
				case "Mvc.DerivedPattern.NorthWind.Tutorial.Harness.frmNwindMdiChild+OrderNode":
				{
					// Make sure the order port displays correctly
					pnlEmployeeWorkspace.Controls.Clear();
					pnlEmployeeWorkspace.Controls.Add(this.eOrderDetailsPort);
					eOrderDetailsPort.Show(((OrderNode) e.Node).Id);
					break;
				}
			}
		}

		private void NwindModel_TreeLoaded()
		{
			// An empty employee table adds no root node, so the tree stays blank.
			if (NwindModel.Employee.tblLoadAllEmployees.Rows.Count > 0)
			{
				/* Make sure the tree has data in it - if yes, then... */
				// Create the top level node in the tree that displays 'NorthWind Employees'
				new EmployeesNode(tvwNwindEmployees, NwindModel);
			}
		}

		/*
		 * Helper class that includes employee nodes
		 */
		internal class EmployeesNode : System.Windows.Forms.TreeNode
		{
			private System.Windows.Forms.TreeView parentTree;
			private Model model;

			internal EmployeesNode(System.Windows.Forms.TreeView parentTree, Model model)
			{
				this.model = model;
				this.Text = "NorthWind Employees";
				this.parentTree = parentTree;
				// The root is added to the tree before the employees are created, because each
				// EmployeeNode adds itself to this node.
				this.parentTree.Nodes.Add(this);

				// Create the employee child nodes in the tree
				foreach (System.Data.DataRow dr in model.Employee.tblLoadAllEmployees.Rows)
				{
					// A null FirstName or LastName throws here, because the cast to string fails
					// on DBNull.
					string nameAsString = (string) dr["FirstName"] + " " + (string) dr["LastName"];
					new EmployeeNode(nameAsString, (int) dr["EmployeeID"], this, model);
				}
			}

			internal System.Windows.Forms.TreeView ParentTree
			{
				get{return parentTree;}
			}
		}

		/*
		 * Helper class that includes employee child nodes - orders
		 */
		internal class EmployeeNode : System.Windows.Forms.TreeNode
		{
			private int id;
			private System.Windows.Forms.TreeNode parentNode;
			private Model model;

			internal EmployeeNode(string nodeName, int id, System.Windows.Forms.TreeNode parentNode,
				Model model)
			{
				this.model = model;

				this.Text = nodeName;
				this.id = id;
				this.parentNode = parentNode;

				// Apply an update to the tree node if the first name and/or last name is changed
				model.EmployeeUpdated += new DataFetchHandler(this.NwindModel_EmployeeUpdated);
				// A detail selection also runs the rename check, so a node picks up a name that
				// was changed in the data since the tree loaded.
				model.EmployeeDetailSelected += new DataFetchHandler(this.NwindModel_EmployeeUpdated);

				// Create a filtered and sorted dataview
				System.Data.DataView dv = new System.Data.DataView(model.Employee.tblLoadAllOrders);
				// The configured date is quoted as a string literal, so the DataView compares it
				// with OrderDate. Only orders strictly after that date are shown.
				dv.RowFilter = "EmployeeID = " + id + " and OrderDate > '" +
				               System.Configuration.ConfigurationSettings.AppSettings["OrderDateFilter"] +
							   "'";
				dv.Sort = "OrderDate ASC";

				// Loop through all employee orders (all rows in the dataview) and create the 
				// child nodes
				foreach (System.Data.DataRowView drv in dv)
				{
					// An order with OrderID 10248 dated 4 July 1996 shows as "Order Number : 10248
					// - 04-07-1996".
					nodeName = "Order Number : " + 
						           System.Convert.ToString((int) drv["OrderID"]) + " - " + 
						           ((System.DateTime) drv["OrderDate"]).ToString("dd-MM-yyyy");
					new OrderNode(nodeName, (int) drv["OrderID"], this);
				}

				// Add the tree
				ParentNode.Nodes.Add(this);
			}

			internal int Id
			{
				get{return id;}
			}

			internal System.Windows.Forms.TreeNode ParentNode
			{
				get{return parentNode;}
			}

			private void NwindModel_EmployeeUpdated()
			{
				// Only the first row of tblSelectEmployee is checked. Every employee node handles
				// each event and renames itself only when its id matches.
				System.Data.DataRow employee = model.Employee.tblSelectEmployee[0];
				if ((int) employee["EmployeeID"] == this.Id)
				{	// Update the node text when name is changed
					this.Text = (string) employee["FirstName"] + " " + (string) employee["LastName"];
				}
				return;
			}
		}

		/*
		 * Helper class that includes employee child nodes - orders
		 */
		internal class OrderNode : System.Windows.Forms.TreeNode
		{
			private int id;
			private System.Windows.Forms.TreeNode parentNode;

			internal OrderNode(string nodeName, int id, System.Windows.Forms.TreeNode parentNode)
			{
				this.Text = nodeName;
				this.id = id;
				this.parentNode = parentNode;

				// Each order node attaches itself to its parent, so callers ignore the reference
				// they get back.
				ParentNode.Nodes.Add(this);
			}

			internal int Id
			{
				get{return id;}
			}

			internal System.Windows.Forms.TreeNode ParentNode
			{
				get{return parentNode;}
			}
		}
	}
}
