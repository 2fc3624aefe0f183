namespace PRINENOR.Controls
{
    /// <summary>
    /// 文本框（页面中以&lt;cc:TextBox&gt;声明，用法同System.Web.UI.WebControls.TextBox）
    /// </summary>
    public class TextBox : System.Web.UI.WebControls.TextBox
    {
    }
}
