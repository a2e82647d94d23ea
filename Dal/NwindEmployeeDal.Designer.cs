namespace Mvc.DerivedPattern.NorthWind.Tutorial.Dal {
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;
    
    
    public partial class NwindEmployeeDal : System.ComponentModel.Component {
        
        private void InitializeComponent() {
            this.sqlConNwind = new global::System.Data.SqlClient.SqlConnection();
            this.sqlCmdLoadAllEmployees = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDadMultiUse = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCmdLoadAllOrders = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCmdSelectEmployeeDetails = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCmdSelectOrder = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCmdSelectOrderDetails = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCmdUpdateEmployee = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCmdUpdateOrder = new global::System.Data.SqlClient.SqlCommand();
            // 
            // sqlConNwind
            // 
            this.sqlConNwind.ConnectionString = "workstation id=dbserver.example;packet size=4096;integrated security=SSPI;data source=dbserver.example;p" +
                "ersist security info=False;initial catalog=Northwind";
            // 
            // sqlCmdLoadAllEmployees
            // 
            this.sqlCmdLoadAllEmployees.CommandText = "dbo.[spLoadAllEmployees]";
            this.sqlCmdLoadAllEmployees.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdLoadAllEmployees.Connection = this.sqlConNwind;
            this.sqlCmdLoadAllEmployees.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            // 
            // sqlCmdLoadAllOrders
            // 
            this.sqlCmdLoadAllOrders.CommandText = "dbo.[spLoadAllOrders]";
            this.sqlCmdLoadAllOrders.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdLoadAllOrders.Connection = this.sqlConNwind;
            this.sqlCmdLoadAllOrders.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            // 
            // sqlCmdSelectEmployeeDetails
            // 
            this.sqlCmdSelectEmployeeDetails.CommandText = "dbo.[spSelectEmployee]";
            this.sqlCmdSelectEmployeeDetails.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdSelectEmployeeDetails.Connection = this.sqlConNwind;
            this.sqlCmdSelectEmployeeDetails.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.sqlCmdSelectEmployeeDetails.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@EmployeeID", System.Data.SqlDbType.Int, 4));
            // 
            // sqlCmdSelectOrder
            // 
            this.sqlCmdSelectOrder.CommandText = "dbo.[spSelectOrder]";
            this.sqlCmdSelectOrder.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdSelectOrder.Connection = this.sqlConNwind;
            this.sqlCmdSelectOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.sqlCmdSelectOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4));
            // 
            // sqlCmdSelectOrderDetails
            // 
            this.sqlCmdSelectOrderDetails.CommandText = "dbo.[spSelectOrderDetails]";
            this.sqlCmdSelectOrderDetails.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdSelectOrderDetails.Connection = this.sqlConNwind;
            this.sqlCmdSelectOrderDetails.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.sqlCmdSelectOrderDetails.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4));
            // 
            // sqlCmdUpdateEmployee
            // 
            this.sqlCmdUpdateEmployee.CommandText = "dbo.[spUpdateEmployee]";
            this.sqlCmdUpdateEmployee.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdUpdateEmployee.Connection = this.sqlConNwind;
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@EmployeeID", System.Data.SqlDbType.Int, 4));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@FirstName", System.Data.SqlDbType.NVarChar, 10));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@LastName", System.Data.SqlDbType.NVarChar, 20));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@TitleOfCourtesy", System.Data.SqlDbType.NVarChar, 25));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 30));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@BirthDate", System.Data.SqlDbType.DateTime, 8));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@HireDate", System.Data.SqlDbType.DateTime, 8));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Address", System.Data.SqlDbType.NVarChar, 60));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@City", System.Data.SqlDbType.NVarChar, 15));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Region", System.Data.SqlDbType.NVarChar, 15));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@PostalCode", System.Data.SqlDbType.NVarChar, 10));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Country", System.Data.SqlDbType.NVarChar, 15));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@HomePhone", System.Data.SqlDbType.NVarChar, 24));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Extension", System.Data.SqlDbType.NVarChar, 4));
            this.sqlCmdUpdateEmployee.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Notes", System.Data.SqlDbType.NVarChar, 0x3FFFFFFF));
            // 
            // sqlCmdUpdateOrder
            // 
            this.sqlCmdUpdateOrder.CommandText = "dbo.[spUpdateOrder]";
            this.sqlCmdUpdateOrder.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCmdUpdateOrder.Connection = this.sqlConNwind;
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@OrderDate", System.Data.SqlDbType.DateTime, 8));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@RequiredDate", System.Data.SqlDbType.DateTime, 8));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShippedDate", System.Data.SqlDbType.DateTime, 8));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@Freight", System.Data.SqlDbType.Money, 4));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShipName", System.Data.SqlDbType.NVarChar, 40));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShipAddress", System.Data.SqlDbType.NVarChar, 60));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShipCity", System.Data.SqlDbType.NVarChar, 15));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShipRegion", System.Data.SqlDbType.NVarChar, 15));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShipPostalCode", System.Data.SqlDbType.NVarChar, 10));
            this.sqlCmdUpdateOrder.Parameters.Add(new global::System.Data.SqlClient.SqlParameter("@ShipCountry", System.Data.SqlDbType.NVarChar, 15));
        }
        
        public NwindEmployeeDal() {
            this.InitializeComponent();
            this.sqlConNwind.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
        }
    }
}
