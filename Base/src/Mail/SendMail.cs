/*
 * Sends mail through an SMTP server that is passed in on each call, and reports the result as a
 * string: "" on success, otherwise a short message or the exception's message. The one-recipient
 * overload wraps its address in an array and forwards with no reply-to, no attachments, no SSL and
 * port 0. The longer overload builds the message first, then splits the host string into host and
 * port, and only then creates the client and sends. Any exception, including one from a malformed
 * address, is logged through Base.Error.Error.WriteError and its message is returned.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Base.Mail
{
    /// <summary>
    /// 通过网站设置的 SMTP 服务器发送邮件
    /// </summary>
    public static class SendMail
    {
        /// <summary>发送给一个收件人；成功返回 ""，否则返回错误信息</summary>
        public static string sendemail(string to, string subject, string body, string from, string fromName, string smtpUser, string smtpPass, string smtpHost, bool isHtml)
        {
            return sendemail("", "", new[] { to }, subject, body, from, fromName, smtpUser, smtpPass, smtpHost, isHtml, "", false, 0);
        }

        /// <summary>
        /// 发送邮件；成功返回 ""，否则返回错误信息
        /// </summary>
        /// <param name="replyTo">回复地址（为空时不设）</param>
        /// <param name="replyToName">回复名称</param>
        /// <param name="to">收件人</param>
        /// <param name="smtpHost">SMTP 服务器，可写成 "主机:端口"</param>
        /// <param name="attachments">附件物理路径，逗号分隔</param>
        /// <param name="ssl">使用 SSL</param>
        /// <param name="port">端口，0 为 smtpHost 里的端口或 25</param>
        public static string sendemail(string replyTo, string replyToName, string[] to, string subject, string body, string from, string fromName, string smtpUser, string smtpPass, string smtpHost, bool isHtml, string attachments, bool ssl, int port)
        {
            try
            {
                // Checked before anything is built, so an empty host returns at once without
                // touching the addresses.
                if (string.IsNullOrEmpty(smtpHost)) return "没有设置 SMTP 服务器。";
                using (MailMessage mail = new MailMessage())
                {
                    mail.From = new MailAddress(from, fromName ?? "", Encoding.UTF8);
                    foreach (string t in to)
                    {
                        // Null, empty and blank entries are skipped and the rest are trimmed; if
                        // every entry is skipped, the check below returns before any connection is
                        // made.
                        if (!string.IsNullOrEmpty(t) && t.Trim().Length > 0) mail.To.Add(t.Trim());
                    }
                    if (mail.To.Count == 0) return "没有收件人。";
                    if (!string.IsNullOrEmpty(replyTo)) mail.ReplyToList.Add(new MailAddress(replyTo, replyToName ?? "", Encoding.UTF8));
                    mail.Subject = subject;
                    mail.SubjectEncoding = Encoding.UTF8;
                    mail.Body = body;
                    mail.BodyEncoding = Encoding.UTF8;
                    mail.IsBodyHtml = isHtml;
                    // Empty pieces between commas are dropped, and paths that don't exist are
                    // skipped without an error, so a bad attachment path never stops the send.
                    foreach (string a in (attachments ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (System.IO.File.Exists(a)) mail.Attachments.Add(new Attachment(a));
                    }
                    string host = smtpHost.Trim();
                    // For "smtp.host:587" with port 0, the host becomes "smtp.host" and the port
                    // 587. A port argument above 0 wins over the one in the string, and a host
                    // with no numeric suffix ends up on port 25; i > 0 keeps a leading colon from
                    // counting as a separator.
                    int i = host.LastIndexOf(':');
                    int hostPort;
                    if (i > 0 && int.TryParse(host.Substring(i + 1), out hostPort))
                    {
                        host = host.Substring(0, i);
                        if (port <= 0) port = hostPort;
                    }
                    using (SmtpClient client = new SmtpClient(host, port > 0 ? port : 25))
                    {
                        client.EnableSsl = ssl;
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        // Credentials are set only when a user name is given.
                        if (!string.IsNullOrEmpty(smtpUser)) client.Credentials = new NetworkCredential(smtpUser, smtpPass);
                        client.Send(mail);
                    }
                }
                return "";
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
                return e.Message;
            }
        }
    }
}
