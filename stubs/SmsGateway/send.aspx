<%@ Page Language="C#" %>
<%--
  Stand-in for the SMS gateway's verification-code send page (the page the va_SMSInterfaces row points at).
  It sends nothing: each message (time, mobile number, text) is appended as one tab-separated line to
  run/sms_outbox.txt under the site root, where a person or a test reads the code. Answers "ok", or an error text.
--%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        string mobileNo = Request.Form["mobileno"];
        string vfyCode = Request.Form["vfycode"];
        if (string.IsNullOrEmpty(mobileNo) || string.IsNullOrEmpty(vfyCode))
        {
            Response.Write("参数[mobileno]或[vfycode]为空！");
            Response.End();
        }
        string text = "您的验证码为" + vfyCode + "（业务类型" + Request.Form["biztype"] + "）";
        string outbox = Server.MapPath("~/run/sms_outbox.txt");
        lock (typeof(System.IO.File))
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(outbox));
            System.IO.File.AppendAllText(outbox, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + mobileNo + "\t" + text + "\n");
        }
        Response.Write("ok");
        Response.End();
    }
</script>
