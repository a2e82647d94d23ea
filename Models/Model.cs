/*
 * Loads employee and order data from the database into one shared dataset and writes edits of the
 * selected employee or order back, announcing each finished step through a parameterless event.
 * Every public method opens the DAL connection, points the one shared adapter at the command it
 * needs, fills or updates a table, closes the connection in a finally block and only then raises
 * its event, so an exception skips the event. Subscribers read results from the Employee property.
 * Because the adapter is shared, each update uses whichever UpdateCommand the most recent detail
 * load installed.
 */
using System;
using Mvc.DerivedPattern.NorthWind.Tutorial.Dal;

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Models
{
    /// <summary>
    /// Signature of every event below: it carries no data, so a handler reads what changed from
    /// Model.Employee after the event fires.
    /// </summary>
    public delegate void DataFetchHandler();

    public class Model
    {
        /// <summary>
        /// The one dataset instance that all loads fill and all updates read; it is created once
        /// and never replaced, so references taken through the Employee property stay valid.
        /// </summary>
        private NwindEmployee employee;
        /// <summary>
        /// Holds the connection, the shared adapter sqlDadMultiUse and the prepared commands; every
        /// method here reuses these same objects rather than creating its own.
        /// </summary>
        private NwindEmployeeDal employeeDal;

        #region Events
        /// <summary>
        /// Each event is raised only at the end of its matching method, after the connection is
        /// closed; if the database work throws, the event is not raised.
        /// </summary>
        public event DataFetchHandler TreeLoaded;
        public event DataFetchHandler EmployeeDetailSelected;
        public event DataFetchHandler OrderSelected;
        public event DataFetchHandler EmployeeUpdated;
        public event DataFetchHandler OrderUpdated;
        #endregion

        public Model()
        {
            this.employee = new NwindEmployee();
            this.employeeDal = new NwindEmployeeDal();
        }

        /// <summary>
        /// These return the shared instances themselves, so rows a caller edits through Employee
        /// are exactly what the update methods send.
        /// </summary>
        public NwindEmployee Employee { get { return this.employee; } }
        public NwindEmployeeDal EmployeeDal { get { return employeeDal; } }

        /// <summary>
        /// Fills the employee list and the order list over one open connection, then raises
        /// TreeLoaded. Unlike the detail loads, it empties no table first and sets no
        /// UpdateCommand.
        /// </summary>
        public void LoadTreeData()
        {
            // Opened outside the try: if Open throws there is nothing to close, and the exception
            // leaves before TreeLoaded. Fill leaves an already open connection open, so both fills
            // share it until the finally closes it.
            employeeDal.sqlConNwind.Open();

            try
            {
                employeeDal.sqlDadMultiUse.SelectCommand = employeeDal.sqlCmdLoadAllEmployees;
                // Passing the dataset table's own name makes the adapter write into that existing
                // table instead of creating a new one.
                employeeDal.sqlDadMultiUse.Fill(Employee, Employee.tblLoadAllEmployees.TableName);

                // Reassigning SelectCommand on the same adapter switches which query the next Fill
                // runs; the previous fill has already finished.
                employeeDal.sqlDadMultiUse.SelectCommand = employeeDal.sqlCmdLoadAllOrders;
                employeeDal.sqlDadMultiUse.Fill(Employee, Employee.tblLoadAllOrders.TableName);
            }
            finally
            {
                this.CloseDalConnection();
            }

            // Raise the 'TreeLoaded' Event
            if (TreeLoaded != null)
                TreeLoaded();
        }

        /// <summary>
        /// Empties tblSelectEmployee, reloads it with sqlCmdSelectEmployeeDetails and installs
        /// sqlCmdUpdateEmployee with freshly built parameters for UpdateEmployeeDetails. No
        /// parameters are set on the select command here, so it runs with whatever values it
        /// already carries.
        /// </summary>
        public void LoadEmployeeDetails()
        {
            // Emptying the table first means it holds only the newly selected employee and no rows
            // from an earlier selection; AcceptChanges then leaves no pending row states in it.
            Employee.tblSelectEmployee.Clear();
            Employee.tblSelectEmployee.AcceptChanges();

            employeeDal.sqlConNwind.Open();
            employeeDal.sqlDadMultiUse.SelectCommand = employeeDal.sqlCmdSelectEmployeeDetails;

            // Set UPDATE command to support updates when user navigates between update operations in main panel
            employeeDal.sqlDadMultiUse.UpdateCommand = employeeDal.sqlCmdUpdateEmployee;

            // Cleared before adding so repeated calls rebuild the same 15 parameters instead of
            // appending a second set with the same names.
            employeeDal.sqlCmdUpdateEmployee.Parameters.Clear();
            // The arguments are name, type, size, direction, isNullable, precision, scale, source
            // column, source row version and value. Because a source column is set, the adapter
            // fills each parameter from that column of the row it is updating in
            // tblSelectEmployee. DataRowVersion.Current makes it read the value the row holds now,
            // with the user's edit.
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EmployeeID",
                System.Data.SqlDbType.Int, 4,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectEmployee.Columns["EmployeeID"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FirstName",
                System.Data.SqlDbType.NVarChar, 10,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectEmployee.Columns["FirstName"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@LastName",
                System.Data.SqlDbType.NVarChar, 20,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectEmployee.Columns["LastName"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            // From here on each parameter is flagged nullable, unlike EmployeeID, FirstName and
            // LastName above.
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TitleOfCourtesy",
                System.Data.SqlDbType.NVarChar, 25,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["TitleOfCourtesy"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title",
                System.Data.SqlDbType.NVarChar, 30,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["Title"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BirthDate",
                System.Data.SqlDbType.DateTime, 16,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["BirthDate"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@HireDate",
                System.Data.SqlDbType.DateTime, 16,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["HireDate"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Address",
                System.Data.SqlDbType.NVarChar, 60,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["Address"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@City",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["City"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Region",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["Region"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PostalCode",
                System.Data.SqlDbType.NVarChar, 10,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["PostalCode"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Country",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["Country"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@HomePhone",
                System.Data.SqlDbType.NVarChar, 24,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["HomePhone"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Extension",
                System.Data.SqlDbType.NVarChar, 4,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["Extension"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            // (1024 * 1024 * 1024) - 1 is 1,073,741,823, that is 2^30 - 1, the largest character
            // count an NText value can hold.
            employeeDal.sqlCmdUpdateEmployee.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Notes",
                System.Data.SqlDbType.NText, (1024 * 1024 * 1024) - 1,
                System.Data.ParameterDirection.Input, true, 0, 0,
                Employee.tblSelectEmployee.Columns["Notes"].ColumnName,
                System.Data.DataRowVersion.Current, null));

            try
            {
                // The finally closes the connection whether or not Fill throws, and
                // EmployeeDetailSelected is raised only after a successful fill.
                employeeDal.sqlDadMultiUse.Fill(Employee, Employee.tblSelectEmployee.TableName);
            }
            finally
            {
                this.CloseDalConnection();
            }

            // Raise the 'EmployeeDetailSelected' Event
            if (EmployeeDetailSelected != null)
                EmployeeDetailSelected();
        }

        /// <summary>
        /// Loads the selected order into tblSelectOrder and its lines into tblSelectOrderDetails
        /// with two queries on one connection, and installs sqlCmdUpdateOrder with 11 freshly built
        /// parameters for UpdateOrder. Only tblSelectOrder gets parameters bound for writing back.
        /// </summary>
        public void LoadOrderDetails()
        {
            // Both tables are emptied so a newly selected order does not show the lines of the
            // previous one.
            Employee.tblSelectOrder.Clear();
            Employee.tblSelectOrderDetails.Clear();
            Employee.tblSelectOrder.AcceptChanges();
            Employee.tblSelectOrderDetails.AcceptChanges();

            employeeDal.sqlConNwind.Open();
            // Replacing the adapter's UpdateCommand here means UpdateEmployeeDetails must not run
            // until LoadEmployeeDetails has been called again, or it would send employee rows
            // through the order update command.
            employeeDal.sqlDadMultiUse.SelectCommand = employeeDal.sqlCmdSelectOrder;

            // Update command
            employeeDal.sqlDadMultiUse.UpdateCommand = employeeDal.sqlCmdUpdateOrder;

            // Cleared for the same reason as in LoadEmployeeDetails: without it each call would
            // add another set of the same parameter names.
            employeeDal.sqlCmdUpdateOrder.Parameters.Clear();
            // Each parameter is bound to a column of tblSelectOrder, and the Current row version
            // is read when the adapter runs the update.
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrderID",
                System.Data.SqlDbType.Int, 4,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["OrderID"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            // Unlike the employee parameters, every order parameter is flagged not nullable,
            // including the date and ship fields.
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OrderDate",
                System.Data.SqlDbType.DateTime, 16,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["OrderDate"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RequiredDate",
                System.Data.SqlDbType.DateTime, 16,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["RequiredDate"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShippedDate",
                System.Data.SqlDbType.DateTime, 16,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShippedDate"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Freight",
                System.Data.SqlDbType.Money, 8,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["Freight"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShipName",
                System.Data.SqlDbType.NVarChar, 40,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShipName"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShipAddress",
                System.Data.SqlDbType.NVarChar, 60,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShipAddress"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShipCity",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShipCity"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShipRegion",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShipRegion"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShipPostalCode",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShipPostalCode"].ColumnName,
                System.Data.DataRowVersion.Current, null));
            employeeDal.sqlCmdUpdateOrder.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ShipCountry",
                System.Data.SqlDbType.NVarChar, 15,
                System.Data.ParameterDirection.Input, false, 0, 0,
                Employee.tblSelectOrder.Columns["ShipCountry"].ColumnName,
                System.Data.DataRowVersion.Current, null));

            try
            {
                employeeDal.sqlDadMultiUse.Fill(Employee, Employee.tblSelectOrder.TableName);

                // Get the Order Details for the selected order
                employeeDal.sqlDadMultiUse.SelectCommand = employeeDal.sqlCmdSelectOrderDetails;
                // Reuses the still-open connection. The adapter's SelectCommand stays
                // sqlCmdSelectOrderDetails afterwards; each load sets its own select command
                // before filling, so this does not carry into the next load.
                employeeDal.sqlDadMultiUse.Fill(Employee, Employee.tblSelectOrderDetails.TableName);

                // Accept changes; IMPORTANT
                Employee.tblSelectOrder.AcceptChanges();
                // Marking both tables' rows Unchanged means the next UpdateOrder sends only edits
                // made after this load.
                Employee.tblSelectOrderDetails.AcceptChanges();
            }
            finally
            {
                this.CloseDalConnection();
            }

            // Raise the 'OrderSelected' Event
            if (OrderSelected != null)
                OrderSelected();
        }

        /// <summary>
        /// Sends modified rows of tblSelectEmployee through the adapter's UpdateCommand, which
        /// LoadEmployeeDetails set to sqlCmdUpdateEmployee; each parameter takes the Current value
        /// of its bound column from the row being written. With no modified rows Update sends
        /// nothing, yet EmployeeUpdated is still raised.
        /// </summary>
        public void UpdateEmployeeDetails()
        {
            employeeDal.sqlConNwind.Open();

            try
            {
                // If Update throws, the finally still closes the connection, and AcceptChanges and
                // EmployeeUpdated are skipped, so the edits stay pending in the table.
                employeeDal.sqlDadMultiUse.Update(Employee, Employee.tblSelectEmployee.TableName);

                // Accept changes; IMPORTANT
                Employee.tblSelectEmployee.AcceptChanges();
            }
            finally
            {
                this.CloseDalConnection();
            }

            // Raise the 'EmployeeUpdated' Event
            if (EmployeeUpdated != null)
                EmployeeUpdated();
        }

        /// <summary>
        /// Same sequence as UpdateEmployeeDetails but for tblSelectOrder, relying on
        /// LoadOrderDetails having installed sqlCmdUpdateOrder as the adapter's UpdateCommand with
        /// no LoadEmployeeDetails call since.
        /// </summary>
        public void UpdateOrder()
        {
            employeeDal.sqlConNwind.Open();

            try
            {
                // Only tblSelectOrder is written; changes made to tblSelectOrderDetails are not
                // sent by this call.
                employeeDal.sqlDadMultiUse.Update(Employee, Employee.tblSelectOrder.TableName);

                // Accept changes; IMPORTANT
                Employee.tblSelectOrder.AcceptChanges();
            }
            finally
            {
                this.CloseDalConnection();
            }

            // Raise the 'OrderUpdated' Event
            if (OrderUpdated != null)
                OrderUpdated();
        }

        /// <summary>
        /// Called from every method's finally block; any state other than Closed, such as Open or
        /// Broken after a failed fill or update, leads to a Close call.
        /// </summary>
        private void CloseDalConnection()
        {
            if (employeeDal.sqlConNwind.State != System.Data.ConnectionState.Closed)
                employeeDal.sqlConNwind.Close();
            return;
        }
    }
}
