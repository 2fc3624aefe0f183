-- 会员（PRINENOR.BizComponents.Member）的表

CREATE TABLE va_Members (
    MemberID varchar(50) NOT NULL PRIMARY KEY,
    MemberName varchar(200),
    Account_Balance decimal(18,2) NOT NULL DEFAULT 0,
    Total_Order_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Total_Order_Count int NOT NULL DEFAULT 0,
    Last_Consume_Date datetime
)
GO

-- 会员账户流水账
CREATE TABLE va_Member_AccountBooks (
    RID int IDENTITY(1,1) PRIMARY KEY,
    MemberID varchar(50),
    Operate_Amount decimal(18,2) NOT NULL DEFAULT 0,
    Balance decimal(18,2) NOT NULL DEFAULT 0,
    Operate_Date datetime,
    Operator_ID varchar(50),
    Operator_Code varchar(50),
    Operator_Name varchar(200),
    Book_No varchar(50),
    Summary varchar(2000)
)
GO
