/*
 * Maps email files into the application's Mail objects. EML files go through
 * MailHeaderPropertiesMapping, which loads them with MailBee. It then either fills the shared
 * m_objMail field through CreateSysMailUsingMailBee or, when the parsed message lacks both
 * identifying headers or lacks both To and From, hands the file to the Chilkat-based mapping
 * instead. MSG files go through MailHeaderPropertyMapping_MSG, which loads them with Aspose and
 * lets setMailProperty fill a Mail passed by reference; setMailProperty calls back into
 * MailHeaderPropertyMapping_MSG for each embedded .msg attachment, so nested messages are mapped
 * recursively. IsInlineAttachment decides, per body format, which MSG attachments are inline body
 * content. Most failures are caught and logged or ignored, so callers get a partly mapped Mail
 * instead of an exception.
 */
#region Namespace Inclusions

using System;
using System.IO;
using log4net;
using System.Collections;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using Itenso.Rtf.Parser;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Support;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
using Itenso.Rtf.Converter.Html;
using System.Text;
using System.Diagnostics;

#endregion Namespace Inclusions

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        /// <summary>
        /// The mapped result goes into the shared m_objMail field, not the return value. The method
        /// returns false for a null or empty path, a missing file, or an exception while loading or
        /// inspecting the message. When the Chilkat fallback is taken, that method's result is
        /// returned directly.
        /// </summary>
        public bool MailHeaderPropertiesMapping(string p_strEMLFilePath, string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter)
        {
            MailBee.Mime.MailMessage objMessage = null;
            bool blMapped = false;
            if (string.IsNullOrEmpty(p_strEMLFilePath))
                return false;
            if (File.Exists(p_strEMLFilePath))
            {
                try
                {
                    objMessage = new MailBee.Mime.MailMessage();
                    bool status = objMessage.LoadMessage(p_strEMLFilePath);
                    // The path is stored before mapping because the charset fallback in
                    // CreateSysMailUsingMailBee re-reads the raw file through m_strEMLFilePath
                    // when the declared charset is unknown.
                    if (m_objMail != null)
                        m_objMail.m_strEMLFilePath = p_strEMLFilePath;

                    // A parse counts as unusable when there is neither a Message-ID nor a raw
                    // header, or when there are no To recipients and no From text. For example, a
                    // message with a Message-ID but an empty To list and an empty From string
                    // still goes to Chilkat.
                    if ((string.IsNullOrEmpty(objMessage.MessageID) && string.IsNullOrEmpty(objMessage.RawHeader)) || ((objMessage.To == null || objMessage.To.Count == 0) && (objMessage.From == null || string.IsNullOrEmpty(objMessage.From.AsString))))
                    {
                        // Disposed here because the early return skips the cleanup after the try
                        // block.
                        objMessage.Dispose();
                        return MailHeaderPropertiesMappingUsingChilkat(p_strEMLFilePath, p_strFolderPath, p_strTempPath);
                    }
                    else
                       CreateSysMailUsingMailBee(p_strFolderPath, p_strTempPath, p_oAttachmentFilter, objMessage);
                    // CreateSysMailUsingMailBee catches its own exceptions, so reaching this line
                    // means mapping was attempted, not that every field was filled.
                    blMapped = true;
                }
                catch (Exception exMailHeaderMapping)
                {
					m_objLogFile.Error(exMailHeaderMapping.Message + "\n" + exMailHeaderMapping.StackTrace);
                }
                // Runs after both a normal finish and a caught exception, releasing the MailBee
                // message held by this method.
                if (objMessage != null)
                    objMessage.Dispose();
                objMessage = null;
            }
            else
            {
                // A missing file is only logged at info level, and the method then returns false.
                m_objLogFile.Info("File does not Exists.");
            }
            return blMapped;
        }

        //Mapping .MSG Files using Aspose Library
        public bool MailHeaderPropertyMapping_MSG(string p_strMSGFilePath, string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter, ref Mail pMail)
        {
            // Returns true once the message has loaded and setMailProperty has been reached.
            // setMailProperty logs its own errors, so a partly mapped message still returns true.
            // pMail is filled in place, and a new Mail is created there when the caller passes
            // null.
            bool msgFlag = false;
            Aspose.Email.Mapi.MapiMessage mail = null;
            string destPath = null;
            try
            {
                // Paths longer than 259 characters exceed the classic Windows path limit. Such a
                // file is first copied under a GUID name into the temp folder and loaded from that
                // copy instead.
                if (p_strMSGFilePath.Length > 259)
                    try
                    {
                        destPath = Path.Combine(p_strTempPath, Guid.NewGuid().ToString() + ".msg");
                        File.Copy(p_strMSGFilePath, destPath);
                        mail = Aspose.Email.Mapi.MapiMessage.FromFile(destPath);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                        // A failed copy or load returns false at once; the finally block still
                        // runs and deletes any copy that was made.
                        return false;
                    }
                else
                    mail = Aspose.Email.Mapi.MapiMessage.FromFile(p_strMSGFilePath);

                setMailProperty(mail, p_strFolderPath, p_strTempPath, p_oAttachmentFilter, ref pMail);

                msgFlag = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                // Always runs, so the Aspose message is disposed and the temporary copy removed
                // whether mapping succeeded, failed or returned early.
                if (mail != null)
                    mail.Dispose();
                if (destPath != null)
                    File.Delete(destPath);
            }

            return msgFlag;
        }

        //Mapping .MSG Files using Aspose Library 
        private void setMailProperty(Aspose.Email.Mapi.MapiMessage p_asposeMailObj, string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter, ref Mail pMail)
        {
            // Each group of properties is read in its own try block. A property that Aspose cannot
            // read then leaves only that group unset, and mapping continues with the next group.
            Attachment objAttachment = null;
            try
            {
                // A caller may pass null, and a fresh Mail is then created and handed back through
                // the ref parameter. The embedded .msg path below passes a Mail it has already
                // created.
                if (pMail == null)
                    pMail = new Mail();
                pMail.FolderPath = p_strFolderPath;
                try
                {
                    pMail.Subject = p_asposeMailObj.Subject;
                    pMail.ConversationTopic = p_asposeMailObj.ConversationTopic;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }

                try
                {
                    pMail.SentOn = p_asposeMailObj.ClientSubmitTime.ToLocalTime();
                    pMail.ReceivedDateTime = p_asposeMailObj.DeliveryTime.ToLocalTime();

                    // A year of 1 is treated as a missing date, so each missing date borrows the
                    // other one. For example, a message with a submit time but no delivery time
                    // gets the submit time as its received time. When both are missing, both stay
                    // at year 1.
                    if (pMail.ReceivedDateTime.Year == 1)
                    {
                        pMail.ReceivedDateTime = p_asposeMailObj.ClientSubmitTime.ToLocalTime();
                    }
                    if (pMail.SentOn.Year == 1)
                    {
                        pMail.SentOn = p_asposeMailObj.DeliveryTime.ToLocalTime();
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }

                try
                {
                    // BodyFormat keeps the numeric enum value. Only the body property that matches
                    // that format is copied, so the other two body fields keep whatever they
                    // already held.
                    pMail.BodyFormat = Convert.ToInt32(p_asposeMailObj.BodyType);

                    if (p_asposeMailObj.BodyType == Aspose.Email.Mapi.BodyContentType.PlainText)
                    {
                        pMail.Body = p_asposeMailObj.Body;
                    }
                    if (p_asposeMailObj.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
                    {
                        pMail.HTMLBody = p_asposeMailObj.BodyHtml;
                    }
                    if (p_asposeMailObj.BodyType == Aspose.Email.Mapi.BodyContentType.Rtf)
                    {
                        pMail.RTFBody = p_asposeMailObj.BodyRtf;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }

                try
                {
                    // The display strings are taken as Aspose supplies them and are not split into
                    // individual addresses.
                    pMail.To = p_asposeMailObj.DisplayTo;
                    pMail.CC = p_asposeMailObj.DisplayCc;
                    pMail.BCC = p_asposeMailObj.DisplayBcc;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }

                try
                {
                    pMail.SenderEmailAddress = p_asposeMailObj.SenderEmailAddress;
                    pMail.SenderName = p_asposeMailObj.SenderName;
                    pMail.SenderEmailType = p_asposeMailObj.SenderAddressType;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                // AttachmentCount counts every attachment in the message, including any whose
                // mapping later throws and which is therefore absent from the Attachments list.
                pMail.AttachmentCount = p_asposeMailObj.Attachments.Count;

                if (p_asposeMailObj.Attachments != null)
                {
                    // attCount advances only after an attachment has been added. IDs therefore
                    // stay consecutive across the list: with three attachments where the second
                    // throws, the added ones get IDs 0 and 1.
                    int attCount = 0;
                    pMail.Attachments = new ArrayList();

                    foreach (var att in p_asposeMailObj.Attachments)
                    {
                        try
                        {
                            objAttachment = new Attachment();
                            try
                            {
                                // The long file name is preferred over the short one. If both are
                                // empty, FileName stays unset and the extension step below has
                                // nothing to derive from.
                                if (!string.IsNullOrEmpty(att.LongFileName))
                                {
                                    objAttachment.FileName = att.LongFileName;
                                }
                                else if (!string.IsNullOrEmpty(att.FileName))
                                {
                                    objAttachment.FileName = att.FileName;
                                }
                                if (!string.IsNullOrEmpty(att.DisplayName))
                                    objAttachment.DisplayName = att.DisplayName;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                            }

                            try
                            {
                                // The extension Aspose reports takes precedence. Otherwise it is
                                // derived from the chosen file name, so "report.final.pdf" gives
                                // ".pdf".
                                if (string.IsNullOrEmpty(att.Extension))
                                {
                                    if (!string.IsNullOrEmpty(objAttachment.FileName))
                                    {
                                        objAttachment.Extension = Path.GetExtension(objAttachment.FileName);
                                    }
                                }
                                else
                                    objAttachment.Extension = att.Extension;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                            }

                            // Attachments whose extension is .eml or .msg, compared
                            // case-insensitively, are marked hidden and embedded and are parsed
                            // into an EmbeddedMessage. Every other attachment keeps its binary
                            // data instead.
                            if (!string.IsNullOrEmpty(objAttachment.Extension) && (objAttachment.Extension.ToLower().Equals(".eml") || objAttachment.Extension.ToLower().Equals(".msg")))
                            {
                                try
                                {
                                    objAttachment.Hidden = true;
                                    objAttachment.IsEmbeded = true;
                                    objAttachment.FileNameLong = att.LongFileName;
                                    // The ID combines the parent's reader, mailbox, folder and
                                    // mail IDs with the running attCount. pMail.m_objMail_ID and
                                    // its nested IDs must therefore be set before this call.
                                    objAttachment.Attachment_ID = new AttachmentID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID, pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID, pMail.m_objMail_ID.m_objFolderID.m_strFolderID, pMail.m_objMail_ID.m_strMailID, attCount.ToString());
                                    // Only the file-name part of att.FileName is kept, so the copy
                                    // is saved directly in the temp folder. It is deleted at the
                                    // end of this iteration, before the next attachment is saved.
                                    objAttachment.Attachment_Path = Path.Combine(p_strTempPath, Path.GetFileName(att.FileName));
                                    att.Save(objAttachment.Attachment_Path);
                                    // The size is measured from the saved file and cast to int.
                                    objAttachment.FileSize = (int)new FileInfo(objAttachment.Attachment_Path).Length;

                                    // With ExcludeAll set, the embedded message is not parsed. The
                                    // attachment is still listed, but without an embedded Mail.
                                    if (p_oAttachmentFilter != null && p_oAttachmentFilter.ExcludeAll)
                                        objAttachment.EmbeddedMessage = null;
                                    else
                                    {
                                        //Adding eml embedded mail attachments
                                        if (objAttachment.Extension.ToLower().Equals(".eml"))
                                        {
                                            // Embedded .eml content is loaded with Chilkat from
                                            // the saved temp copy rather than with Aspose.
                                            Chilkat.Email objEmail = new Chilkat.Email();
                                            Mail objEmbededMail = new Mail();
                                            objEmail.LoadEml(objAttachment.Attachment_Path);
                                            objEmbededMail.m_objMailID = new MailID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID, pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID, pMail.m_objMail_ID.m_objFolderID.m_strFolderID, Guid.NewGuid().ToString());
                                            // The embedded mail is mapped with a null attachment
                                            // ID and the same folder and temp paths as the parent.
                                            GetEmbededMailPropertiesUsingChilkat(objEmail, out objEmbededMail, null, p_strFolderPath, p_strTempPath);

                                            objAttachment.EmbeddedMessage = objEmbededMail;

                                            // The Chilkat object is released before the saved .eml
                                            // file is deleted at the end of the iteration.
                                            objEmail.Dispose();
                                            objEmail = null;
                                            objEmbededMail = null;
                                        }
                                        else if (objAttachment.Extension.ToLower().Equals(".msg"))
                                        {
                                            Mail objEbededMail = null;
                                            try
                                            {
                                                //Recursive embedded message mapping
                                                objEbededMail = new Mail();
                                                //Need to create new Mailid
                                                objEbededMail.m_objMailID = new MailID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID, pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID, pMail.m_objMail_ID.m_objFolderID.m_strFolderID, Guid.NewGuid().ToString());

                                                // This is the recursion step. The saved .msg goes
                                                // back through MailHeaderPropertyMapping_MSG, which
                                                // loads it with Aspose and calls setMailProperty on
                                                // objEbededMail, so messages nested at any depth are
                                                // mapped the same way. If the inner load fails,
                                                // objEbededMail is still attached with only its
                                                // MailID set.
                                                this.MailHeaderPropertyMapping_MSG(objAttachment.Attachment_Path, p_strFolderPath, p_strTempPath, p_oAttachmentFilter, ref objEbededMail);
                                                objAttachment.EmbeddedMessage = objEbededMail;
                                            }
                                            catch (Exception ex)
                                            {
                                                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                                            }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                                }
                            }
                            else
                            {
                                // Ordinary attachments keep their bytes in AsArray. They are also
                                // saved to a temp file, which is used to measure FileSize and is
                                // deleted at the end of the iteration.
                                objAttachment.AsArray = att.BinaryData;
                                objAttachment.FileNameLong = att.LongFileName;
                                objAttachment.Attachment_ID = new AttachmentID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID, pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID, pMail.m_objMail_ID.m_objFolderID.m_strFolderID, pMail.m_objMail_ID.m_strMailID, attCount.ToString());
                                objAttachment.Attachment_Path = Path.Combine(p_strTempPath, Path.GetFileName(att.FileName));
                                att.Save(objAttachment.Attachment_Path);
                                // Inline detection depends on the parent's body format. Inline
                                // parts are hidden and keep their wide-string content ID.
                                if(IsInlineAttachment(att, p_asposeMailObj.BodyType))
                                {
                                    objAttachment.Hidden = true;
                                    objAttachment.ContentID = att.GetPropertyString(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W);
                                }
                                objAttachment.FileSize = (int)new FileInfo(objAttachment.Attachment_Path).Length;
                            }
                            // The attachment is added before its temp copy is deleted, so a failed
                            // delete still leaves it in the list.
                            pMail.Attachments.Add(objAttachment);
                            attCount++;
                            // Runs for both branches, so a temp copy outlives its iteration only
                            // when an earlier exception skipped this step.
                            if (File.Exists(objAttachment.Attachment_Path))
                                File.Delete(objAttachment.Attachment_Path);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                        }
                    }
                }

                try
                {
                    // When the property is empty, the Message-ID is read from the parsed header
                    // collection instead.
                    pMail.InternetMessageID = p_asposeMailObj.InternetMessageId;
                    // Every message mapped here is typed as a mail item, whatever its MAPI message
                    // class.
                    pMail.m_objIPMClassType = IPMClassType.Mail;
                    pMail.TransportMessageHeader = p_asposeMailObj.TransportMessageHeaders;
                    if (string.IsNullOrEmpty(pMail.InternetMessageID))
                    {
                        pMail.InternetMessageID = Convert.ToString(p_asposeMailObj.Headers["Message-ID"]);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers the steps that have no handler of their own, such as the
                // attachment count and the creation of the attachment list.
                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Decides from MAPI properties whether an attachment is part of the body rather than a
        /// separate file. Plain-text bodies never have inline parts. HTML bodies use attach flags,
        /// content IDs, content locations and the content disposition. RTF bodies use the attach
        /// method. Any other body format throws ArgumentOutOfRangeException, which the
        /// per-attachment catch in setMailProperty turns into a logged error and a skipped
        /// attachment.
        /// </summary>
        private bool IsInlineAttachment(Aspose.Email.Mapi.MapiAttachment att, Aspose.Email.Mapi.BodyContentType messageBodyType)
        {
            // These property tags are declared here as raw tag values; the _W names mark the
            // wide-string variants.
            const long PR_ATTACH_FLAGS = 0x37140003;
            const long PR_ATTACH_CONTENT_LOCATION = 0x3713001E;
            const long PR_ATTACH_CONTENT_LOCATION_W = 0x3713001F;
            const long PR_ATTACHMENT_CONTENT_DISPOSITION = 0x3716001E;
            const long PR_ATTACHMENT_CONTENT_DISPOSITION_W = 0x3716001F;

            switch (messageBodyType)
            {
                case Aspose.Email.Mapi.BodyContentType.PlainText:
                    {
                        // plain text messages cannot have inline attachments
                        return false;
                    }

                case Aspose.Email.Mapi.BodyContentType.Html:
                    {
                        // When flags are present and bit value 4 or 1 is set, only the content ID
                        // and content location are checked. An attachment with such a flag but
                        // neither property is not inline, and its disposition is not consulted.
                        // Otherwise the content disposition alone decides.
                        if (att.Properties.Contains(PR_ATTACH_FLAGS))
                        {
                            var flags = att.GetPropertyLong(PR_ATTACH_FLAGS);
                            if ((flags != null && ((flags & 0x4) == 0x4)) || (flags != null && ((flags & 0x1) == 0x1)))
                            {
                                // http://msdn.microsoft.com/en-us/library/cc765780.aspx
                                // Whenever a message with at least one inline attachment is saved, Outlook will set PR_ATTACH_FLAGS to four; if there are no inline attachments PR_ATTACH_FLAGS will be set to one.
                                if (att.Properties.Contains(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID) || att.Properties.Contains(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                                {
                                    return true;
                                }
                                else if (att.Properties.Contains(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID) || att.Properties.Contains(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                                {
                                    return true;
                                }
                                else if (att.Properties.Contains(PR_ATTACH_CONTENT_LOCATION) || att.Properties.Contains(PR_ATTACH_CONTENT_LOCATION_W))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // The comparison is exact and case-sensitive, so a disposition of
                                // "Inline" is not treated as inline.
                                if (att.Properties.Contains(PR_ATTACHMENT_CONTENT_DISPOSITION) && att.GetPropertyString(PR_ATTACHMENT_CONTENT_DISPOSITION) == "inline")
                                {
                                    return true;
                                }
                                else if (att.Properties.Contains(PR_ATTACHMENT_CONTENT_DISPOSITION_W) && att.GetPropertyString(PR_ATTACHMENT_CONTENT_DISPOSITION_W) == "inline")
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            // Without any attach flags, a content disposition of "inline" in
                            // either string form is the only thing that marks an HTML attachment
                            // as inline.
                            if (att.Properties.Contains(PR_ATTACHMENT_CONTENT_DISPOSITION) && att.GetPropertyString(PR_ATTACHMENT_CONTENT_DISPOSITION) == "inline")
                            {
                                return true;
                            }
                            else if (att.Properties.Contains(PR_ATTACHMENT_CONTENT_DISPOSITION_W) && att.GetPropertyString(PR_ATTACHMENT_CONTENT_DISPOSITION_W) == "inline")
                            {
                                return true;
                            }
                        }

                        // Reached when none of the HTML checks matched.
                        return false;
                    }

                case Aspose.Email.Mapi.BodyContentType.Rtf:
                    {
                        // some emails contain attachments that are meant to split rtf content inside the email body

                        // An embedded Message object that is part of an RTF-formatted message body has a PR_ATTACH_METHOD value of ATTACH_OLE. 
                        // http://msdn.microsoft.com/en-us/library/office/cc842298.aspx

                        if (att.Properties.Contains(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_METHOD))
                        {
                            var attachMethod = att.GetPropertyLong(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_METHOD);
                            // Only an attach method of 6 marks an RTF attachment as inline. Any
                            // other method, or a missing property, returns false.
                            if (attachMethod != null && attachMethod == 6)
                            {
                                return true;
                            }
                        }

                        return false;
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }

            }
        }

        /// <summary>
        /// Fills the shared m_objMail from a MailBee message: dates, headers, recipients, bodies,
        /// charset, sender, importance, mailer and attachments. It then computes the MD5 and
        /// disposes the MailBee message. m_objMail must already exist with its MailID set, because
        /// attachment IDs are derived from it. An exception in a step without its own handler ends
        /// mapping at that point and is logged.
        /// </summary>
        private void CreateSysMailUsingMailBee(string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter, MailBee.Mime.MailMessage f_objMail)
        {
            string strSenderEmailAddress = string.Empty;
            string strEmailAddress = string.Empty;
            Encoding objEncoding = null;
            try
            {
                m_objMail.m_strFolderPath = p_strFolderPath;
                m_objMail.Size = f_objMail.Size;

                // When Date is missing, SentOn falls back to DateSent, then DateReceived, then
                // GetSenderDate, and the creation, modification and received times all copy that
                // result. Otherwise all four take Date.
                if (f_objMail.Date == DateTime.MinValue)
                {
					if (f_objMail.DateSent != DateTime.MinValue)
                        m_objMail.SentOn = f_objMail.DateSent;
                    else
                    {
						if (f_objMail.DateReceived != DateTime.MinValue)
                        {
                            m_objMail.SentOn = f_objMail.DateReceived;
                        }
                    }
                    // GetSenderDate is consulted only when SentOn is still DateTime.MinValue at
                    // this point.
                    if (m_objMail.SentOn == DateTime.MinValue)
                        m_objMail.SentOn = GetSenderDate(f_objMail);
                    m_objMail.CreationTime = m_objMail.SentOn;
                    m_objMail.LastModificationTime = m_objMail.SentOn;
                    m_objMail.ReceivedDateTime = m_objMail.SentOn;
                }
                else
                {
                    m_objMail.CreationTime = f_objMail.Date;
                    m_objMail.SentOn = f_objMail.Date;
                    m_objMail.LastModificationTime = f_objMail.Date;
                    m_objMail.ReceivedDateTime = f_objMail.Date;
                }
                if (f_objMail.RawHeader != null)
                    m_objMail.TransportMessageHeader = f_objMail.RawHeader;
                if (f_objMail.MessageID != null)
                    m_objMail.InternetMessageID = f_objMail.MessageID;
                strSenderEmailAddress = strEmailAddress = string.Empty;
                if (f_objMail.To != null)
                {
                    m_objMail.To = f_objMail.To.ToString();
                }

                strSenderEmailAddress = strEmailAddress = string.Empty;
                if (f_objMail.Cc != null)
                {
                    m_objMail.CC = f_objMail.Cc.ToString();
                }

                strSenderEmailAddress = strEmailAddress = string.Empty;
                if (f_objMail.Bcc != null)
                {
                    // When the Bcc collection renders empty and holds no entries, the raw Bcc
                    // header text is used instead. When it renders empty but has entries, BCC is
                    // left as it was.
                    if (!string.IsNullOrEmpty(f_objMail.Bcc.ToString()))
                        m_objMail.BCC = f_objMail.Bcc.ToString();
                    else if (f_objMail.Bcc.Count == 0)
                        m_objMail.BCC = f_objMail.Headers["Bcc"];
                }

                strSenderEmailAddress = strEmailAddress = string.Empty;
                if (f_objMail.ReplyTo != null)
                {
                    // Reply-To keeps only the address part of each entry, joined by ", ". For
                    // example, two entries with addresses A and B give "A, B". Entries with an
                    // empty address add nothing.
                    for (int cntReplyTo = 0; cntReplyTo < f_objMail.ReplyTo.Count; cntReplyTo++)
                    {
                        strEmailAddress = f_objMail.ReplyTo[cntReplyTo].Email;
                        if (!string.IsNullOrEmpty(strEmailAddress))
                        {
                            strSenderEmailAddress = strSenderEmailAddress + strEmailAddress;
                            if ((cntReplyTo + 1) < f_objMail.ReplyTo.Count)
                                strSenderEmailAddress += ", ";
                        }
                    }
                    m_objMail.ReplyTo = strSenderEmailAddress;
                }

                // Both the plain and the HTML body are copied, unlike the MSG path, which keeps
                // only the body that matches its format.
                m_objMail.Body = f_objMail.BodyPlainText;

                m_objMail.HTMLBody = f_objMail.BodyHtmlText;

                // The declared charset sets InternetCodepage. If .NET does not recognise it, the
                // charset is taken from the HTML body, or else from the raw EML file read through
                // m_strEMLFilePath and cleaned by removeInvalidChar. If that also fails, the error
                // is logged and InternetCodepage keeps its previous value.
                if (!string.IsNullOrEmpty(f_objMail.Charset))
                {
                    try
                    {
                        objEncoding = System.Text.Encoding.GetEncoding(f_objMail.Charset);
                        m_objMail.InternetCodepage = objEncoding.CodePage;
                    }
                    catch (Exception exCharSet)
                    {
                        objEncoding = null;
                        try
                        {
                            string strHTMLBody = getCharSet(m_objMail.HTMLBody);
                            if (string.IsNullOrEmpty(strHTMLBody) && File.Exists(m_objMail.m_strEMLFilePath))
                            {
                                string strBody = File.ReadAllText(m_objMail.m_strEMLFilePath);
                                strHTMLBody = getCharSet(strBody);
                                strHTMLBody = removeInvalidChar(strHTMLBody);
                            }
                            // An unrecognised encoding name throws here, and the error is logged
                            // by the catch below.
                            objEncoding = System.Text.Encoding.GetEncoding(strHTMLBody);
                            if (objEncoding != null)
                            {
                                m_objMail.InternetCodepage = objEncoding.CodePage;
                            }
                        }
                        catch (Exception exDecodingHTML)
                        {
							m_objLogFile.Error(exDecodingHTML.Message + "\n" + exDecodingHTML.StackTrace);
                        }
                    }
                }

                if (f_objMail.From != null)
                {
                    m_objMail.SenderName = f_objMail.From.DisplayName;
                    m_objMail.SenderEmailAddress = f_objMail.From.Email;
                }

                m_objMail.Subject = f_objMail.Subject;

                // The Importance header takes precedence and maps Low, Normal and High to 0, 1 and
                // 2. Any other spelling or case leaves Importance unchanged. X-Priority is read
                // only when Importance is absent or empty. Any exception while reading these
                // headers is ignored and leaves Importance as it was.
                try
                {
                    //Set Mail Importance
                    if (f_objMail.Headers != null && !string.IsNullOrEmpty(f_objMail.Headers["Importance"]))
                    {
                        string strMailImportance = f_objMail.Headers["Importance"];
                        switch (strMailImportance)
                        {
                            case "Low":
                                m_objMail.Importance = 0;
                                break;
                            case "High":
                                m_objMail.Importance = 2;
                                break;
                            case "Normal":
                                m_objMail.Importance = 1;
                                break;
                        }
                    }
                    else
                    {
                        string strPriority = f_objMail.Headers["X-Priority"];
                        if (!string.IsNullOrEmpty(strPriority))
                        {
                            strPriority = strPriority.ToLower();

                            strPriority = strPriority.ToLower().Replace(" ", "");
                            // The value has been lowercased and stripped of spaces, so "1
                            // (Highest)" becomes "1(highest)". Levels 1 and 2 give 2, level 3
                            // gives 1, levels 4 and 5 give 0, and anything unrecognised gives 1.
                            switch (strPriority.ToLower())
                            {
                                case "1(highest)":
                                case "1":
                                case "highest":
                                    m_objMail.Importance = 2;
                                    break;

                                case "2(high)":
                                case "2":
                                case "high":
                                    m_objMail.Importance = 2;
                                    break;

                                case "3(normal)":
                                case "3":
                                case "normal":
                                    m_objMail.Importance = 1;
                                    break;

                                case "4(low)":
                                case "4":
                                case "low":
                                    m_objMail.Importance = 0;
                                    break;

                                case "5(lowest)":
                                case "5":
                                case "lowest":
                                    m_objMail.Importance = 0;
                                    break;
                                default:
                                    m_objMail.Importance = 1;
                                    break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    // A missing X-Mailer header, or any error while reading it, is ignored.
                    m_objMail.XMailer = f_objMail.Headers["X-Mailer"];
                }
                catch (Exception)
                {
                }
                Attachment objAttachment = null;
                ArrayList objAttachments = new ArrayList();
                bool readAttachmentData = false;
                // IsReadAttachMentData sets readAttachmentData through its ref parameter. Here it
                // is called once with no extension to get the value for the filter as a whole.
                IsReadAttachMentData(null, ref readAttachmentData, p_oAttachmentFilter);
                string tempFile = string.Empty;
                for (int attCounter = 0; attCounter < f_objMail.Attachments.Count; attCounter++)
                {
                    try
                    {
                        // The ID text comes from MakeAttachmentID with the "Attachment" prefix and
                        // the loop index, so IDs follow each attachment's position in the MailBee
                        // list. Failures while building the ID are ignored.
                        tempFile = string.Empty;
                        objAttachment = new Attachment();
                        objAttachment.Attachment_ID = new AttachmentID();
						objAttachment.Attachment_ID.m_objItemID = m_objMail.m_objMailID;
                        objAttachment.Attachment_ID.m_objItemID.m_strGenericID = m_objMail.m_objMailID.m_strMailID;
                        objAttachment.Attachment_ID.m_strAttachmentID = MakeAttachmentID("Attachment", attCounter.ToString());
                    }
                    catch (Exception)
                    {
                    }
                    // Each MailBee attachment is either a regular part or an encapsulated message.
                    // Regular parts are mapped directly, and encapsulated messages are parsed into
                    // an embedded Mail.
                    MailBee.Mime.Attachment objMailBeeAttachment = f_objMail.Attachments[attCounter];
                    if (objMailBeeAttachment != null)
                    {
                        if (objMailBeeAttachment.IsMessageInside == false)
                        {
                            objAttachment.AttachmentNo = attCounter;
                            objAttachment.FileName = objMailBeeAttachment.Filename;
                            objAttachment.ContentID = objMailBeeAttachment.ContentID;
							objAttachment.FileSize = objMailBeeAttachment.Size;
							objAttachment.DisplayName = objAttachment.FileName;
                            objAttachment.IsEmbeded = false;
                            // Inline parts are marked hidden but are still added to the list.
                            if (objMailBeeAttachment.IsInline)
                            {
                                objAttachment.Hidden = true;
                            }
                            try
                            {
                                if (!string.IsNullOrEmpty(objAttachment.FileName))
                                    objAttachment.Extension = Path.GetExtension(objAttachment.FileName);
                                else
                                    objAttachment.Extension = string.Empty;
                            }
                            catch (Exception exMailAttachment)
                            {
                                m_objLogFile.Error(exMailAttachment.Message + "\n" + exMailAttachment.StackTrace);
                            }

                            // With ExcludeSpecific, the read flag is recomputed from this
                            // attachment's extension, so one filter can keep the data for some
                            // types and drop it for others.
                            if (p_oAttachmentFilter != null && p_oAttachmentFilter.ExcludeSpecific)
                                IsReadAttachMentData(objAttachment.Extension, ref readAttachmentData, p_oAttachmentFilter);
                            if (readAttachmentData)
                            {
                                // Bytes are read only when the part has a file name. The part is
                                // saved into p_strTempPath, read back, and the copy deleted
                                // straight away; a failed delete is ignored.
                                string strTempFileName = string.IsNullOrEmpty(objMailBeeAttachment.Filename) ? string.Empty : Path.GetFileName(objMailBeeAttachment.Filename);
                                if (!string.IsNullOrEmpty(strTempFileName))
                                {
                                    try
                                    {
                                        tempFile = Path.Combine(p_strTempPath, strTempFileName);
                                        objMailBeeAttachment.Save(tempFile, false);
                                        objAttachment.AsArray = System.IO.File.ReadAllBytes(tempFile);
                                        try
                                        {
                                            System.IO.File.Delete(tempFile);
                                        }
                                        catch (Exception)
                                        { }
                                    }
                                    catch (Exception exMailAttachment)
                                    {
                                        m_objLogFile.Error(exMailAttachment.Message + "\n" + exMailAttachment.StackTrace);
                                    }
                                }


                            }

                            // Attachment_Path is built under the mail's folder with a backslash
                            // and is not where any file was written. An unnamed attachment gets
                            // the folder path itself.
                            if (string.IsNullOrEmpty(objAttachment.FileName))
                                objAttachment.Attachment_Path = p_strFolderPath;
                            else
                                objAttachment.Attachment_Path = p_strFolderPath + @"\" + objAttachment.FileName;
                            objAttachments.Add(objAttachment);
                            // m_attachmentMapped, when set, is notified for each attachment as it
                            // is added, in list order.
                            if (m_attachmentMapped != null)
                                m_attachmentMapped(objAttachment);
                            objAttachment = null;
                        }
                        else
                        {
                            bool isMessageInsideMessage = false;
                            string fileName = objMailBeeAttachment.Filename;
                            string attPath = string.Empty;

                            // The cleaned name is used as the embedded file name, while the temp
                            // copy below uses the raw file-name part.
                            fileName = RemoveInvalidCharsFromFileName(fileName);

                            string strTempFileName = string.IsNullOrEmpty(objMailBeeAttachment.Filename) ? string.Empty : Path.GetFileName(objMailBeeAttachment.Filename);
                            if (!string.IsNullOrEmpty(strTempFileName))
                            {
                                try
                                {
                                    tempFile = Path.Combine(p_strTempPath, strTempFileName);
                                    // The saved copy later supplies the raw message bytes for
                                    // AsArray.
                                    objMailBeeAttachment.Save(tempFile, false);
                                }
                                catch (Exception exMailAttachment)
                                {
                                    m_objLogFile.Error(exMailAttachment.Message + "\n" + exMailAttachment.StackTrace);
                                }
                            }

                            try
                            {
                                // A message without a file name is named after its subject plus
                                // ".eml". With no subject either, fileName stays empty.
                                MailBee.Mime.MailMessage objBeeMsg = objMailBeeAttachment.GetEncapsulatedMessage();

                                if (string.IsNullOrEmpty(fileName))
                                {
                                    if (!string.IsNullOrEmpty(objBeeMsg.Subject))
                                    {
                                        fileName = objBeeMsg.Subject + ".eml";
                                        fileName = RemoveInvalidCharsFromFileName(fileName);
                                    }
                                }

                                Mail objEmbeddedMail = null;
                                // Embedded messages are filtered as ".eml" whatever their file
                                // name, and the resulting flag is passed on to
                                // GetEmbededMailProperties.
                                if (p_oAttachmentFilter != null && p_oAttachmentFilter.ExcludeSpecific)
                                    IsReadAttachMentData(".eml", ref readAttachmentData, p_oAttachmentFilter);
                                // The attachment is added only when GetEmbededMailProperties
                                // returns true. On false, nothing is listed for this index and the
                                // temp copy is still deleted below.
                                if (GetEmbededMailProperties(objBeeMsg, out objEmbeddedMail, MakeAttachmentID("EmbededAttachment", attCounter.ToString()), p_strFolderPath, p_strTempPath, m_objMail.m_objMailID,readAttachmentData))
                                {
                                    try
                                    {
                                        objEmbeddedMail.Size = objBeeMsg.Size;
                                        objEmbeddedMail.Attachment_ID = new AttachmentID();
                                        objEmbeddedMail.Attachment_ID.m_objItemID = m_objMail.m_objMailID;
                                        objEmbeddedMail.Attachment_ID.m_objItemID.m_strGenericID = m_objMail.m_objMailID.m_strMailID;
                                        objEmbeddedMail.Attachment_ID.m_strAttachmentID = MakeAttachmentID("EmbededAttachment", attCounter.ToString());
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    objEmbeddedMail.EmbededFileName = fileName;
                                    // The attachment record is built from the embedded Mail by
                                    // GetAttachmentInfoFromEmbededMail. It then receives the raw
                                    // message bytes from the temp copy when one was saved.
                                    objAttachment = GetAttachmentInfoFromEmbededMail(ref objEmbeddedMail);

                                    if (!string.IsNullOrEmpty(tempFile))
                                    {
                                        if (File.Exists(tempFile))
                                        {
                                            objAttachment.AsArray = File.ReadAllBytes(tempFile);
                                            try
                                            {
                                                File.Delete(tempFile);
                                            }
                                            catch (Exception)
                                            { }
                                        }
                                    }
                                    objAttachment.EmbeddedMessage = objEmbeddedMail;

                                    objAttachments.Add(objAttachment);
                                    if (m_attachmentMapped != null)
                                        m_attachmentMapped(objAttachment);
                                }
                            }
                            catch (Exception exMailAttachment)
                            {
                                m_objLogFile.Error(exMailAttachment.Message + "\n" + exMailAttachment.StackTrace);
                            }
                            // Removes the temp copy when the earlier delete did not run, for
                            // example when mapping returned false. Errors here are ignored.
                            try
                            {
                                if (!string.IsNullOrEmpty(tempFile))
                                    File.Delete(tempFile);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    objMailBeeAttachment = null;
                }
                // The list is assigned only after the loop, so m_attachmentMapped sees each
                // attachment before m_objMail.Attachments holds it.
                m_objMail.Attachments = objAttachments;
                // The MD5 is computed after the attachments and all earlier fields are assigned,
                // and GetMD5Value receives the mail in that state.
                m_objMail.MD5 = GetMD5Value(m_objMail);
                m_objMail.m_objIPMClassType = IPMClassType.Mail;
                if (f_objMail != null)
                {
                    // Setting f_objMail to null clears only this parameter, not the caller's
                    // variable.
                    f_objMail.Dispose();
                    f_objMail = null;
                    objAttachments = null;
                }
            }
            catch (Exception exMailMappingType)
            {
                // An exception without its own handler ends mapping and leaves m_objMail partly
                // filled. The caller sees no exception.
                m_objLogFile.Error(exMailMappingType.Message + "\n" + exMailMappingType.StackTrace);
            }
        }
    }
}
