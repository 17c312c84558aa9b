/*
 * Turns the program's Mail items into EML files through Aspose.Email and maps MailBee or Chilkat
 * messages back into Mail items. convertEmailItemToEml copies a Mail's fields into a MailMessage.
 * It calls itself for each embedded mail, writing that mail to a temporary EML that is attached
 * and queued in m_tempPathAttachment. The outermost call (isRecursive 0) then deletes the queued
 * files through release_attachment_Data. The embedded-mail mappers swap m_objMail for a fresh
 * Mail, call CreateSysMailUsingMailBee, take the result and restore the parent. The RTF helpers
 * turn an RTF body into HTML with Itenso.Rtf.
 */
#region USING

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email;
using Itenso.Rtf;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Converter.Image;
using Itenso.Rtf.Support;
using log4net;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
#endregion // USING

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// The part of MailManipulator that both halves share: its state, the EML writer and the helpers.
    /// </summary>
    public partial class MailManipulator
    {
        #region Members

        private static readonly ILog m_objLogFile = LogManager.GetLogger(typeof(MailManipulator));

        /// <summary>
        /// The mail that MailHeaderPropertiesMapping fills.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail m_objMail;

        /// <summary>
        /// Called with each attachment that MailHeaderPropertiesMapping maps.
        /// </summary>
        public Action<TORTEZA.SysMessagingItems.Attachment> m_attachmentMapped;

        /// <summary>
        /// Temporary files written for attachments; deleted after each conversion.
        /// </summary>
        private readonly List<string> m_tempPathAttachment = new List<string>();

        #endregion // Members

        public MailManipulator()
        {
            // Starting with an empty Mail matters because MailHeaderPropertiesMappingUsingChilkat
            // reads m_objMail.m_objMailID, and GetEmbededMailProperties saves and restores
            // whatever m_objMail holds.
            m_objMail = new TORTEZA.SysMessagingItems.Mail();
        }

        #region ConvertEmailToEML

        /// <summary>
        /// Writes the mail as an EML file: headers, sender, recipients, subject, dates, body and attachments
        /// (an embedded mail as an attached EML). isRecursive is not 0 for an embedded mail.
        /// </summary>
        public bool convertEmailItemToEml(ref TORTEZA.SysMessagingItems.Mail p_emailItem, string p_emlFilePath, string p_tempFolderPath, int isRecursive)
        {
            // Stays false unless every step up to Save succeeds; an exception in the body is
            // logged rather than thrown.
            bool boolResult = false;
            MailMessage createEML = null;
            try
            {
                createEML = new MailMessage();

                // DateTime.MinValue marks an unset time, so the sent time is preferred and the
                // received time is the fallback; with neither, Date is not assigned.
                if (p_emailItem.SentOn != DateTime.MinValue)
                    createEML.Date = p_emailItem.SentOn;
                else if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                    createEML.Date = p_emailItem.ReceivedDateTime;

                // The parsed headers are stored back on the item through the out argument, so the
                // caller's Mail keeps them. Content-Type is left out (false) because the body and
                // attachments built below decide the MIME type. The headers are added before
                // MessageId, From and Subject are set.
                if (!string.IsNullOrEmpty(p_emailItem.TransportMessageHeader))
                {
                    getInternetHeaderProps(p_emailItem.TransportMessageHeader, out p_emailItem.m_dictInternetHeaderProps, false);
                    addDictValuesToMsgHeader(p_emailItem.m_dictInternetHeaderProps, ref createEML, false);
                }
                if (!string.IsNullOrEmpty(p_emailItem.InternetMessageID))
                    createEML.MessageId = p_emailItem.InternetMessageID;

                if (!string.IsNullOrEmpty(p_emailItem.SenderEmailAddress))
                    createEML.From = new MailAddress(p_emailItem.SenderEmailAddress, p_emailItem.SenderName, true);
                addRecipients(createEML.To, p_emailItem.To);
                addRecipients(createEML.CC, p_emailItem.CC);
                addRecipients(createEML.Bcc, p_emailItem.BCC);
                createEML.Subject = p_emailItem.Subject;

                // HTML wins; RTF is converted only when there is no HTML, and a failed conversion
                // yields "", which leaves the mail with a plain body only.
                string strHtmlContent = p_emailItem.HTMLBody;
                if (string.IsNullOrEmpty(strHtmlContent) && !string.IsNullOrEmpty(p_emailItem.RTFBody))
                    strHtmlContent = convertRTF_To_HTML(p_emailItem.RTFBody);
                if (!string.IsNullOrEmpty(strHtmlContent))
                {
                    createEML.HtmlBody = strHtmlContent;
                    createEML.IsBodyHtml = true;
                }
                // BodyPrefix stands in for the plain body only when Body is null or empty.
                createEML.Body = !string.IsNullOrEmpty(p_emailItem.Body) ? p_emailItem.Body : p_emailItem.BodyPrefix;
                // Encoding.GetEncoding throws for a codepage it does not know, which lands in the
                // outer catch and makes the whole conversion return false.
                if (p_emailItem.InternetCodepage > 0)
                    createEML.BodyEncoding = Encoding.GetEncoding(p_emailItem.InternetCodepage);

                // Importance 0 maps to Low and 2 to High; any other value, such as 1, leaves the
                // MailMessage's priority as it is.
                if (p_emailItem.Importance == 0)
                    createEML.Priority = MailPriority.Low;
                else if (p_emailItem.Importance == 2)
                    createEML.Priority = MailPriority.High;

                if (p_emailItem.Attachments != null)
                {
                    foreach (TORTEZA.SysMessagingItems.Attachment att in p_emailItem.Attachments)
                    {
                        // Each attachment has its own try, so one that fails is logged and skipped
                        // while the rest of the mail is still saved.
                        try
                        {
                            Aspose.Email.Attachment newAttachment = null;
                            TORTEZA.SysMessagingItems.Mail tempEmbededMail = att.EmbeddedMessage as TORTEZA.SysMessagingItems.Mail;
                            if (att.IsEmbeded && tempEmbededMail != null)
                            {
                                // The embedded mail is written beside the output EML under a new
                                // GUID name. Passing 1 queues that file for deletion and stops the
                                // inner call from clearing the list. Its name comes from FileName,
                                // or else Subject plus ".eml" with invalid characters removed:
                                // subject "Re: Q?" gives "Re Q.eml".
                                string strAttachmentPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(p_emlFilePath)), Guid.NewGuid() + ".eml");
                                if (convertEmailItemToEml(ref tempEmbededMail, strAttachmentPath, p_tempFolderPath, 1))
                                {
                                    newAttachment = new Aspose.Email.Attachment(strAttachmentPath);
                                    newAttachment.Name = removeInvalidChar(string.IsNullOrEmpty(att.FileName) ? tempEmbededMail.Subject + ".eml" : att.FileName);
                                }
                            }
                            else if (att.AsArray != null)
                            {
                                // Plain attachments are built from their bytes, named by FileName,
                                // or by DisplayName when FileName is empty.
                                newAttachment = new Aspose.Email.Attachment(new MemoryStream(att.AsArray), string.IsNullOrEmpty(att.FileName) ? att.DisplayName : att.FileName);
                                // A hidden attachment with a content ID is marked inline, so the
                                // HTML body can refer to it by that ID instead of listing it as a
                                // file.
                                if (att.Hidden && !string.IsNullOrEmpty(att.ContentID))
                                {
                                    newAttachment.ContentId = att.ContentID;
                                    newAttachment.ContentDisposition.Inline = true;
                                }
                            }
                            // newAttachment is still null when an embedded mail failed to convert
                            // or an attachment has no data; such items are dropped without a log
                            // entry.
                            if (newAttachment != null)
                                createEML.Attachments.Add(newAttachment);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                        }
                    }
                }

                createEML.Save(p_emlFilePath);
                // Only nested calls queue their output; the file the caller asked for is kept.
                if (isRecursive != 0)
                    m_tempPathAttachment.Add(p_emlFilePath);
                boolResult = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                if (createEML != null)
                    createEML.Dispose();
                // Runs on success and failure alike, after Dispose. Every embedded EML written
                // during this conversion is deleted once the outermost call ends, and files queued
                // by earlier calls are deleted with them.
                if (isRecursive == 0)
                    release_attachment_Data();
            }
            return boolResult;
        }

        /// <summary>
        /// Adds each address of a list separated by ';', or else by ','.
        /// </summary>
        private void addRecipients(MailAddressCollection p_objAddresses, string p_strRecipients)
        {
            if (string.IsNullOrEmpty(p_strRecipients))
                return;
            foreach (string strAddress in p_strRecipients.Split(p_strRecipients.Contains(";") ? ';' : ','))
            {
                if (!string.IsNullOrEmpty(strAddress.Trim()))
                    p_objAddresses.Add(new MailAddress(strAddress.Trim(), true));
            }
        }

        /// <summary>
        /// Deletes the temporary attachment files of the conversions done.
        /// </summary>
        public void release_attachment_Data()
        {
            foreach (string strTempPath in m_tempPathAttachment)
            {
                // Each delete has its own try, so a locked file does not stop the others. The list
                // is cleared even when some deletes fail, so those files are not tried again.
                try
                {
                    File.Delete(strTempPath);
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                }
            }
            m_tempPathAttachment.Clear();
        }

        #endregion // ConvertEmailToEML

        #region Headers and names

        /// <summary>
        /// Splits a header block into its fields, each with its values in order; folded lines are joined.
        /// Content-Type is kept only when p_bAddContentType is set.
        /// </summary>
        public void getInternetHeaderProps(string p_strHeader, out Dictionary<string, ArrayList> p_dictInternetHeaderProps, bool p_bAddContentType)
        {
            p_dictInternetHeaderProps = new Dictionary<string, ArrayList>();
            string strKey = null;
            // Line endings are normalized first, so CRLF and bare LF headers split the same way.
            foreach (string strLine in p_strHeader.Replace("\r\n", "\n").Split('\n'))
            {
                // The first empty line ends the header block; any body text after it is never
                // read.
                if (strLine.Length == 0)
                    break;
                // A line starting with a space or tab continues the previous field and is joined
                // to its last value with one space. "Subject: Hello" followed by " world" gives
                // Subject = ["Hello world"]. Such lines are ignored when no field is current.
                if ((strLine[0] == ' ' || strLine[0] == '\t') && strKey != null)
                {
                    ArrayList arrValues = p_dictInternetHeaderProps[strKey];
                    arrValues[arrValues.Count - 1] = (string)arrValues[arrValues.Count - 1] + " " + strLine.Trim();
                    continue;
                }
                int intColon = strLine.IndexOf(':');
                // Lines with no colon, or with the colon first, are skipped without ending the
                // block.
                if (intColon <= 0)
                    continue;
                strKey = strLine.Substring(0, intColon).Trim();
                if (!p_bAddContentType && strKey.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    // Clearing the key also makes the folded continuation lines of the dropped
                    // Content-Type field fall through unused.
                    strKey = null;
                    continue;
                }
                // A repeated field such as Received keeps every value, in order, in one list.
                if (!p_dictInternetHeaderProps.ContainsKey(strKey))
                    p_dictInternetHeaderProps.Add(strKey, new ArrayList());
                p_dictInternetHeaderProps[strKey].Add(strLine.Substring(intColon + 1).Trim());
            }
        }

        /// <summary>
        /// The charset named in HTML or MIME text, lower case; "" if none.
        /// </summary>
        public string getCharSet(string p_strText)
        {
            if (string.IsNullOrEmpty(p_strText))
                return string.Empty;
            // Only the first match counts, and the value may be quoted: a meta tag with
            // charset="UTF-8" gives "utf-8", and "text/plain; charset=ISO-8859-1" gives
            // "iso-8859-1".
            Match objMatch = Regex.Match(p_strText, "charset\\s*=\\s*[\"']?([A-Za-z0-9_.:\\-]+)", RegexOptions.IgnoreCase);
            return objMatch.Success ? objMatch.Groups[1].Value.ToLowerInvariant() : string.Empty;
        }

        /// <summary>
        /// Removes the characters that a file name may not hold on Windows or here.
        /// </summary>
        public string removeInvalidChar(string p_strText)
        {
            if (string.IsNullOrEmpty(p_strText))
                return p_strText;
            // The platform's own invalid characters are merged with the Windows set, so a name is
            // usable on both; control characters also go. "a:b?.txt" becomes "ab.txt".
            char[] arrInvalid = Path.GetInvalidFileNameChars().Concat("\\/:*?\"<>|").ToArray();
            return new string(p_strText.Where(c => !char.IsControl(c) && Array.IndexOf(arrInvalid, c) < 0).ToArray());
        }

        private string RemoveInvalidCharsFromFileName(string p_strFileName)
        {
            return removeInvalidChar(p_strFileName);
        }

        private string MakeAttachmentID(string p_strPrefix, string p_strCounter)
        {
            // ("att", "3") gives "att_3".
            return p_strPrefix + "_" + p_strCounter;
        }

        /// <summary>
        /// Attachment data is read unless the filter excludes every attachment.
        /// </summary>
        private void IsReadAttachMentData(string p_strExtension, ref bool p_blReadData, AttachFilterOptions p_oAttachmentFilter)
        {
            // Only ExcludeAll is consulted, so the extension and ExcludeSpecific never change the
            // result; a null filter means the data is read.
            p_blReadData = p_oAttachmentFilter == null || !p_oAttachmentFilter.ExcludeAll;
        }

        /// <summary>
        /// MD5 of the fields that identify a mail, as hex.
        /// </summary>
        private string GetMD5Value(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            // string.Join turns null fields into empty text. Two mails that agree on subject,
            // sender, To, sent ticks and both bodies get the same hash. The result is 32
            // upper-case hex digits once the dashes are removed.
            string strIdentity = string.Join("|", p_objMail.Subject, p_objMail.SenderEmailAddress, p_objMail.To, p_objMail.SentOn.Ticks, p_objMail.Body, p_objMail.HTMLBody);
            using (MD5 objMD5 = MD5.Create())
                return BitConverter.ToString(objMD5.ComputeHash(Encoding.UTF8.GetBytes(strIdentity))).Replace("-", "");
        }

        /// <summary>
        /// The date of a mail without Date header: its Resent-Date or Delivery-Date; else DateTime.MinValue.
        /// </summary>
        private DateTime GetSenderDate(MailBee.Mime.MailMessage p_objMessage)
        {
            DateTime dtSender;
            // Resent-Date is tried before Delivery-Date; the first one that parses as a date wins.
            foreach (string strHeader in new[] { "Resent-Date", "Delivery-Date" })
            {
                if (DateTime.TryParse(p_objMessage.Headers[strHeader], out dtSender))
                    return dtSender;
            }
            return DateTime.MinValue;
        }

        #endregion // Headers and names

        #region Embedded mails

        /// <summary>
        /// Maps an EML file through Chilkat into m_objMail, when MailBee finds no header in it.
        /// </summary>
        private bool MailHeaderPropertiesMappingUsingChilkat(string p_strEMLFilePath, string p_strFolderPath, string p_strTempPath)
        {
            using (Chilkat.Email objEmail = new Chilkat.Email())
            {
                TORTEZA.SysMessagingItems.Mail objMail;
                // On any failure m_objMail is left untouched and false is returned.
                if (!objEmail.LoadEml(p_strEMLFilePath))
                    return false;
                if (!GetEmbededMailPropertiesUsingChilkat(objEmail, out objMail, null, p_strFolderPath, p_strTempPath))
                    return false;
                // The mapped mail takes over the current mail's id and records its source file
                // before it replaces m_objMail, so callers keep the identity they assigned.
                objMail.m_objMailID = m_objMail.m_objMailID;
                objMail.m_strEMLFilePath = p_strEMLFilePath;
                m_objMail = objMail;
            }
            return true;
        }

        /// <summary>
        /// Maps a message loaded by Chilkat into a new Mail, through MailBee.
        /// </summary>
        private bool GetEmbededMailPropertiesUsingChilkat(Chilkat.Email p_objEmail, out TORTEZA.SysMessagingItems.Mail p_objMail, string p_strMailID, string p_strFolderPath, string p_strTempPath)
        {
            // Chilkat's message is round-tripped through a temporary EML so MailBee can parse it.
            // The file is deleted in finally even when mapping throws; the null parent id leaves
            // the new mail's id at its default.
            string strTempFile = Path.Combine(p_strTempPath, Guid.NewGuid() + ".eml");
            try
            {
                p_objEmail.SaveEml(strTempFile);
                MailBee.Mime.MailMessage objMessage = new MailBee.Mime.MailMessage();
                objMessage.LoadMessage(strTempFile);
                return GetEmbededMailProperties(objMessage, out p_objMail, p_strMailID, p_strFolderPath, p_strTempPath, null, true);
            }
            finally
            {
                File.Delete(strTempFile);
            }
        }

        /// <summary>
        /// Maps a message loaded by MailBee into a new Mail, its id made from the parent mail's.
        /// </summary>
        private bool GetEmbededMailProperties(MailBee.Mime.MailMessage p_objMessage, out TORTEZA.SysMessagingItems.Mail p_objMail, string p_strMailID, string p_strFolderPath, string p_strTempPath, MailID p_objParentID, bool p_blReadData)
        {
            // CreateSysMailUsingMailBee works on m_objMail, so the parent is saved here and
            // restored in finally. That lets embedded mails nest to any depth without losing the
            // outer mail. On an exception p_objMail stays null and false is returned.
            TORTEZA.SysMessagingItems.Mail objParentMail = m_objMail;
            p_objMail = null;
            try
            {
                m_objMail = new TORTEZA.SysMessagingItems.Mail();
                // The embedded mail's id reuses the parent's reader, mailbox and folder ids with
                // p_strMailID as its own part.
                if (p_objParentID != null)
                    m_objMail.m_objMailID = new MailID(p_objParentID.m_objFolderID.m_objMailboxId.m_strReaderID, p_objParentID.m_objFolderID.m_objMailboxId.m_strMailboxID, p_objParentID.m_objFolderID.m_strFolderID, p_strMailID);
                // p_blReadData false becomes ExcludeAll, which IsReadAttachMentData turns into not
                // reading attachment data.
                CreateSysMailUsingMailBee(p_strFolderPath, p_strTempPath, new AttachFilterOptions() { ExcludeAll = !p_blReadData }, p_objMessage);
                p_objMail = m_objMail;
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
            finally
            {
                m_objMail = objParentMail;
            }
        }

        /// <summary>
        /// The attachment that stands for an embedded mail.
        /// </summary>
        private TORTEZA.SysMessagingItems.Attachment GetAttachmentInfoFromEmbededMail(ref TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            // The returned attachment is marked as embedded with an ".eml" extension. It is named
            // by EmbededFileName, shown by the subject and carries the mail's size and attachment
            // id.
            TORTEZA.SysMessagingItems.Attachment objAttachment = new TORTEZA.SysMessagingItems.Attachment();
            objAttachment.FileName = p_objMail.EmbededFileName;
            objAttachment.DisplayName = p_objMail.Subject;
            objAttachment.Extension = ".eml";
            objAttachment.IsEmbeded = true;
            objAttachment.FileSize = (int)p_objMail.Size;
            objAttachment.Attachment_ID = p_objMail.Attachment_ID;
            return objAttachment;
        }

        #endregion // Embedded mails

        #region RTF

        private IRtfGroup ParseRtf(string p_strRtf)
        {
            return RtfParserTool.Parse(p_strRtf);
        }

        private IRtfDocument InterpretRtf(IRtfGroup p_objRtfGroup, IRtfVisualImageAdapter p_objImageAdapter)
        {
            return RtfInterpreterTool.BuildDoc(p_objRtfGroup);
        }

        private string ConvertHtml(IRtfDocument p_objRtfDocument, IRtfVisualImageAdapter p_objImageAdapter)
        {
            return new RtfHtmlConverter(p_objRtfDocument, new RtfHtmlConvertSettings(p_objImageAdapter)).Convert();
        }

        /// <summary>
        /// RTF text as HTML; "" when it can't be converted.
        /// </summary>
        public string convertRTF_To_HTML(string p_strRtf)
        {
            try
            {
                // The pipeline is parse, then interpret, then HTML. Any exception is logged and
                // gives "", which convertEmailItemToEml treats as "no HTML body".
                ProgramSettings programSettings = new ProgramSettings();
                RtfVisualImageAdapter imageAdapter = new RtfVisualImageAdapter(programSettings.ImageFileNamePattern, programSettings.ImageFormat);
                return ConvertHtml(InterpretRtf(ParseRtf(p_strRtf), imageAdapter), imageAdapter);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return string.Empty;
            }
        }

        #endregion // RTF
    }

    /// <summary>
    /// How pictures of an RTF body are named and stored.
    /// </summary>
    internal sealed class ProgramSettings
    {
        /// <summary>
        /// Pictures found in an RTF body are named through this two-placeholder pattern and stored
        /// as JPEG.
        /// </summary>
        public string ImageFileNamePattern { get { return "{0}{1}"; } }
        public System.Drawing.Imaging.ImageFormat ImageFormat { get { return System.Drawing.Imaging.ImageFormat.Jpeg; } }
    }
}
