namespace Mvc.DerivedPattern.NorthWind.Tutorial.Dal {
    using System;
    using System.Data;

    /// <summary>
    /// Typed DataSet that the Model fills through NwindEmployeeDal. Each table is named after its
    /// property, so a Fill by TableName lands in it, and it declares the columns of its stored
    /// procedure, so the update parameters and the casts find them before the first Fill.
    /// </summary>
    public class NwindEmployee : DataSet {
        public readonly NwindTable tblLoadAllEmployees;
        public readonly NwindTable tblLoadAllOrders;
        public readonly NwindTable tblSelectEmployee;
        public readonly NwindTable tblSelectOrder;
        public readonly NwindTable tblSelectOrderDetails;

        public NwindEmployee() {
            this.DataSetName = "NwindEmployee";
            tblLoadAllEmployees = AddTable("tblLoadAllEmployees",
                "EmployeeID", typeof(int), "FirstName", typeof(string), "LastName", typeof(string));
            tblLoadAllOrders = AddTable("tblLoadAllOrders",
                "OrderID", typeof(int), "EmployeeID", typeof(int), "OrderDate", typeof(DateTime));
            tblSelectEmployee = AddTable("tblSelectEmployee",
                "EmployeeID", typeof(int), "FirstName", typeof(string), "LastName", typeof(string),
                "TitleOfCourtesy", typeof(string), "Title", typeof(string),
                "BirthDate", typeof(DateTime), "HireDate", typeof(DateTime),
                "Address", typeof(string), "City", typeof(string), "Region", typeof(string),
                "PostalCode", typeof(string), "Country", typeof(string),
                "HomePhone", typeof(string), "Extension", typeof(string), "Notes", typeof(string));
            tblSelectOrder = AddTable("tblSelectOrder",
                "OrderID", typeof(int), "CompanyName", typeof(string), "OrderDate", typeof(DateTime),
                "RequiredDate", typeof(DateTime), "ShippedDate", typeof(DateTime),
                "ShippedVia", typeof(string), "Freight", typeof(decimal),
                "ShipName", typeof(string), "ShipAddress", typeof(string), "ShipCity", typeof(string),
                "ShipRegion", typeof(string), "ShipPostalCode", typeof(string), "ShipCountry", typeof(string));
            tblSelectOrderDetails = AddTable("tblSelectOrderDetails",
                "ProductID", typeof(int), "ProductName", typeof(string), "UnitPrice", typeof(decimal),
                "Quantity", typeof(short), "Discount", typeof(float));
        }

        /// <summary>
        /// Adds a table of the given name with its columns, given as name and type pairs.
        /// </summary>
        private NwindTable AddTable(string name, params object[] columns) {
            NwindTable table = new NwindTable(name);
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string) columns[i], (Type) columns[i + 1]);
            this.Tables.Add(table);
            return table;
        }

        public class NwindTable : DataTable {
            internal NwindTable(string name) : base(name) {}

            /// <summary>
            /// The row at the given position of the table.
            /// </summary>
            public DataRow this[int index] {
                get { return this.Rows[index]; }
            }
        }
    }
}
