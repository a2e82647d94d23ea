-- The Northwind database for MariaDB, as the program's stored procedures use it: the tables with
-- Northwind's column names (only the columns that are used), a small sample data set made for this
-- project, the seven procedures that NwindEmployeeDal calls, and the account that the SQL Server
-- stand-in in stubs/ signs in with. It builds the database anew each time it runs.

DROP DATABASE IF EXISTS Northwind;
CREATE DATABASE Northwind CHARACTER SET utf8mb4;
USE Northwind;

CREATE USER IF NOT EXISTS 'northwind'@'localhost' IDENTIFIED BY 'northwind';
GRANT ALL PRIVILEGES ON Northwind.* TO 'northwind'@'localhost';

CREATE TABLE Employees (
    EmployeeID INT NOT NULL PRIMARY KEY,
    LastName VARCHAR(20) NOT NULL,
    FirstName VARCHAR(10) NOT NULL,
    Title VARCHAR(30) NULL,
    TitleOfCourtesy VARCHAR(25) NULL,
    BirthDate DATETIME NULL,
    HireDate DATETIME NULL,
    Address VARCHAR(60) NULL,
    City VARCHAR(15) NULL,
    Region VARCHAR(15) NULL,
    PostalCode VARCHAR(10) NULL,
    Country VARCHAR(15) NULL,
    HomePhone VARCHAR(24) NULL,
    Extension VARCHAR(4) NULL,
    Notes MEDIUMTEXT NULL
);

CREATE TABLE Customers (
    CustomerID CHAR(5) NOT NULL PRIMARY KEY,
    CompanyName VARCHAR(40) NOT NULL
);

CREATE TABLE Shippers (
    ShipperID INT NOT NULL PRIMARY KEY,
    CompanyName VARCHAR(40) NOT NULL
);

CREATE TABLE Products (
    ProductID INT NOT NULL PRIMARY KEY,
    ProductName VARCHAR(40) NOT NULL
);

CREATE TABLE Orders (
    OrderID INT NOT NULL PRIMARY KEY,
    CustomerID CHAR(5) NULL REFERENCES Customers (CustomerID),
    EmployeeID INT NULL REFERENCES Employees (EmployeeID),
    OrderDate DATETIME NULL,
    RequiredDate DATETIME NULL,
    ShippedDate DATETIME NULL,
    ShipVia INT NULL REFERENCES Shippers (ShipperID),
    Freight DECIMAL(19,4) NULL DEFAULT 0,
    ShipName VARCHAR(40) NULL,
    ShipAddress VARCHAR(60) NULL,
    ShipCity VARCHAR(15) NULL,
    ShipRegion VARCHAR(15) NULL,
    ShipPostalCode VARCHAR(10) NULL,
    ShipCountry VARCHAR(15) NULL
);

CREATE TABLE `Order Details` (
    OrderID INT NOT NULL REFERENCES Orders (OrderID),
    ProductID INT NOT NULL REFERENCES Products (ProductID),
    UnitPrice DECIMAL(19,4) NOT NULL DEFAULT 0,
    Quantity SMALLINT NOT NULL DEFAULT 1,
    Discount FLOAT NOT NULL DEFAULT 0,
    PRIMARY KEY (OrderID, ProductID)
);

INSERT INTO Employees VALUES
(1, 'Berglund', 'Anna', 'Sales Representative', 'Ms.', '1968-03-12', '1992-05-01',
 '14 Pine Street', 'Seattle', 'WA', '98122', 'USA', '(206) 555-0141', '5467',
 'Anna joined the company as a sales trainee and covers the accounts of the western region.'),
(2, 'Holloway', 'Marcus', 'Vice President, Sales', 'Dr.', '1959-11-02', '1992-08-14',
 '208 Harbor Way', 'Tacoma', 'WA', '98401', 'USA', '(253) 555-0199', '3457',
 'Marcus leads the sales team and reports to the board.'),
(3, 'Jensen', 'Clara', 'Sales Representative', 'Ms.', '1973-08-30', '1992-04-01',
 '7 Lakeview Road', 'Kirkland', 'WA', '98033', 'USA', '(425) 555-0112', '3355',
 'Clara speaks Danish and German.'),
(4, 'Reyes', 'Tomas', 'Sales Manager', 'Mr.', '1965-01-19', '1993-10-17',
 '31 Garden Row', 'London', NULL, 'SW1 8JR', 'UK', '(71) 555-0148', '3453', NULL),
(5, 'Okafor', 'Leah', 'Inside Sales Coordinator', 'Ms.', '1970-06-05', '1994-03-05',
 '950 Elm Court', 'Seattle', 'WA', '98105', 'USA', '(206) 555-0180', '2344',
 'Leah handles the orders that come in by telephone.');

INSERT INTO Customers VALUES
('ALPIN', 'Alpine Provisions'), ('BERGN', 'Bergen Fine Foods'),
('CAFEM', 'Cafe Mercado'), ('DUNES', 'Dune Trading Co.');

INSERT INTO Shippers VALUES (1, 'Swift Parcel'), (2, 'Harbour Freight Lines'), (3, 'Northern Post');

INSERT INTO Products VALUES
(1, 'Rooibos Tea'), (2, 'Maple Syrup'), (3, 'Smoked Trout'), (4, 'Rye Crispbread'),
(5, 'Goat Cheese'), (6, 'Dark Chocolate'), (7, 'Olive Oil');

INSERT INTO Orders VALUES
(10248, 'ALPIN', 1, '1996-07-04', '1996-08-01', '1996-07-16', 3, 32.38, 'Alpine Provisions',
 'Bahnhofstrasse 12', 'Zurich', NULL, '8001', 'Switzerland'),
(10249, 'BERGN', 3, '1996-07-05', '1996-08-16', '1996-07-10', 1, 11.61, 'Bergen Fine Foods',
 'Bryggen 4', 'Bergen', NULL, '5003', 'Norway'),
(10250, 'CAFEM', 4, '1996-07-08', '1996-08-05', '1996-07-12', 2, 65.83, 'Cafe Mercado',
 'Rua do Mercado 43', 'Rio de Janeiro', 'RJ', '05454-876', 'Brazil'),
(10251, 'DUNES', 2, '1996-11-20', '1996-12-18', '1996-11-27', 1, 41.34, 'Dune Trading Co.',
 '88 Coast Road', 'Eugene', 'OR', '97401', 'USA'),
(10252, 'BERGN', 1, '1997-02-14', '1997-03-14', '1997-02-20', 2, 51.30, 'Bergen Fine Foods',
 'Bryggen 4', 'Bergen', NULL, '5003', 'Norway'),
(10253, 'CAFEM', 1, '1997-01-20', '1997-02-17', '1997-01-24', 2, 58.17, 'Cafe Mercado',
 'Rua do Mercado 43', 'Rio de Janeiro', 'RJ', '05454-876', 'Brazil'),
(10254, 'ALPIN', 3, '1997-03-03', '1997-03-31', '1997-03-11', 2, 22.98, 'Alpine Provisions',
 'Bahnhofstrasse 12', 'Zurich', NULL, '8001', 'Switzerland'),
(10255, 'DUNES', 2, '1997-05-09', '1997-06-06', NULL, 3, 148.33, 'Dune Trading Co.',
 '88 Coast Road', 'Eugene', 'OR', '97401', 'USA'),
(10256, 'BERGN', 4, '1997-08-22', '1997-09-19', '1997-08-29', 2, 13.97, 'Bergen Fine Foods',
 'Bryggen 4', 'Bergen', NULL, '5003', 'Norway'),
(10257, 'CAFEM', 5, '1998-01-06', '1998-02-03', NULL, 3, 81.91, 'Cafe Mercado',
 'Rua do Mercado 43', 'Rio de Janeiro', 'RJ', '05454-876', 'Brazil'),
(10258, 'DUNES', 3, '1998-02-17', '1998-03-17', '1998-02-23', 1, 140.51, 'Dune Trading Co.',
 '88 Coast Road', 'Eugene', 'OR', '97401', 'USA'),
(10259, 'ALPIN', 1, '1998-04-30', '1998-05-28', '1998-05-07', 3, 3.25, 'Alpine Provisions',
 'Bahnhofstrasse 12', 'Zurich', NULL, '8001', 'Switzerland');

INSERT INTO `Order Details` VALUES
(10248, 3, 14.00, 12, 0), (10248, 1, 9.80, 10, 0),
(10249, 6, 18.60, 9, 0), (10249, 2, 42.40, 40, 0),
(10250, 4, 7.70, 10, 0), (10250, 7, 42.40, 35, 0.15), (10250, 5, 16.80, 15, 0.15),
(10251, 1, 16.80, 6, 0.05), (10251, 3, 15.60, 15, 0.05),
(10252, 5, 64.80, 40, 0.05), (10252, 2, 2.00, 25, 0.05), (10252, 7, 27.20, 40, 0),
(10253, 6, 10.00, 20, 0), (10253, 4, 14.40, 42, 0),
(10254, 2, 3.60, 15, 0.15), (10254, 1, 19.20, 21, 0.15),
(10255, 7, 15.20, 20, 0), (10255, 3, 13.90, 35, 0),
(10256, 6, 15.20, 15, 0), (10256, 5, 7.30, 12, 0),
(10257, 4, 35.10, 25, 0), (10257, 1, 15.20, 6, 0),
(10258, 3, 15.20, 50, 0.2), (10258, 2, 17.00, 65, 0.2),
(10259, 7, 10.40, 10, 0), (10259, 6, 8.00, 1, 0);

-- The procedures take their parameters in the order the Model adds them. MariaDB's parameters
-- carry a 'p' before the column name, so that they do not hide the columns of the same name.

CREATE PROCEDURE spLoadAllEmployees()
    SELECT EmployeeID, FirstName, LastName FROM Employees ORDER BY EmployeeID;

CREATE PROCEDURE spLoadAllOrders()
    SELECT OrderID, EmployeeID, OrderDate FROM Orders ORDER BY OrderID;

CREATE PROCEDURE spSelectEmployee(IN pEmployeeID INT)
    SELECT EmployeeID, FirstName, LastName, TitleOfCourtesy, Title, BirthDate, HireDate, Address,
           City, Region, PostalCode, Country, HomePhone, Extension, Notes
    FROM Employees WHERE EmployeeID = pEmployeeID;

CREATE PROCEDURE spSelectOrder(IN pOrderID INT)
    SELECT o.OrderID, c.CompanyName, o.OrderDate, o.RequiredDate, o.ShippedDate,
           s.CompanyName AS ShippedVia, o.Freight, o.ShipName, o.ShipAddress, o.ShipCity,
           o.ShipRegion, o.ShipPostalCode, o.ShipCountry
    FROM Orders o
    LEFT JOIN Customers c ON c.CustomerID = o.CustomerID
    LEFT JOIN Shippers s ON s.ShipperID = o.ShipVia
    WHERE o.OrderID = pOrderID;

CREATE PROCEDURE spSelectOrderDetails(IN pOrderID INT)
    SELECT d.ProductID, p.ProductName, d.UnitPrice, d.Quantity, d.Discount
    FROM `Order Details` d JOIN Products p ON p.ProductID = d.ProductID
    WHERE d.OrderID = pOrderID ORDER BY p.ProductName;

CREATE PROCEDURE spUpdateEmployee(IN pEmployeeID INT, IN pFirstName VARCHAR(10),
    IN pLastName VARCHAR(20), IN pTitleOfCourtesy VARCHAR(25), IN pTitle VARCHAR(30),
    IN pBirthDate DATETIME, IN pHireDate DATETIME, IN pAddress VARCHAR(60), IN pCity VARCHAR(15),
    IN pRegion VARCHAR(15), IN pPostalCode VARCHAR(10), IN pCountry VARCHAR(15),
    IN pHomePhone VARCHAR(24), IN pExtension VARCHAR(4), IN pNotes MEDIUMTEXT)
    UPDATE Employees SET FirstName = pFirstName, LastName = pLastName,
           TitleOfCourtesy = pTitleOfCourtesy, Title = pTitle, BirthDate = pBirthDate,
           HireDate = pHireDate, Address = pAddress, City = pCity, Region = pRegion,
           PostalCode = pPostalCode, Country = pCountry, HomePhone = pHomePhone,
           Extension = pExtension, Notes = pNotes
    WHERE EmployeeID = pEmployeeID;

CREATE PROCEDURE spUpdateOrder(IN pOrderID INT, IN pOrderDate DATETIME, IN pRequiredDate DATETIME,
    IN pShippedDate DATETIME, IN pFreight DECIMAL(19,4), IN pShipName VARCHAR(40),
    IN pShipAddress VARCHAR(60), IN pShipCity VARCHAR(15), IN pShipRegion VARCHAR(15),
    IN pShipPostalCode VARCHAR(10), IN pShipCountry VARCHAR(15))
    UPDATE Orders SET OrderDate = pOrderDate, RequiredDate = pRequiredDate,
           ShippedDate = pShippedDate, Freight = pFreight, ShipName = pShipName,
           ShipAddress = pShipAddress, ShipCity = pShipCity, ShipRegion = pShipRegion,
           ShipPostalCode = pShipPostalCode, ShipCountry = pShipCountry
    WHERE OrderID = pOrderID;
