namespace Mvc.DerivedPattern.NorthWind.Tutorial.Dal {
    using System.Data.SqlClient;

    /// <summary>
    /// The connection, the shared adapter and the stored procedure commands that
    /// InitializeComponent sets up; Model and the viewports reach them through Model.EmployeeDal.
    /// </summary>
    public partial class NwindEmployeeDal {
        internal SqlConnection sqlConNwind;
        internal SqlDataAdapter sqlDadMultiUse;
        internal SqlCommand sqlCmdLoadAllEmployees;
        internal SqlCommand sqlCmdLoadAllOrders;
        internal SqlCommand sqlCmdSelectEmployeeDetails;
        internal SqlCommand sqlCmdSelectOrder;
        internal SqlCommand sqlCmdSelectOrderDetails;
        internal SqlCommand sqlCmdUpdateEmployee;
        internal SqlCommand sqlCmdUpdateOrder;
    }
}
