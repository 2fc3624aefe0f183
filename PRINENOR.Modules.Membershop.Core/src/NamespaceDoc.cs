// 礼品商城页面引用的命名空间（其中的业务类不在本程序集中）；每个命名空间一个说明类，使其存在。

namespace PRINENOR.Modules.Membershop.Core.Business.Payment
{
    /// <summary>
    /// 支付业务
    /// </summary>
    public static class NamespaceDoc { }
}

namespace PRINENOR.Modules.Membershop.Core.Business.Activity
{
    /// <summary>
    /// 活动业务
    /// </summary>
    public static class NamespaceDoc { }
}

namespace PRINENOR.Modules.Membershop.Core.Business.Shop
{
    /// <summary>
    /// 门店业务
    /// </summary>
    public static class NamespaceDoc { }
}

namespace PRINENOR.Modules.Membershop.Core.Drawing.Image
{
    /// <summary>
    /// 图片处理
    /// </summary>
    public static class NamespaceDoc { }
}

namespace PRINENOR.Modules.Membershop.Core.Models.Transaction
{
    /// <summary>
    /// 交易实体
    /// </summary>
    public static class NamespaceDoc { }
}

namespace PRINENOR.Modules.Membershop.Core.Models.Shop
{
    /// <summary>
    /// 门店实体
    /// </summary>
    public static class NamespaceDoc { }
}
