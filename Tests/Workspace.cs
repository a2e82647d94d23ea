using System.Linq;
using System.Windows.Forms;
using Mvc.DerivedPattern.NorthWind.Tutorial.Harness;

// The forms share one display and one database, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Tests
{
    /// <summary>
    /// Opens a workspace the way the MDI form's New does, and finds its controls by name.
    /// </summary>
    internal static class Workspace
    {
        internal static frmNwindMdiChild Open()
        {
            frmNwindMdiChild child = new frmNwindMdiChild();
            child.Show();
            Application.DoEvents();
            return child;
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T) root.Controls.Find(name, true).Single();
        }

        internal static TreeNode Select(frmNwindMdiChild child, TreeNode node)
        {
            Find<TreeView>(child, "tvwNwindEmployees").SelectedNode = node;
            Application.DoEvents();
            return node;
        }

        /// <summary>
        /// The one viewport the workspace panel shows.
        /// </summary>
        internal static Control Port(frmNwindMdiChild child)
        {
            return Find<Panel>(child, "pnlEmployeeWorkspace").Controls.Cast<Control>().Single();
        }

        internal static TreeNode Root(frmNwindMdiChild child)
        {
            return Find<TreeView>(child, "tvwNwindEmployees").Nodes[0];
        }

        internal static TreeNode Employee(frmNwindMdiChild child, string name)
        {
            return Root(child).Nodes.Cast<TreeNode>().Single(n => n.Text == name);
        }

        internal static TreeNode Order(frmNwindMdiChild child, string employee, int orderId)
        {
            return Employee(child, employee).Nodes.Cast<TreeNode>()
                .Single(n => n.Text.StartsWith("Order Number : " + orderId + " "));
        }
    }
}
