/*
 * Reads the text at a URL with up to three attempts and returns either the body or a default
 * failure message. It also sends an HTML email using the sender, SMTP server and credentials from
 * Obnomex.Config, returning null when the mail is sent or an error text otherwise.
 */
using System.Text;
using System.Net;
using System.IO;
namespace Obnomex.Components.Net
{
    public class Client
    {
        public static string Request(string url)
        {
            int iTry = 0;
            bool bSuccess = false;
            // Returned as-is if every attempt throws.
            string sTextVer = "获取最新版本失败";

            // Stops after the first success or the third failure; for example, two failures and
            // then a success return the body from the third read.
            while (!bSuccess && iTry < 3)
            {
                iTry++;
                try
                {
                    WebClient wb1 = new WebClient();
                    Stream stream = wb1.OpenRead(url);

                    // Decodes the response with the system's default code page.
                    StreamReader sr1 = new StreamReader(stream, Encoding.Default);


                    sTextVer = sr1.ReadToEnd();
                    stream.Close();
                    bSuccess = true;
                }
                catch
                {
                    // Any exception is swallowed and the next attempt starts at once.
                    bSuccess = false;
                }

            }
            return sTextVer;
        }

    }
    /// <summary>
    ///  邮件发送处理:依据配置文件
    /// </summary>
    public class Mail
    {

        public static string SendMail(string To, string Subject, string Body)
        {
            System.Web.Mail.MailMessage mailMessage = new System.Web.Mail.MailMessage();
            mailMessage.To = To;
            mailMessage.From = Obnomex.Config.popEmail;
            mailMessage.Subject = Subject;
            mailMessage.Body = Body;
            mailMessage.BodyEncoding = Encoding.Default;
            mailMessage.BodyFormat = System.Web.Mail.MailFormat.Html;//邮件格式为HTML格式


            mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", Obnomex.Config.popValidate ? 1 : 0);//身份验证机制
            mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", Obnomex.Config.popAccount);//身份验证时的合法账户名
            mailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", Obnomex.Config.popPassword);//账号对应密码
            // SmtpServer is static, so this setting is shared by every send in the process.
            System.Web.Mail.SmtpMail.SmtpServer = Obnomex.Config.popServer;

            try
            {
                System.Web.Mail.SmtpMail.Send(mailMessage);
                return null;
            }
            catch (System.Web.HttpException ehttp)
            {
                // Only HttpException is caught; other exceptions reach the caller.
                return "异常信息: " + ehttp.Message;
            }
            finally
            {
                mailMessage = null;
            }
        }
    }
}
