-- 门店与员工：UPMS（002 DAL.Shop、DAL.Employee、DAL.User）与系统基础数据（门户的门店查询、员工下拉与列表）共用
-- '000' 为总部，'0000' 为其系统员工（UPMS 的列表中均不显示）；UserEdit 默认选中门店 '001'
-- 员工 Status：1 在职，2 离职；Is_Show：1 显示
CREATE TABLE va_Shops (
    Shop_Code varchar(20) NOT NULL PRIMARY KEY,
    Shop_Name varchar(100) NOT NULL,
    Status varchar(1) NOT NULL DEFAULT '1',
    Province_Code varchar(20) NULL,
    Province_Name varchar(50) NULL,
    City_Code varchar(20) NULL,
    City_Name varchar(50) NULL,
    City_InputCode varchar(20) NULL,
    District_Name varchar(50) NULL,
    Shop_Address varchar(200) NULL
)
GO
CREATE TABLE va_Employees (
    Employee_Code varchar(20) NOT NULL PRIMARY KEY,
    Employee_Name varchar(50) NOT NULL,
    Shop_Code varchar(20) NOT NULL,
    Input_Code varchar(50) NULL,
    Status varchar(10) NOT NULL DEFAULT '1',
    Is_Show varchar(1) NOT NULL DEFAULT '1'
)
GO
CREATE TABLE va_Employee_CanLogin_Shops (
    Employee_Code varchar(20) NOT NULL,
    Shop_Code varchar(20) NOT NULL
)
GO
INSERT INTO va_Shops(Shop_Code, Shop_Name, Status, Province_Code, Province_Name, City_Code, City_Name, City_InputCode) VALUES('000', '总部', '1', '330000', '浙江省', '330100', '杭州市', 'HZS')
INSERT INTO va_Shops(Shop_Code, Shop_Name, Status, Province_Code, Province_Name, City_Code, City_Name, City_InputCode) VALUES('001', '一号店', '1', '330000', '浙江省', '330100', '杭州市', 'HZS')
INSERT INTO va_Employees(Employee_Code, Employee_Name, Shop_Code) VALUES('0000', '系统管理员', '000')
GO
