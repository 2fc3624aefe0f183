namespace PRINENOR.Utils.CaptchaImage
{
    /// <summary>
    /// 验证码图片（礼品商城页面引用此命名空间，其中的类不在本程序集中）
    /// </summary>
    public static class NamespaceDoc { }
}
