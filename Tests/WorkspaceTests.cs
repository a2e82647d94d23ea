/*
 * Drives the main window and single workspaces against the Northwind data. The first test opens
 * two workspaces from the New menu and checks that each has its own tree and its own Model. The
 * others open one workspace and select a node of its tree. They check which viewport the workspace
 * panel then shows and the values of its fields. The expected names, dates and amounts are those
 * of the test database.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Mvc.DerivedPattern.NorthWind.Tutorial.Harness;
using Xunit;

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Tests
{
    /// <summary>
    /// The main window, and what a workspace shows against the Northwind database.
    /// </summary>
    public class WorkspaceTests
    {
        [Fact]
        public void MainWindowOpensWorkspacesFromItsNewMenu()
        {
            var main = new frmNwindMdi();
            // Asked before Show: without a window manager (Xvfb) the window is never maximized
            Assert.Equal(FormWindowState.Maximized, main.WindowState);
            main.Show();
            Assert.Equal("NorthWind MVC Derived Pattern", main.Text);
            // The main menu holds exactly New and Window, in that order.
            Assert.Equal(new[] { "New", "Window" }, main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            // MdiList makes the Window menu list the open child windows.
            Assert.True(main.Menu.MenuItems[1].MdiList);

            // Each click on New opens one more workspace, so two clicks give two children.
            main.Menu.MenuItems[0].PerformClick();
            main.Menu.MenuItems[0].PerformClick();
            Application.DoEvents();

            Assert.Equal(new[] { "NorthWind Employees", "NorthWind Employees" }, main.MdiChildren.Select(f => f.Text));
            // Each tree has a single root node, and the employees hang under it.
            Assert.All(main.MdiChildren, f => Assert.Single(Workspace.Find<TreeView>(f, "tvwNwindEmployees").Nodes));
            // Each workspace holds a separate Model instance.
            Assert.NotSame(((frmNwindMdiChild) main.MdiChildren[0]).NwindModel, ((frmNwindMdiChild) main.MdiChildren[1]).NwindModel);
            main.Close();
        }

        [Fact]
        public void NewWorkspaceShowsEmployeesAndTheirOrdersAfterTheFilterDate()
        {
            var child = Workspace.Open();
            TreeNode root = Workspace.Root(child);
            Assert.Equal("NorthWind Employees", root.Text);
            Assert.Equal(new[] { "Anna Berglund", "Marcus Holloway", "Clara Jensen", "Tomas Reyes", "Leah Okafor" },
                root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Orders read as "Order Number : id - dd-MM-yyyy". Here they come in date order rather
            // than by id, so 10253 (20-01-1997) comes before 10252 (14-02-1997).
            Assert.Equal(new[] { "Order Number : 10253 - 20-01-1997", "Order Number : 10252 - 14-02-1997",
                "Order Number : 10259 - 30-04-1998" },
                Workspace.Employee(child, "Anna Berglund").Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The connection is closed again once the tree has loaded.
            Assert.Equal(ConnectionState.Closed, child.NwindModel.EmployeeDal.sqlConNwind.State);
            child.Close();
        }
    
        [Fact]
        public void RootShowsTheHeader()
        {
            var child = Workspace.Open();
            Workspace.Select(child, Workspace.Root(child));
            Control port = Workspace.Port(child);
            // Selecting the root puts the header viewport in the panel, found by its control name.
            Assert.Equal("ctlNorthWindHeader", port.Name);
            Assert.True(port.Visible);
            child.Close();
        }

        [Fact]
        public void EmployeeShowsItsDetails()
        {
            var child = Workspace.Open();
            Workspace.Select(child, Workspace.Employee(child, "Tomas Reyes"));
            Control port = Workspace.Port(child);
            Assert.Equal("ctlEmployeeDetails", port.Name);
            // The employee ID appears as text in a read-only box.
            Assert.Equal("4", Workspace.Find<TextBox>(port, "txtEmployeeId").Text);
            Assert.Equal("Tomas", Workspace.Find<TextBox>(port, "txtFirstName").Text);
            Assert.Equal("Reyes", Workspace.Find<TextBox>(port, "txtLastName").Text);
            Assert.Equal("Mr.", Workspace.Find<TextBox>(port, "txtTitleOfCourtesy").Text);
            Assert.Equal("Sales Manager", Workspace.Find<TextBox>(port, "txtTitle").Text);
            // Dates are compared through the pickers' Value, not through their displayed text.
            Assert.Equal(new DateTime(1965, 1, 19), Workspace.Find<Viewports.OrdersDateTimePicker>(port, "dtpBirthDate").Value);
            Assert.Equal(new DateTime(1993, 10, 17), Workspace.Find<Viewports.OrdersDateTimePicker>(port, "dtpHireDate").Value);
            Assert.Equal("31 Garden Row", Workspace.Find<TextBox>(port, "txtAddress").Text);
            Assert.Equal("London", Workspace.Find<TextBox>(port, "txtCity").Text);
            Assert.Equal("", Workspace.Find<TextBox>(port, "txtRegion").Text);
            Assert.Equal("SW1 8JR", Workspace.Find<TextBox>(port, "txtPostalCode").Text);
            Assert.Equal("UK", Workspace.Find<TextBox>(port, "txtCountry").Text);
            Assert.Equal("(71) 555-0148", Workspace.Find<TextBox>(port, "txtHomePhone").Text);
            Assert.Equal("3453", Workspace.Find<TextBox>(port, "txtExtension").Text);
            Assert.Equal("", Workspace.Find<TextBox>(port, "txtNotes").Text);
            child.Close();
        }

        [Fact]
        public void OrderShowsItsFieldsAndLineItemsByProduct()
        {
            var child = Workspace.Open();
            Workspace.Select(child, Workspace.Order(child, "Marcus Holloway", 10255));
            Control port = Workspace.Port(child);
            Assert.Equal("ctlOrderDetails", port.Name);
            Assert.Equal("10255", Workspace.Find<TextBox>(port, "txtOrderId").Text);
            Assert.Equal("Dune Trading Co.", Workspace.Find<TextBox>(port, "txtCustomerName").Text);
            Assert.Equal(new DateTime(1997, 5, 9), Workspace.Find<Viewports.OrdersDateTimePicker>(port, "dtpOrderDate").Value);
            Assert.Equal(new DateTime(1997, 6, 6), Workspace.Find<Viewports.OrdersDateTimePicker>(port, "dtpRequiredDate").Value);
            var shipped = Workspace.Find<Viewports.OrdersDateTimePicker>(port, "dtpShippedDate");
            // With no shipped date, the picker is unchecked and its Value is DBNull rather than a
            // date.
            Assert.False(shipped.Checked);
            Assert.Equal(DBNull.Value, shipped.Value);
            Assert.Equal("Northern Post", Workspace.Find<TextBox>(port, "txtShippedVia").Text);
            // Freight appears as formatted currency text, not as the bare decimal.
            Assert.Equal("$148.33", Workspace.Find<TextBox>(port, "txtFreightCost").Text);
            Assert.Equal("Dune Trading Co.", Workspace.Find<TextBox>(port, "txtShippingName").Text);
            Assert.Equal("88 Coast Road", Workspace.Find<TextBox>(port, "txtShippingAddress").Text);
            Assert.Equal("Eugene", Workspace.Find<TextBox>(port, "txtShippingCity").Text);
            Assert.Equal("OR", Workspace.Find<TextBox>(port, "txtShippingRegion").Text);
            Assert.Equal("97401", Workspace.Find<TextBox>(port, "txtShippingPostCode").Text);
            Assert.Equal("USA", Workspace.Find<TextBox>(port, "txtShippingCountry").Text);
            DataGrid grid = Workspace.Find<DataGrid>(port, "dgdOrderDetails");
            // The grid is bound to a DataView of the order's line items, and this order has two of
            // them.
            Assert.Equal(2, ((DataView) grid.DataSource).Count);
            // The DataGrid indexer takes the row first and then the column, so column 0 of rows 0
            // and 1 holds the product names.
            Assert.Equal("Smoked Trout", grid[0, 0]);
            Assert.Equal("Olive Oil", grid[1, 0]);
            child.Close();
        }
    }
}
