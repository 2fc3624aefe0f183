-- UPMS (002/021/022/023): users, roles, modules, privileges and common pages, the procedures and the function
-- the code calls, and the rows a first login needs. Privileges form a tree per module: PrivilegePath is the
-- comma-separated IDs from the root down to the privilege itself, PrivilegeDepth 0 at the root, IsLeaf 1 when
-- nothing hangs below, SortIndex orders siblings. The procedures report rows affected (no NOCOUNT): the code
-- judges success by that count.
CREATE TABLE ys_UPMS_Users (
    UserID varchar(50) NOT NULL PRIMARY KEY,
    Password varchar(50) NOT NULL,
    Nickname varchar(50) NULL,
    Email varchar(50) NULL,
    CreateTime datetime NOT NULL,
    Remark varchar(500) NULL,
    LastLoginTime datetime NOT NULL,
    LastLoginIP varchar(20) NULL,
    LoginCount int NOT NULL DEFAULT 0,
    [State] tinyint NOT NULL DEFAULT 1,
    EmployeeNo varchar(50) NULL,
    ShopPriv varchar(1) NULL
)
GO
CREATE TABLE ys_UPMS_Roles (
    RoleID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RoleName varchar(50) NOT NULL,
    RoleDesc varchar(200) NULL,
    SortIndex int NOT NULL DEFAULT 0,
    StateFlag int NOT NULL DEFAULT 1,
    HasGlobalDataPrivs varchar(1) NOT NULL DEFAULT '0',
    HasDataExportPrivs varchar(1) NOT NULL DEFAULT '0'
)
GO
CREATE TABLE ys_UPMS_User_R_Role (
    UserID varchar(50) NOT NULL,
    RoleID int NOT NULL
)
GO
CREATE TABLE ys_UPMS_Modules (
    ModuleID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ModuleName varchar(50) NOT NULL,
    SortIndex int NOT NULL DEFAULT 0,
    Icon varchar(50) NULL
)
GO
CREATE TABLE ys_UPMS_Privileges (
    PrivilegeID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ModuleID int NOT NULL,
    ParentID int NOT NULL DEFAULT 0,
    PrivilegePath varchar(500) NOT NULL DEFAULT '',
    PrivilegeDepth int NOT NULL DEFAULT 0,
    IsLeaf int NOT NULL DEFAULT 1,
    PrivilegeName varchar(50) NOT NULL,
    PrivilegeDesc varchar(200) NULL,
    PageURL varchar(300) NULL,
    BtnID varchar(200) NULL,
    PrivilegeType tinyint NOT NULL,
    DefaultPageURL varchar(300) NULL,
    Target varchar(50) NULL,
    StateFlag int NOT NULL DEFAULT 1,
    Icon varchar(50) NULL,
    GroupNum int NULL,
    IsDevPriv int NOT NULL DEFAULT 0,
    SortIndex int NOT NULL DEFAULT 0
)
GO
CREATE TABLE ys_UPMS_Role_R_Privilege (
    RoleID int NOT NULL,
    ModuleID int NOT NULL,
    PrivilegeID int NOT NULL
)
GO
CREATE TABLE ys_UPMS_CommonPages (
    RecordID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PageURL varchar(300) NOT NULL
)
GO

-- 用户的角色名（逗号分隔）
CREATE FUNCTION ys_UPMS_GetUserRoles(@UserID varchar(50))
RETURNS varchar(1000)
AS
BEGIN
    DECLARE @Roles varchar(1000)
    SET @Roles = ''
    SELECT @Roles = @Roles + CASE WHEN @Roles = '' THEN '' ELSE ',' END + r.RoleName
        FROM ys_UPMS_User_R_Role ur INNER JOIN ys_UPMS_Roles r ON ur.RoleID = r.RoleID
        WHERE ur.UserID = @UserID
    RETURN @Roles
END
GO

-- 添加角色（排在最后）
CREATE PROCEDURE ys_UPMS_AddRole
    @RoleName varchar(50),
    @RoleDesc varchar(200),
    @StateFlag int
AS
BEGIN
    DECLARE @SortIndex int
    SELECT @SortIndex = ISNULL(MAX(SortIndex), 0) + 1 FROM ys_UPMS_Roles
    INSERT INTO ys_UPMS_Roles(RoleName, RoleDesc, SortIndex, StateFlag, HasGlobalDataPrivs, HasDataExportPrivs)
        VALUES(@RoleName, @RoleDesc, @SortIndex, @StateFlag, '0', '0')
END
GO

-- 添加模块（排在最后）
CREATE PROCEDURE ys_UPMS_AddModule
    @ModuleName varchar(50),
    @Icon varchar(50)
AS
BEGIN
    DECLARE @SortIndex int
    SELECT @SortIndex = ISNULL(MAX(SortIndex), 0) + 1 FROM ys_UPMS_Modules
    INSERT INTO ys_UPMS_Modules(ModuleName, SortIndex, Icon) VALUES(@ModuleName, @SortIndex, @Icon)
END
GO

-- 添加权限：排在同级最后，路径、深度由上级得出，上级不再是叶子；按钮取其所属页面的地址
CREATE PROCEDURE ys_UPMS_AddPrivilege
    @ModuleID int,
    @ParentID int,
    @PrivilegeName varchar(50),
    @PrivilegeDesc varchar(200),
    @PageURL varchar(300),
    @BtnID varchar(200),
    @PrivilegeType tinyint,
    @DefaultPageURL varchar(300),
    @Target varchar(50),
    @StateFlag int,
    @Icon varchar(50),
    @GroupNum int,
    @IsDevPriv int
AS
BEGIN
    DECLARE @ParentPath varchar(500)
    DECLARE @Depth int
    DECLARE @SortIndex int
    DECLARE @NewID int
    SET @ParentPath = ''
    SET @Depth = 0
    SELECT @ParentPath = PrivilegePath + ',', @Depth = PrivilegeDepth + 1 FROM ys_UPMS_Privileges WHERE PrivilegeID = @ParentID
    IF @PrivilegeType = 2
        SELECT @PageURL = PageURL FROM ys_UPMS_Privileges WHERE PrivilegeID = @ParentID AND PrivilegeType = 1
    SELECT @SortIndex = ISNULL(MAX(SortIndex), 0) + 1 FROM ys_UPMS_Privileges WHERE ModuleID = @ModuleID AND ParentID = @ParentID
    INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID,
            PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex)
        VALUES(@ModuleID, @ParentID, '', @Depth, 1, @PrivilegeName, @PrivilegeDesc, @PageURL, @BtnID,
            @PrivilegeType, @DefaultPageURL, @Target, @StateFlag, @Icon, @GroupNum, @IsDevPriv, @SortIndex)
    SET @NewID = SCOPE_IDENTITY()
    UPDATE ys_UPMS_Privileges SET PrivilegePath = @ParentPath + CAST(@NewID AS varchar(10)) WHERE PrivilegeID = @NewID
    UPDATE ys_UPMS_Privileges SET IsLeaf = 0 WHERE PrivilegeID = @ParentID
END
GO

-- 修改权限：换了上级时，它及其下级的路径、深度随之改变，排在新同级最后，新旧上级的叶子标志随之改变
CREATE PROCEDURE ys_UPMS_UpdatePrivilege
    @ModuleID int,
    @PrivilegeID int,
    @ParentID int,
    @PrivilegeName varchar(50),
    @PrivilegeDesc varchar(200),
    @PageURL varchar(300),
    @BtnID varchar(200),
    @PrivilegeType tinyint,
    @DefaultPageURL varchar(300),
    @Target varchar(50),
    @StateFlag int,
    @Icon varchar(50),
    @GroupNum int,
    @IsDevPriv int
AS
BEGIN
    DECLARE @OldParentID int
    DECLARE @OldPath varchar(500)
    DECLARE @OldDepth int
    DECLARE @NewPath varchar(500)
    DECLARE @NewDepth int
    SELECT @OldParentID = ParentID, @OldPath = PrivilegePath, @OldDepth = PrivilegeDepth FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID
    IF @PrivilegeType = 2
        SELECT @PageURL = PageURL FROM ys_UPMS_Privileges WHERE PrivilegeID = @ParentID AND PrivilegeType = 1
    IF @OldParentID <> @ParentID
    BEGIN
        SET @NewPath = CAST(@PrivilegeID AS varchar(10))
        SET @NewDepth = 0
        SELECT @NewPath = PrivilegePath + ',' + CAST(@PrivilegeID AS varchar(10)), @NewDepth = PrivilegeDepth + 1 FROM ys_UPMS_Privileges WHERE PrivilegeID = @ParentID
        UPDATE ys_UPMS_Privileges SET PrivilegePath = @NewPath + SUBSTRING(PrivilegePath, LEN(@OldPath) + 1, 500), PrivilegeDepth = PrivilegeDepth + @NewDepth - @OldDepth
            WHERE PrivilegeID = @PrivilegeID OR PrivilegePath LIKE @OldPath + ',%'
        UPDATE ys_UPMS_Privileges SET SortIndex = (SELECT ISNULL(MAX(SortIndex), 0) + 1 FROM ys_UPMS_Privileges WHERE ModuleID = @ModuleID AND ParentID = @ParentID)
            WHERE PrivilegeID = @PrivilegeID
        UPDATE ys_UPMS_Privileges SET IsLeaf = 0 WHERE PrivilegeID = @ParentID
    END
    UPDATE ys_UPMS_Privileges SET ModuleID = @ModuleID, ParentID = @ParentID, PrivilegeName = @PrivilegeName, PrivilegeDesc = @PrivilegeDesc,
            PageURL = @PageURL, BtnID = @BtnID, PrivilegeType = @PrivilegeType, DefaultPageURL = @DefaultPageURL, Target = @Target,
            StateFlag = @StateFlag, Icon = @Icon, GroupNum = @GroupNum, IsDevPriv = @IsDevPriv
        WHERE PrivilegeID = @PrivilegeID
    UPDATE ys_UPMS_Privileges SET IsLeaf = 1
        WHERE PrivilegeID = @OldParentID AND NOT EXISTS (SELECT PrivilegeID FROM ys_UPMS_Privileges WHERE ParentID = @OldParentID)
END
GO

-- 删除权限：连同其下级权限及这些权限的角色授权
CREATE PROCEDURE ys_UPMS_DeletePrivilege
    @PrivilegeID int
AS
BEGIN
    DECLARE @Path varchar(500)
    DECLARE @ParentID int
    SELECT @Path = PrivilegePath, @ParentID = ParentID FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID
    DELETE FROM ys_UPMS_Role_R_Privilege WHERE PrivilegeID IN
        (SELECT PrivilegeID FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID OR PrivilegePath LIKE @Path + ',%')
    DELETE FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID OR PrivilegePath LIKE @Path + ',%'
    UPDATE ys_UPMS_Privileges SET IsLeaf = 1
        WHERE PrivilegeID = @ParentID AND NOT EXISTS (SELECT PrivilegeID FROM ys_UPMS_Privileges WHERE ParentID = @ParentID)
END
GO

-- 权限及其全部上级（从根开始）
CREATE PROCEDURE ys_UPMS_GetPrivilegeAllParentNodes
    @PrivilegeID int
AS
BEGIN
    DECLARE @Path varchar(500)
    SELECT @Path = PrivilegePath FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID
    SELECT PrivilegeID, ParentID, PrivilegeName, PrivilegeDepth FROM ys_UPMS_Privileges
        WHERE ',' + @Path + ',' LIKE '%,' + CAST(PrivilegeID AS varchar(10)) + ',%'
        ORDER BY PrivilegeDepth ASC
END
GO

-- 权限排序：与同级中相邻的前一个（Up）或后一个（Down）交换次序
CREATE PROCEDURE ys_UPMS_PrivilegeSort
    @PrivilegeID int,
    @ParentID int,
    @CmdName varchar(10)
AS
BEGIN
    DECLARE @ModuleID int
    DECLARE @SortIndex int
    DECLARE @OtherID int
    DECLARE @OtherSortIndex int
    SELECT @ModuleID = ModuleID, @SortIndex = SortIndex FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID
    IF @CmdName = 'Up'
        SELECT TOP 1 @OtherID = PrivilegeID, @OtherSortIndex = SortIndex FROM ys_UPMS_Privileges
            WHERE ModuleID = @ModuleID AND ParentID = @ParentID AND SortIndex < @SortIndex ORDER BY SortIndex DESC
    ELSE
        SELECT TOP 1 @OtherID = PrivilegeID, @OtherSortIndex = SortIndex FROM ys_UPMS_Privileges
            WHERE ModuleID = @ModuleID AND ParentID = @ParentID AND SortIndex > @SortIndex ORDER BY SortIndex ASC
    IF @OtherID IS NOT NULL
    BEGIN
        UPDATE ys_UPMS_Privileges SET SortIndex = @OtherSortIndex WHERE PrivilegeID = @PrivilegeID
        UPDATE ys_UPMS_Privileges SET SortIndex = @SortIndex WHERE PrivilegeID = @OtherID
    END
END
GO

-- 转移权限：它及其下级转到另一模块的某节点（0为根）下，排在新同级最后，角色授权随之转到该模块
CREATE PROCEDURE ys_UPMS_MovePrivilegeBetweenModules
    @PrivilegeID int,
    @ModuleID int,
    @ParentID int
AS
BEGIN
    DECLARE @OldParentID int
    DECLARE @OldPath varchar(500)
    DECLARE @OldDepth int
    DECLARE @NewPath varchar(500)
    DECLARE @NewDepth int
    SELECT @OldParentID = ParentID, @OldPath = PrivilegePath, @OldDepth = PrivilegeDepth FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID
    SET @NewPath = CAST(@PrivilegeID AS varchar(10))
    SET @NewDepth = 0
    SELECT @NewPath = PrivilegePath + ',' + CAST(@PrivilegeID AS varchar(10)), @NewDepth = PrivilegeDepth + 1 FROM ys_UPMS_Privileges WHERE PrivilegeID = @ParentID
    UPDATE ys_UPMS_Role_R_Privilege SET ModuleID = @ModuleID WHERE PrivilegeID IN
        (SELECT PrivilegeID FROM ys_UPMS_Privileges WHERE PrivilegeID = @PrivilegeID OR PrivilegePath LIKE @OldPath + ',%')
    UPDATE ys_UPMS_Privileges SET SortIndex = (SELECT ISNULL(MAX(SortIndex), 0) + 1 FROM ys_UPMS_Privileges WHERE ModuleID = @ModuleID AND ParentID = @ParentID),
            ParentID = @ParentID
        WHERE PrivilegeID = @PrivilegeID
    UPDATE ys_UPMS_Privileges SET ModuleID = @ModuleID, PrivilegePath = @NewPath + SUBSTRING(PrivilegePath, LEN(@OldPath) + 1, 500),
            PrivilegeDepth = PrivilegeDepth + @NewDepth - @OldDepth
        WHERE PrivilegeID = @PrivilegeID OR PrivilegePath LIKE @OldPath + ',%'
    UPDATE ys_UPMS_Privileges SET IsLeaf = 0 WHERE PrivilegeID = @ParentID
    UPDATE ys_UPMS_Privileges SET IsLeaf = 1
        WHERE PrivilegeID = @OldParentID AND NOT EXISTS (SELECT PrivilegeID FROM ys_UPMS_Privileges WHERE ParentID = @OldParentID)
END
GO

-- 超级管理员 administrator（角色 administrators），及让管理页面出现的模块、节点与页面权限
INSERT INTO ys_UPMS_Roles(RoleName, RoleDesc, SortIndex, StateFlag, HasGlobalDataPrivs, HasDataExportPrivs) VALUES('administrators', '超级管理员', 1, 1, '1', '1')
INSERT INTO ys_UPMS_Users(UserID, Password, Nickname, Email, CreateTime, Remark, LastLoginTime, LastLoginIP, LoginCount, [State], EmployeeNo, ShopPriv)
    VALUES('administrator', '0192023A7BBD73250516F069DF18B500', '超级管理员', '', '2026-01-01', '', '1900-01-01', '', 0, 1, '0000', '2')
INSERT INTO ys_UPMS_User_R_Role(UserID, RoleID) VALUES('administrator', 1)
INSERT INTO ys_UPMS_Modules(ModuleName, SortIndex, Icon) VALUES('系统管理', 1, '')
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 0, '1', 0, 0, '用户权限管理', '', '', '', 3, '/022_DalroraUPMSWeb/src/UserEditList.aspx', '', 1, '', 1, 0, 1)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,2', 1, 1, '操作员管理', '', '/022_DalroraUPMSWeb/src/UserEditList.aspx', '', 1, '', '', 1, '', 1, 0, 1)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,3', 1, 1, '添加/编辑操作员', '', '/022_DalroraUPMSWeb/src/UserEdit.aspx', '', 1, '', '', 1, '', 1, 0, 2)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,4', 1, 1, '添加/编辑操作员（员工）', '', '/022_DalroraUPMSWeb/src/UserEdit_WithEmployee.aspx', '', 1, '', '', 1, '', 1, 0, 3)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,5', 1, 1, '删除操作员', '', '/022_DalroraUPMSWeb/src/UserDel.aspx', '', 1, '', '', 1, '', 1, 0, 4)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,6', 1, 1, '修改操作员密码', '', '/022_DalroraUPMSWeb/src/ChangePassword.aspx', '', 1, '', '', 1, '', 1, 0, 5)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,7', 1, 1, '修改本人密码', '', '/022_DalroraUPMSWeb/src/ChangeSelfPassword.aspx', '', 1, '', '', 1, '', 1, 0, 6)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,8', 1, 1, '角色管理', '', '/022_DalroraUPMSWeb/src/RoleEditList.aspx', '', 1, '', '', 1, '', 1, 0, 7)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,9', 1, 1, '添加/编辑角色', '', '/022_DalroraUPMSWeb/src/RoleEdit.aspx', '', 1, '', '', 1, '', 1, 0, 8)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,10', 1, 1, '删除角色', '', '/022_DalroraUPMSWeb/src/RoleDel.aspx', '', 1, '', '', 1, '', 1, 0, 9)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,11', 1, 1, '角色授权', '', '/022_DalroraUPMSWeb/src/GrantPrivileges.aspx', '', 1, '', '', 1, '', 1, 0, 10)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,12', 1, 1, '模块管理', '', '/022_DalroraUPMSWeb/src/ModuleEdit.aspx', '', 1, '', '', 1, '', 1, 0, 11)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,13', 1, 1, '权限管理', '', '/022_DalroraUPMSWeb/src/PrivilegeEditList.aspx', '', 1, '', '', 1, '', 1, 0, 12)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,14', 1, 1, '添加/编辑权限', '', '/022_DalroraUPMSWeb/src/PrivilegeEdit.aspx', '', 1, '', '', 1, '', 1, 0, 13)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,15', 1, 1, '权限树', '', '/022_DalroraUPMSWeb/src/Tree.aspx', '', 1, '', '', 1, '', 1, 0, 14)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,16', 1, 1, '页面及按钮权限', '', '/022_DalroraUPMSWeb/src/SubPrivilegeContainer.aspx', '', 1, '', '', 1, '', 1, 0, 15)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,17', 1, 1, '页面及按钮权限：位置', '', '/022_DalroraUPMSWeb/src/SubPrivilege.aspx', '', 1, '', '', 1, '', 1, 0, 16)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,18', 1, 1, '页面及按钮权限：树', '', '/022_DalroraUPMSWeb/src/SubTree.aspx', '', 1, '', '', 1, '', 1, 0, 17)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,19', 1, 1, '添加/编辑页面及按钮权限', '', '/022_DalroraUPMSWeb/src/SubPrivilegeEdit.aspx', '', 1, '', '', 1, '', 1, 0, 18)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,20', 1, 1, '权限排序', '', '/022_DalroraUPMSWeb/src/SortContainer.aspx', '', 1, '', '', 1, '', 1, 0, 19)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,21', 1, 1, '权限排序：转向', '', '/022_DalroraUPMSWeb/src/PrivilegeSortTrans.aspx', '', 1, '', '', 1, '', 1, 0, 20)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,22', 1, 1, '权限排序：列表', '', '/022_DalroraUPMSWeb/src/PrivilegeSort.aspx', '', 1, '', '', 1, '', 1, 0, 21)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,23', 1, 1, '删除权限', '', '/022_DalroraUPMSWeb/src/DelPrivilege.aspx', '', 1, '', '', 1, '', 1, 0, 22)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,24', 1, 1, '转移权限', '', '/022_DalroraUPMSWeb/src/Privilege1/PrivilegeMove.aspx', '', 1, '', '', 1, '', 1, 0, 23)
INSERT INTO ys_UPMS_Privileges(ModuleID, ParentID, PrivilegePath, PrivilegeDepth, IsLeaf, PrivilegeName, PrivilegeDesc, PageURL, BtnID, PrivilegeType, DefaultPageURL, Target, StateFlag, Icon, GroupNum, IsDevPriv, SortIndex) VALUES(1, 1, '1,25', 1, 1, '常用页面', '', '/022_DalroraUPMSWeb/src/CommonPagesEdit.aspx', '', 1, '', '', 1, '', 1, 0, 24)
INSERT INTO ys_UPMS_Role_R_Privilege(RoleID, ModuleID, PrivilegeID) SELECT 1, ModuleID, PrivilegeID FROM ys_UPMS_Privileges
GO
