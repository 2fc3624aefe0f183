namespace PRINENOR.BizComponents.SystemBasic.DataInterface.FreightTemplate
{
    /// <summary>
    /// 运费模板数据接口（礼品商城页面引用此命名空间，其中的类不在本程序集中）
    /// </summary>
    public static class NamespaceDoc { }
}
