-- Shops and employees as UPMS reads them (002 DAL.Shop, DAL.Employee, DAL.User): shared with the system-basic data.
-- '000' is the head office and '0000' its system employee (both left out of UPMS's lists); UserEdit preselects shop '001'.
CREATE TABLE va_Shops (
    Shop_Code varchar(20) NOT NULL PRIMARY KEY,
    Shop_Name varchar(100) NOT NULL,
    Status varchar(1) NOT NULL DEFAULT '1'
)
GO
CREATE TABLE va_Employees (
    Employee_Code varchar(20) NOT NULL PRIMARY KEY,
    Employee_Name varchar(50) NOT NULL,
    Shop_Code varchar(20) NOT NULL
)
GO
CREATE TABLE va_Employee_CanLogin_Shops (
    Employee_Code varchar(20) NOT NULL,
    Shop_Code varchar(20) NOT NULL
)
GO
INSERT INTO va_Shops(Shop_Code, Shop_Name, Status) VALUES('000', '总部', '1')
INSERT INTO va_Shops(Shop_Code, Shop_Name, Status) VALUES('001', '一号店', '1')
INSERT INTO va_Employees(Employee_Code, Employee_Name, Shop_Code) VALUES('0000', '系统管理员', '000')
GO
