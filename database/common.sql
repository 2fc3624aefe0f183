-- Shared database objects used by every module.

-- va_Pager201301: one page of SELECT * FROM @TableName [WHERE @SqlFilter] ORDER BY @OrderBy.
--   @TableName    a table or view name, or a derived table "(SELECT ...)"
--   @SqlFilter    condition without WHERE ('' for none)
--   @KeyFieldName key column, the order when @OrderBy is empty
--   @OrderBy      order without ORDER BY, e.g. 'Create_Date DESC, RID DESC'
--   @PageIndex    page number, starting at 1
--   @PageSize     rows per page
-- The rows come with an extra first column va_RowNum (their position in the whole ordered list).
IF OBJECT_ID('va_Pager201301') IS NOT NULL
    DROP PROCEDURE va_Pager201301
GO
CREATE PROCEDURE va_Pager201301
    @TableName varchar(8000),
    @SqlFilter varchar(8000) = '',
    @KeyFieldName varchar(200) = '',
    @OrderBy varchar(1000) = '',
    @PageIndex int = 1,
    @PageSize int = 20
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @Sql varchar(8000), @Where varchar(8000), @Order varchar(1000), @First int, @Last int

    IF @PageIndex IS NULL OR @PageIndex < 1 SET @PageIndex = 1
    IF @PageSize IS NULL OR @PageSize < 1 SET @PageSize = 20

    SET @Where = ''
    IF LTRIM(RTRIM(ISNULL(@SqlFilter, ''))) <> ''
        SET @Where = ' WHERE ' + @SqlFilter

    SET @Order = LTRIM(RTRIM(ISNULL(@OrderBy, '')))
    IF @Order = ''
        SET @Order = LTRIM(RTRIM(ISNULL(@KeyFieldName, '')))
    IF @Order = ''
        SET @Order = '(SELECT 0)'

    SET @First = (@PageIndex - 1) * @PageSize + 1
    SET @Last = @PageIndex * @PageSize

    SET @Sql = 'SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY ' + @Order + ') AS va_RowNum, va_T.* FROM '
        + @TableName + ' AS va_T' + @Where + ') AS va_Page'
        + ' WHERE va_RowNum BETWEEN ' + CAST(@First AS varchar(20)) + ' AND ' + CAST(@Last AS varchar(20))
        + ' ORDER BY va_RowNum'

    EXEC (@Sql)
END
GO
