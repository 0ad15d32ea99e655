/*
 * Builds HTML emails and sends them over SMTP: account verification, password recovery, invitation
 * and a generic message to a user. The fixed-template methods HTML-encode the values they embed
 * and pick Italian text when the culture starts with "it", otherwise English. They send through a
 * parameterless SmtpClient, which takes its settings from configuration, and any failure reaches
 * the caller as an exception. SendEmail can use an explicit server and credentials and can inline
 * a CSS file read by GetCss. It reports failure as returned text. Each call creates its own client
 * and message, so the calls share no state.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.IO;

namespace Bralarex.Function.Site
{

    public sealed class SiteEmailManager
    {
        /// <summary>
        /// Builds the English subject and body first and replaces both when the culture is Italian.
        /// cultura must not be null, because StartsWith is called on it directly.
        /// </summary>
        public static void SendConfirmationEmail(string mailfrom, string mailto, string cultura, string nomeSito, string userName, string verifyUrl)
        {
            SmtpClient smtpCli = new SmtpClient();
            MailMessage myMessage = new MailMessage(mailfrom, mailto);
            // Encoding keeps markup in these values from being rendered. For example, an & in the
            // URL is written as &amp; inside href, and the mail client reads it back as &. The
            // subject uses the raw nomeSito because a subject is plain text.
            string userNameHtml = WebUtility.HtmlEncode(userName);
            string nomeSitoHtml = WebUtility.HtmlEncode(nomeSito);
            string verifyUrlHtml = WebUtility.HtmlEncode(verifyUrl);

            myMessage.Subject = "Please Verify your Account - " + nomeSito;
            myMessage.Body =
                "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Dear " + userNameHtml + ", </p><p>To verify your account, please click the following link:</p>" +
                "<p><a href=\"" + verifyUrlHtml + "\" target=\"_blank\">" + verifyUrlHtml + "</a></p>" +
                "<div>Best regards,</div><div>" + nomeSitoHtml + "</div>" +
                "<p>Do not forward this email. The verify link is private.</p></body></html>";
            // The comparison is ordinal and case-sensitive. "it" and "it-IT" select Italian, while
            // "IT" or "en-US" keep the English text.
            if (cultura.StartsWith("it", StringComparison.Ordinal))
            {
                myMessage.Subject = "Per piacere verifica IL tuo indirizzo email - " + nomeSito;
                myMessage.Body =
                    "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Caro/a " + userNameHtml + ", </p><p>Per verificare il tuo indirizzo di posta, per piacere clicca il seguente link:</p>" +
                    "<p><a href=\"" + verifyUrlHtml + "\" target=\"_blank\">" + verifyUrlHtml + "</a></p>" +
                    "<div>Cordialmente,</div><div>" + nomeSitoHtml + "</div>" +
                    "<p>Non inoltrare questa email : il link di verifica è privato.</p></body></html>";
            }

            // Without this flag the client would show the tags as literal text instead of
            // rendering them.
            myMessage.IsBodyHtml = true;
            smtpCli.EnableSsl = false;
            // Sends synchronously. An SMTP failure is thrown to the caller, since nothing here
            // catches it.
            smtpCli.Send(myMessage);
        }

        /// <summary>
        /// Follows the same steps as SendConfirmationEmail: English text first, replaced by the
        /// Italian text when the culture matches, then a synchronous send.
        /// </summary>
        public static void SendRecoverPasswordEmail(string mailfrom, string mailto, string cultura, string nomeSito, string userName, string verifyUrl)
        {
            SmtpClient smtpCli = new SmtpClient();
            MailMessage myMessage = new MailMessage(mailfrom, mailto);
            string userNameHtml = WebUtility.HtmlEncode(userName);
            string nomeSitoHtml = WebUtility.HtmlEncode(nomeSito);
            string verifyUrlHtml = WebUtility.HtmlEncode(verifyUrl);

            myMessage.Subject = "Password Reset Token - " + nomeSito;
            myMessage.Body =
                "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Dear " + userNameHtml + ", </p><p>Reset password following link:</p>" +
                "<p><a href=\"" + verifyUrlHtml + "\" target=\"_blank\">" + verifyUrlHtml + "</a></p>" +
                "<div>Best regards,</div><div>" + nomeSitoHtml + "</div>" +
                "<p>Do not forward this email. The verify link is private.</p></body></html>";
            // Uses the same ordinal, case-sensitive "it" prefix test, so "it-CH" selects Italian
            // and "It" does not.
            if (cultura.StartsWith("it", StringComparison.Ordinal))
            {
                myMessage.Subject = "Token reimpostazione password - " + nomeSito;
                myMessage.Body =
                    "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Caro/a " + userNameHtml + ", </p><p>Per reimpostare la password, per piacere clicca il seguente link:</p>" +
                    "<p><a href=\"" + verifyUrlHtml + "\" target=\"_blank\">" + verifyUrlHtml + "</a></p>" +
                    "<div>Cordialmente,</div><div>" + nomeSitoHtml + "</div>" +
                    "<p>Non inoltrare questa email : il link di verifica è privato.</p></body></html>";
            }

            myMessage.IsBodyHtml = true;
            smtpCli.EnableSsl = false;
            smtpCli.Send(myMessage);
        }

        /// <summary>
        /// Wraps corpo in a paragraph exactly as given, so it may carry its own markup. Only
        /// userName and nomeSito are encoded. The subject becomes "soggetto - nomeSito".
        /// </summary>
        public static void SendEmailUser(string mailfrom, string mailto, string cultura, string nomeSito, string userName, string soggetto, string corpo)
        {
            SmtpClient smtpCli = new SmtpClient();
            MailMessage myMessage = new MailMessage(mailfrom, mailto);

            myMessage.Subject = soggetto + " - " + nomeSito;
            myMessage.Body =
                "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Dear " + WebUtility.HtmlEncode(userName) + ", </p> <p>" + corpo + "</p>" +
                "<div>Best regards,</div>" + WebUtility.HtmlEncode(nomeSito) + "</body></html>";
            if (cultura.Trim().Length > 0)
            {
                if (cultura.StartsWith("it", StringComparison.Ordinal))
                {

                }
            }

            myMessage.IsBodyHtml = true;
            smtpCli.EnableSsl = false;
            smtpCli.Send(myMessage);

            // These lines are reached only after Send returns without throwing.
            myMessage.Dispose();
            smtpCli.Dispose();
        }

        /// <summary>
        /// Returns an empty string on success. On a send failure it returns the exception message
        /// followed by the collected diagnostic text. All parameters after corpo are optional.
        /// </summary>
        public static string SendEmail(string mailfrom, string mailto, string nomeSito, string soggetto, string corpo, string cssPath = "", string serverSmtp = "", int portaServer = 0, string utenteSmtp = "", string pwdSmtp = "", string dominioSmtp = "", string cultura = "")
        {
            SmtpClient smtpCli;
            string invioMail = "";

            // A server name made only of whitespace counts as empty and leads to the default
            // client.
            if (serverSmtp.Trim().Length > 0)
            {
                smtpCli = new SmtpClient(serverSmtp, portaServer);
            }
            else
            {
                //usa il client smtp di default (da webconfig)
                smtpCli = new SmtpClient();
            }
            //info per debugging error log
            invioMail = invioMail + smtpCli.ToString();

            // Providing a user name turns on SSL and attaches the credentials. Without one, the
            // connection stays unencrypted and unauthenticated.
            if (utenteSmtp.Trim().Length > 0)
            {
                NetworkCredential credentials = new NetworkCredential(utenteSmtp, pwdSmtp);
                invioMail = invioMail + Environment.NewLine + "autenticazione " + utenteSmtp + " - " + dominioSmtp;
                smtpCli.Credentials = credentials;
                smtpCli.EnableSsl = true;
            }
            else
            {
                smtpCli.EnableSsl = false;
            }
            // The MailMessage constructor runs outside the try block. A malformed sender or
            // recipient address therefore throws to the caller instead of coming back as returned
            // text.
            MailMessage myMessage = new MailMessage(mailfrom, mailto);
            invioMail = invioMail + Environment.NewLine + "mittente " + mailfrom.ToString();
            invioMail = invioMail + Environment.NewLine + "destinatario " + mailto.ToString();

            // For example, soggetto "Report" and nomeSito "Shop" give the subject "Report -
            // [Shop]".
            myMessage.Subject = soggetto + " - " + "[" + nomeSito + "]";
            myMessage.Body = "<html><head><meta content=\"text/html; charset=utf-8\" />";
            //codice css da aggiungere se passato il path
            if (cssPath.Trim().Length > 0)
            {
                // GetCss also runs outside the try block, so a missing or unreadable CSS file
                // throws instead of being returned as text.
                myMessage.Body = myMessage.Body + "<style type=\"text/css\">" + GetCss(cssPath) + "</style>";
            }

            // Inserts corpo unencoded inside a paragraph, completing the head and body around it.
            myMessage.Body = myMessage.Body + "</head><body> <p>" + corpo + "</p></body></html>";

            myMessage.IsBodyHtml = true;

            // Only the send itself is guarded. Exceptions it raises are turned into the returned
            // string.
            try
            {
                smtpCli.Send(myMessage);
                return "";
            }
            catch (Exception err)
            {
                // A refused connection, for example, yields the exception message, a space, then
                // the client description, the authentication line if any, and the sender and
                // recipient lines.
                return err.Message.ToString() + " " + invioMail;
            }
        }

        /// <summary>
        /// Reads the file line by line and rejoins the lines with Environment.NewLine, adding one
        /// after the last line as well. An empty file yields "". A relative path is resolved
        /// against the process's current directory.
        /// </summary>
        public static string GetCss(string pathFilecss)
        {
            StringBuilder sb = new StringBuilder();

            using (StreamReader sr = new StreamReader(pathFilecss))
            {
                string linea;
                while ((linea = sr.ReadLine()) != null)
                {
                    sb.AppendLine(linea);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Greets the recipient by email address, since no name is passed in. UtenteCheInvita names
        /// the person who sends the suggestion.
        /// </summary>
        public static void SendInvitationEmail(string mailfrom, string mailto, string cultura, string nomeSito, string verifyUrl, string UtenteCheInvita)
        {
            SmtpClient smtpCli = new SmtpClient();
            MailMessage myMessage = new MailMessage(mailfrom, mailto);

            // The recipient address appears in the body, so it is encoded like the other embedded
            // values.
            string mailtoHtml = WebUtility.HtmlEncode(mailto);
            string utenteHtml = WebUtility.HtmlEncode(UtenteCheInvita);
            string nomeSitoHtml = WebUtility.HtmlEncode(nomeSito);
            string verifyUrlHtml = WebUtility.HtmlEncode(verifyUrl);

            myMessage.Subject = "I suggest you use " + nomeSito;
            myMessage.Body =
                "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Dear " + mailtoHtml + ", " + utenteHtml + " suggests to you to use " + nomeSitoHtml + "</p>" +
                "<p>Please click the following link:</p>" +
                "<p><a href=\"" + verifyUrlHtml + "\" target=\"_blank\">" + verifyUrlHtml + "</a></p>" +
                "<div>Best regards,</div><div>" + nomeSitoHtml + "</div>" +
                "<p>Do not forward this email. The verify link is private.</p></body></html>";
            // Italian is chosen only for an ordinal, case-sensitive "it" prefix. Any other culture
            // keeps the English text built above.
            if (cultura.StartsWith("it", StringComparison.Ordinal))
            {
                myMessage.Subject = "Ti suggerisco di usare " + nomeSito;
                myMessage.Body =
                    "<html><head><meta content=\"text/html; charset=utf-8\" /></head><body><p>Caro/a " + mailtoHtml + ", </p>" + utenteHtml + " ti consiglia di usare " + nomeSitoHtml + "</p>" +
                    "<p>Per piacere clicca il seguente link:</p>" +
                    "<p><a href=\"" + verifyUrlHtml + "\" target=\"_blank\">" + verifyUrlHtml + "</a></p>" +
                    "<div>Cordialmente,</div><div>" + nomeSitoHtml + "</div>" +
                    "<p>Non inoltrare questa email : il link di verifica è privato.</p></body></html>";
            }

            myMessage.IsBodyHtml = true;
            smtpCli.EnableSsl = false;
            // Sends synchronously through the configured default server, and a failure propagates
            // to the caller.
            smtpCli.Send(myMessage);
        }
    }
}
