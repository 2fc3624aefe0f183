namespace PRINENOR.Controls
{
    /// <summary>
    /// 文本框（页面中与标准文本框同用）
    /// </summary>
    public class TextBox : System.Web.UI.WebControls.TextBox
    {
    }
}
