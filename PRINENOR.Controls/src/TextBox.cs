namespace PRINENOR.Controls
{
    /// <summary>
    /// 文本框
    /// </summary>
    public class TextBox : System.Web.UI.WebControls.TextBox
    {
    }
}
