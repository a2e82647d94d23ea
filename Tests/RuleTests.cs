/*
 * Checks three rules that need no database: how the date picker maps DBNull to its check box, how
 * the controller treats an unknown message, and how the tree handler behaves on an empty employee
 * table.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Mvc.DerivedPattern.NorthWind.Tutorial.Controllers;
using Mvc.DerivedPattern.NorthWind.Tutorial.Harness;
using Mvc.DerivedPattern.NorthWind.Tutorial.Models;
using Mvc.DerivedPattern.NorthWind.Tutorial.Viewports;
using Xunit;

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Tests
{
    /// <summary>
    /// The rules of the date picker, the controller and the tree that need no database.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void OrdersDateTimePickerTakesAnEmptyDateAsUncheckedAndADateAsChecked()
        {
            var picker = new OrdersDateTimePicker { ShowCheckBox = true };
            // An empty date clears the check box and reads back as DBNull rather than as a date.
            picker.Value = DBNull.Value;
            Assert.False(picker.Checked);
            Assert.Equal(DBNull.Value, picker.Value);

            picker.Value = new DateTime(1997, 5, 9);
            Assert.True(picker.Checked);
            Assert.Equal(new DateTime(1997, 5, 9), picker.Value);
        }

        [Fact]
        public void ControlHubIgnoresAMessageOutsideItsFive()
        {
            var model = new Model();
            int raised = 0;
            model.TreeLoaded += () => raised++;
            model.EmployeeDetailSelected += () => raised++;
            model.OrderSelected += () => raised++;
            model.EmployeeUpdated += () => raised++;
            model.OrderUpdated += () => raised++;

            // The cast hands ControlHub a message number the test expects it to ignore, so none of
            // the five handlers above may run.
            new Controller(model).ControlHub((Controller.NorthWindControlMessages) 5);

            Assert.Equal(0, raised);
        }
    
        [Fact]
        public void EmptyEmployeeTableLeavesTheTreeBlank()
        {
            var child = new frmNwindMdiChild();
            // The handler is private, so reflection calls it. The child was built but never shown,
            // so its employee table is expected to be empty here.
            typeof(frmNwindMdiChild).GetMethod("NwindModel_TreeLoaded", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(child, null);

            Assert.Empty(Workspace.Find<TreeView>(child, "tvwNwindEmployees").Nodes);
        }
    }
}
