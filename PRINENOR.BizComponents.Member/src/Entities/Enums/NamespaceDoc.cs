namespace PRINENOR.BizComponents.Member.Entities.Enums
{
    /// <summary>
    /// 会员相关的枚举（礼品商城结算页引用此命名空间）
    /// </summary>
    public static class NamespaceDoc { }
}
