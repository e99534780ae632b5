/*
 * Sends one plain-text message over SMTP with System.Net.Mail. It returns an empty string on
 * success and the exception message otherwise.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace Frame.Basic.Common
{
    /// <summary>
    /// 邮件控制。注：必须Using System.Net;
    /// </summary>
    public class BMail
    {

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="MailFrom">发送者</param>
        /// <param name="MailTo">接收者</param>
        /// <param name="MailPwd">发送者的邮箱密码</param>
        /// <param name="Mailtitle">邮件标题</param>
        /// <param name="MailCon">邮件内容</param>
        /// <returns></returns>
        public string MailSend(string MailFrom, string MailTo, string MailPwd, string Mailtitle, string MailCon)
        {
            string Catch = "";
            try
            {
                MailMessage MyMail = new MailMessage();
                // MailFrom and MailTo are account names only; a fixed domain is appended to both.
                MyMail.From = new MailAddress(MailFrom + "@126.com", "");
                MyMail.To.Add(new MailAddress(MailTo + "@126.com"));
                MyMail.Subject = Mailtitle;
                MyMail.Body = MailCon;
                MyMail.IsBodyHtml = false;
                SmtpClient SmtpCli = new SmtpClient();
                SmtpCli.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Keeps a host the SmtpClient picked up from the application's mail settings;
                // otherwise it uses a fixed default host.
                SmtpCli.Host = string.IsNullOrEmpty(SmtpCli.Host) ? "smtp.163.com" : SmtpCli.Host;
                // Logs in with the bare account name, without the domain suffix.
                SmtpCli.Credentials = new System.Net.NetworkCredential(MailFrom, MailPwd);
                SmtpCli.Send(MyMail);
            }
            catch (Exception ex)
            {
                // Any failure, including malformed addresses, comes back as the return value
                // instead of being thrown.
                Catch = ex.Message;
            }

            return Catch;
        }
    }
}
