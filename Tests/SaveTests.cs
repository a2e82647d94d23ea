/*
 * Edits fields in the employee and order viewports of an open workspace and saves them. Each test
 * then reads the row back through a new Model, so the assertions check what the database holds,
 * not the viewport's own rows. The employee test writes its old values back afterwards. The
 * culture test sets the thread culture for the save only and restores it before it asserts.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Mvc.DerivedPattern.NorthWind.Tutorial.Models;
using Mvc.DerivedPattern.NorthWind.Tutorial.Viewports;
using Xunit;

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Tests
{
    /// <summary>
    /// Saving from the viewports, checked through a fresh Model load.
    /// </summary>
    public class SaveTests
    {
        static DataRow LoadEmployee(int id)
        {
            var model = new Model();
            model.EmployeeDal.sqlCmdSelectEmployeeDetails.Parameters["@EmployeeID"].Value = id;
            model.LoadEmployeeDetails();
            return model.Employee.tblSelectEmployee[0];
        }

        static DataRow LoadOrder(int id)
        {
            var model = new Model();
            model.EmployeeDal.sqlCmdSelectOrder.Parameters["@OrderID"].Value = id;
            // Both order commands take the id: one fills the order row and the other its line
            // items.
            model.EmployeeDal.sqlCmdSelectOrderDetails.Parameters["@OrderID"].Value = id;
            model.LoadOrderDetails();
            return model.Employee.tblSelectOrder[0];
        }

        static void SaveEmployee(Control port, string firstName, string city)
        {
            Workspace.Find<TextBox>(port, "txtFirstName").Text = firstName;
            Workspace.Find<TextBox>(port, "txtCity").Text = city;
            Workspace.Find<Button>(port, "btnSave").PerformClick();
            // Lets the messages queued by the click run before the caller looks at the results.
            Application.DoEvents();
        }

        [Fact]
        public void SavedEmployeeKeepsItsNewNameAndCity()
        {
            var child = Workspace.Open();
            TreeNode node = Workspace.Select(child, Workspace.Employee(child, "Clara Jensen"));
            Control port = Workspace.Port(child);
            try
            {
                SaveEmployee(port, "Klara", "Redmond");

                // The tree node's text follows the saved first name.
                Assert.Equal("Klara Jensen", node.Text);
                DataRow saved = LoadEmployee(3);
                Assert.Equal("Klara", saved["FirstName"]);
                Assert.Equal("Redmond", saved["City"]);
                // Columns that were not edited, such as LastName and BirthDate, must come back
                // unchanged.
                Assert.Equal("Jensen", saved["LastName"]);
                Assert.Equal(new DateTime(1973, 8, 30), saved["BirthDate"]);
            }
            finally
            {
                // Writes the earlier values back, so later tests that share the database find
                // employee 3 as it was.
                SaveEmployee(port, "Clara", "Kirkland");
                child.Close();
            }
        }

        [Fact]
        public void SavedOrderKeepsItsFreightRequiredDateAndEmptyShippedDate()
        {
            var child = Workspace.Open();
            Workspace.Select(child, Workspace.Order(child, "Tomas Reyes", 10256));
            Control port = Workspace.Port(child);
            // Freight is typed as currency text, so the save must parse it; the check below
            // expects 1234.50.
            Workspace.Find<TextBox>(port, "txtFreightCost").Text = "$1,234.50";
            Workspace.Find<OrdersDateTimePicker>(port, "dtpRequiredDate").Value = new DateTime(1997, 10, 3);
            // Unchecking the picker makes its value DBNull, and the saved row keeps ShippedDate
            // empty.
            Workspace.Find<OrdersDateTimePicker>(port, "dtpShippedDate").Checked = false;
            TextBox city = Workspace.Find<TextBox>(port, "txtShippingCity");
            city.Focus();
            city.Text = "Oslo";
            // A click on Save takes the focus from the field, which writes it into the row
            Button save = Workspace.Find<Button>(port, "btnSave");
            save.Focus();
            save.PerformClick();
            Application.DoEvents();
            child.Close();

            DataRow saved = LoadOrder(10256);
            Assert.Equal(1234.50m, saved["Freight"]);
            Assert.Equal(new DateTime(1997, 10, 3), saved["RequiredDate"]);
            Assert.Equal(DBNull.Value, saved["ShippedDate"]);
            Assert.Equal(new DateTime(1997, 8, 22), saved["OrderDate"]);
            Assert.Equal("Oslo", saved["ShipCity"]);
        }

        [Fact]
        public void SavedOrderReadsItsFreightInTheCurrentCulturesCurrency()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The freight text below uses this culture's currency format, which the save must
            // parse.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            try
            {
                var child = Workspace.Open();
                Workspace.Select(child, Workspace.Order(child, "Leah Okafor", 10257));
                Control port = Workspace.Port(child);
                Workspace.Find<TextBox>(port, "txtFreightCost").Text = "\u00a31,090.10";
                Workspace.Find<Button>(port, "btnSave").PerformClick();
                child.Close();
            }
            finally
            {
                // The culture is restored before LoadOrder, so only the save runs under it.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(1090.10m, LoadOrder(10257)["Freight"]);
        }
    
        [Fact]
        public void FreightTextLeavingItsFieldIsReadBackAsADecimal()
        {
            var child = Workspace.Open();
            Workspace.Select(child, Workspace.Order(child, "Anna Berglund", 10252));
            Control port = Workspace.Port(child);
            TextBox freight = Workspace.Find<TextBox>(port, "txtFreightCost");
            freight.Focus();
            freight.Text = "$1,234.50";
            // Moving the focus away writes the freight text into the model's row as a decimal,
            // with no click on Save.
            Workspace.Find<TextBox>(port, "txtShippingCity").Focus();

            Assert.Equal(1234.50m, child.NwindModel.Employee.tblSelectOrder[0]["Freight"]);
            child.Close();
        }
    }
}
