/*
 * Builds an Outlook .msg file from a Mail item with Aspose.Email. A MailMessage is filled in order
 * with the date, the internet headers, a body (an HTML string, HTML bytes decoded with a chosen
 * encoding, or RTF turned into HTML or plain text), the attachments, the recipients, the sender,
 * the subject, the body encoding and the priority. It is then converted to a MapiMessage and
 * saved. Each attachment is first written as a file beside the output, and an embedded Mail is
 * itself converted to .msg or .eml by a nested call that passes isRecursive 1. Every file written
 * this way is recorded in m_tempPathAttachment, and only the outermost call (isRecursive 0)
 * deletes them once it is done. addDictValuesToMsgHeader copies a parsed header dictionary into
 * the message, and the three-argument convertEmailItemToEml overload forwards with a fourth
 * argument of 0.
 */
#region USING

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using log4net;
using Logger;
using TORTEZA.SysMessagingItems;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using Aspose.Email.Mapi;
using Aspose.Email;
using TORTEZA;
using Itenso.Rtf;
using Itenso.Rtf.Converter.Image;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Parser;
using Itenso.Rtf.Support;
#endregion // USING

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        #region ConvertEmailToMSG
        /// <summary>
        /// Returns true only when outlookMSG.Save was reached; any exception that escapes the inner
        /// handlers is logged by the outer catch and the result stays false. p_emailItem is passed
        /// by ref because its m_dictInternetHeaderProps can be replaced and extended here.
        /// p_tempFolderPath is only handed on to nested conversions, while attachment files go into
        /// the folder of p_msgFilePath. A non-zero isRecursive marks a nested call: its saved file
        /// is queued for deletion and it skips the cleanup in finally.
        /// </summary>
        public bool convertEmailItemToMsg(ref TORTEZA.SysMessagingItems.Mail p_emailItem, string p_msgFilePath, string p_tempFolderPath, int isRecursive = 0)
        {
            // Becomes true only after Save succeeds, so every early failure path returns false.
            bool boolResult = false;
            Hashtable htableHeaderProps = new Hashtable();

            string strHtmlContent = null;
            string strCodePage = string.Empty;
            string strRTFHTMLContent = "";
            // Declared outside the try so that the finally block can dispose whatever was created
            // before an exception.
            MailMessage createMSG = null;
            MapiMessage outlookMSG = null;
            // Reassigned for each attachment, so at the end it holds only the last Aspose
            // attachment created.
            Aspose.Email.Attachment newAttachment = null;
            MailAddress newMailAdd = null;
            string strAttbName = "";
            string strAttachmentPath = "";
            bool boolResultAttach = false;
            
            try
            {
                createMSG = new MailMessage();

                // DateTime.MinValue means the date is unset: SentOn is preferred, then
                // ReceivedDateTime, and if both are unset Date is left untouched. SpecifyKind only
                // labels the value as Local and does not shift the clock time.
                if (p_emailItem.SentOn != DateTime.MinValue)
                {
                    createMSG.Date = DateTime.SpecifyKind(p_emailItem.SentOn, DateTimeKind.Local);
                }
                else if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                {
                    createMSG.Date = DateTime.SpecifyKind(p_emailItem.ReceivedDateTime, DateTimeKind.Local);
                }

                // The raw transport header is preferred. It is parsed into a fresh dictionary that
                // overwrites the item's existing one through the out argument, and then copied
                // with Content-Type excluded because the flag is false. Without a raw header, an
                // existing non-empty dictionary is copied instead.
                if (!string.IsNullOrEmpty(p_emailItem.TransportMessageHeader))
                {
                    bool boolIsContentType = false;
                    getInternetHeaderProps(p_emailItem.TransportMessageHeader, out p_emailItem.m_dictInternetHeaderProps, boolIsContentType);
                    addDictValuesToMsgHeader(p_emailItem.m_dictInternetHeaderProps, ref createMSG, boolIsContentType);
                }
                else if (p_emailItem.m_dictInternetHeaderProps != null && p_emailItem.m_dictInternetHeaderProps.Count > 0)
                {
                    addDictValuesToMsgHeader(p_emailItem.m_dictInternetHeaderProps, ref createMSG, false);
                }

                // The dictionary must exist before the ContainsKey call below, because neither
                // branch above runs when there is no raw header and no dictionary.
                if (null == p_emailItem.m_dictInternetHeaderProps)
                    p_emailItem.m_dictInternetHeaderProps = new Dictionary<string, ArrayList>();


                // Guarantees a Message-ID entry. A non-empty InternetMessageID is added as a
                // header. An empty one is stored as "", which addDictValuesToMsgHeader does not
                // add as a header but assigns to MessageId instead. The key is then recorded on
                // the item, so a later conversion of the same item skips this block.
                string strHeaderMessageIDKey = "Message-ID";
                if (!p_emailItem.m_dictInternetHeaderProps.ContainsKey(strHeaderMessageIDKey))
                {
                    Dictionary<string, ArrayList> dictTemp = new Dictionary<string, ArrayList>();
                    ArrayList arrTemp = new ArrayList();
                    if (!string.IsNullOrEmpty(p_emailItem.InternetMessageID))
                        arrTemp.Add(p_emailItem.InternetMessageID);
                    else
                        arrTemp.Add("");
                    dictTemp.Add(strHeaderMessageIDKey, arrTemp);

                    addDictValuesToMsgHeader(dictTemp, ref createMSG, false);
                    p_emailItem.m_dictInternetHeaderProps.Add(strHeaderMessageIDKey, arrTemp);
                }


                // The body source is chosen in order: the HTMLBody string, then the
                // ByteArrHtmlBody bytes, then RTFBody. strCodePage holds what getCharSet returns
                // for the HTML and is used later to set BodyEncoding.
                if (!string.IsNullOrEmpty(p_emailItem.HTMLBody))
                {
                    strCodePage = getCharSet(p_emailItem.HTMLBody);
                    strHtmlContent = p_emailItem.HTMLBody;
                }
               
                else if (p_emailItem.ByteArrHtmlBody != null && p_emailItem.ByteArrHtmlBody.Length > 0)
                {
                    #region "HTMLBODY"

                    // This UTF-8 decoding is only a provisional read that lets getCharSet inspect
                    // the markup. The text that is kept is decoded again at the end of this block
                    // with the chosen encoding.
                    string strTempHeaderHTMLBodyContent = new UTF8Encoding().GetString(p_emailItem.ByteArrHtmlBody);

                    strCodePage = getCharSet(strTempHeaderHTMLBodyContent);

                    Encoding tempEncodingHTMLBody = null;
                    // An InternetCodepage other than -1 overrides the charset found in the markup.
                    // Its BodyName replaces strCodePage so the later BodyEncoding step picks the
                    // same encoding.
                    if (p_emailItem.InternetCodepage != -1)
                    {
                        tempEncodingHTMLBody = Encoding.GetEncoding(p_emailItem.InternetCodepage);
                        strCodePage = tempEncodingHTMLBody.BodyName;
                    }
                    else if (strCodePage.Contains("unicode") || strCodePage.Trim() == "")
                        tempEncodingHTMLBody = Encoding.GetEncoding("utf-8");
                    else
                    {
                        // Encoding.GetEncoding throws for an unknown charset name. Nothing catches
                        // that here, so the exception reaches the outer catch and the whole
                        // conversion returns false.
                        tempEncodingHTMLBody = Encoding.GetEncoding(strCodePage);
                        createMSG.BodyEncoding = tempEncodingHTMLBody;
                    }

                    // The final HTML text is decoded from the original bytes, not from the
                    // provisional UTF-8 string.
                    strHtmlContent = tempEncodingHTMLBody.GetString(p_emailItem.ByteArrHtmlBody);

                    #endregion // HTMLBODY
                }
                else if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                {
                    // RTF content to HTML
                    try
                    {
                        // The RTF is parsed, interpreted with an image adapter built from
                        // ProgramSettings, and rendered as HTML by ParseRtf, InterpretRtf and
                        // ConvertHtml. Any exception is swallowed and leaves strRTFHTMLContent
                        // empty, which selects the fallback below.
                        ProgramSettings programSettings = new ProgramSettings();
                        RtfVisualImageAdapter imageAdapter = new RtfVisualImageAdapter(programSettings.ImageFileNamePattern, programSettings.ImageFormat);

                        IRtfGroup parsedDocument = null;
                        if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                            parsedDocument = ParseRtf(p_emailItem.RTFBody);


                        // The adapter passed here is the same one passed to ConvertHtml, so the
                        // image settings are shared by both stages.
                        IRtfDocument interpretedDocument = InterpretRtf(parsedDocument, imageAdapter);

                        strRTFHTMLContent = ConvertHtml(interpretedDocument, imageAdapter);

                    }
                    catch (Exception ex)
                    {

                    }
                    // If the HTML conversion produced nothing, a RichTextBox loads the RTF and its
                    // plain text goes into strRTFHTMLContent, not strHtmlContent. That text is
                    // used as the plain Body only when p_emailItem.Body is empty. When the
                    // conversion succeeded, its HTML becomes strHtmlContent instead.
                    if (!string.IsNullOrEmpty(p_emailItem.RTFBody) && string.IsNullOrEmpty(strRTFHTMLContent))
                    {
                        // The WinForms control is created only to extract text and is disposed by
                        // the using block.
                        using (RichTextBox rtx = new RichTextBox())
                        {
                            rtx.Rtf = p_emailItem.RTFBody;
                            if (!string.IsNullOrEmpty(rtx.Text))
                                strRTFHTMLContent = rtx.Text;
                        }
                    }
                    else
                        strHtmlContent = strRTFHTMLContent;
                }


                // Attachment handling has its own try, so a failure is logged and the message is
                // still built and saved without the remaining attachments.
                try
                {
                    if (p_emailItem.Attachments != null && p_emailItem.Attachments.Count > 0)
                    {
                        string strFileName = string.Empty;
                        string strFileNameWithoutExt = string.Empty;
                        string strFileExt = string.Empty;
                        string strTempAttachmentPath = string.Empty;
                        string strTempAttpath = string.Empty;
                        bool bool_getResultFromAttachment = false;

                        // Null entries are skipped. Each other entry is handled one of three ways:
                        // an embedded Mail, another embedded item with bytes, or a normal
                        // attachment with bytes.
                        foreach (TORTEZA.SysMessagingItems.Attachment att in p_emailItem.Attachments)
                        {
                            if (att != null)
                            {
                                // strFileExt comes from att.Extension and falls back to the
                                // extension of Attachment_Path when Extension is empty.
                                strFileExt = att.Extension;
                                strFileName = att.FileName;
                                try
                                {
                                    try
                                    {
                                        string strTempFilePath = string.Empty;
                                        
                                         if (string.IsNullOrEmpty(strFileExt) && !string.IsNullOrEmpty(att.Attachment_Path))
                                        {
                                            strFileExt =Path.GetExtension(att.Attachment_Path);
                                        }


                                        // The file stem is a new GUID plus an extension taken from
                                        // Extension or from FileName. For example, Extension
                                        // ".pdf" gives "<guid>.pdf" and a stem of "<guid>", so the
                                        // disk name avoids the attachment's own name, while
                                        // newAttachment.Name carries the readable name.
                                        if (!string.IsNullOrEmpty(att.Extension))
                                        {
                                            strTempFilePath = Guid.NewGuid() + att.Extension;
                                        }
                                        else if (!string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                        {
                                            strTempFilePath = Guid.NewGuid() + Path.GetExtension(att.FileName);
                                        }
                                        
                                
                                        // A second attempt is made with Extension again, then with
                                        // the extension of DisplayName. If none of them has an
                                        // extension, strTempFilePath stays empty, the stem becomes
                                        // "", and the later steps turn it into "Untitled".
                                        if (string.IsNullOrEmpty(strTempFilePath))
                                        {
                                            if (!string.IsNullOrEmpty(att.Extension))
                                            {
                                                strTempFilePath = Guid.NewGuid() + att.Extension;
                                            }
                                            else if (!string.IsNullOrEmpty(Path.GetExtension(att.DisplayName)))
                                            {
                                                strTempFilePath = Guid.NewGuid() + Path.GetExtension(att.DisplayName);
                                            }
                                        }
                                        // Invalid characters are removed before splitting. The
                                        // stem is everything before the last dot, or the whole
                                        // string when there is no dot.
                                        strTempFilePath = removeInvalidChar(strTempFilePath);
                                        if (strTempFilePath.Contains("."))
                                            strFileNameWithoutExt = strTempFilePath.Substring(0, strTempFilePath.LastIndexOf("."));
                                        else
                                            strFileNameWithoutExt = strTempFilePath;
                                    }
                                    catch (Exception Ex)
                                    {
                                        try
                                        {
                                            // This fallback stem is FileName before its last dot.
                                            // A null FileName, or one without a dot (LastIndexOf
                                            // gives -1, so Substring throws), is swallowed, and
                                            // the stem keeps its earlier value.
                                            strFileNameWithoutExt = att.FileName.Substring(0, att.FileName.LastIndexOf('.'));
                                        }
                                        catch(Exception e)
                                        {

                                        }
                                    }
                                    // Embedded items are split by their payload: a Mail object is
                                    // converted to a file, and anything else is written from its
                                    // bytes.
                                    if (att.IsEmbeded)
                                    {
                                        // The type is matched by its full name in lower case, so
                                        // only the exact Mail type takes this path.
                                        if (att.EmbeddedMessage != null && ((att.EmbeddedMessage).GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail")))
                                        {
                                            int intAttachmentFileIndex = 1;
                                            // Side files are written into the same folder as the
                                            // output .msg, not into p_tempFolderPath.
                                            string newAttachmentFolder = Path.GetDirectoryName(p_msgFilePath);
                                            // With no extension the embedded message defaults to
                                            // ".eml". The comparison below with ".msg" is
                                            // case-sensitive, so an extension of ".MSG" also
                                            // produces EML content.
                                            if (strFileExt == "")
                                            {
                                                strFileExt = ".eml";
                                            }
                                            if(string.IsNullOrEmpty(strFileNameWithoutExt))
                                                strFileNameWithoutExt = "Untitled";
                                            strAttachmentPath = Path.Combine(newAttachmentFolder, strFileNameWithoutExt + strFileExt);
                                            // Picks a name that does not exist yet. If
                                            // "Untitled.eml" exists, it tries "Untitled(1).eml",
                                            // then "Untitled(2).eml", and so on.
                                            while (File.Exists(strAttachmentPath))
                                            {
                                                strAttachmentPath = Path.Combine(newAttachmentFolder, strFileNameWithoutExt + "(" + intAttachmentFileIndex++ + ")" + strFileExt);
                                            }
                                            TORTEZA.SysMessagingItems.Mail tempEmbededMsg = (TORTEZA.SysMessagingItems.Mail)att.EmbeddedMessage;
                                            if (strFileExt == ".msg")
                                            {
                                                // This nested call passes 1, so it registers its
                                                // saved file in m_tempPathAttachment and leaves
                                                // deletion to the outermost call.
                                                boolResultAttach = convertEmailItemToMsg(ref tempEmbededMsg, strAttachmentPath, p_tempFolderPath, 1);
                                            }
                                            else
                                            {
                                                // The EML converter gets the same nested marker of
                                                // 1.
                                                boolResultAttach = convertEmailItemToEml(ref tempEmbededMsg, strAttachmentPath, p_tempFolderPath, 1);

                                            }
                                            // If the nested conversion returns false, this
                                            // attachment is dropped and nothing is logged for it
                                            // here.
                                            if (boolResultAttach)
                                            {
                                                // The attachment is inline only when it is Hidden
                                                // and its ContentID differs from "". A null
                                                // ContentID also passes this test.
                                                if (att.Hidden && att.ContentID != "")
                                                {
                                                    newAttachment = new Aspose.Email.Attachment(strAttachmentPath);
                                                    // The name is FileName, with strFileExt appended
                                                    // when FileName has no extension, or DisplayName
                                                    // plus strFileExt when FileName is empty. For
                                                    // example, FileName "Report" with ".eml" becomes
                                                    // "Report.eml".
                                                    if (!string.IsNullOrEmpty(att.FileName)) 
                                                    {
                                                        if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                        {
                                                            newAttachment.Name = att.FileName + strFileExt;
                                                        }
                                                        else
                                                            newAttachment.Name = att.FileName;
                                                    }
                                                    else
                                                    {
                                                        newAttachment.Name = att.DisplayName + strFileExt;
                                                    }

                                                    // The Content-ID lets HTML body references resolve
                                                    // to this inline part.
                                                    newAttachment.ContentId = att.ContentID;
                                                    // ContentDisposition.FileName gets the full local
                                                    // path of the side file, while Name holds the
                                                    // display name set above.
                                                    newAttachment.ContentDisposition.FileName = strAttachmentPath;
                                                    newAttachment.ContentDisposition.Inline = true;
                                                    newAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    newAttachment.ContentDisposition.Size = att.FileSize;

                                                    createMSG.Attachments.Add(newAttachment);
                                                    // The side file is queued for deletion. The
                                                    // outermost call removes it in finally, after Save.
                                                    this.m_tempPathAttachment.Add(strAttachmentPath);
                                                }
                                                else
                                                {
                                                    // The visible-attachment case: the same naming
                                                    // rules, no ContentId, and Inline false.
                                                    newAttachment = new Aspose.Email.Attachment(strAttachmentPath);
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                        {
                                                            newAttachment.Name = att.FileName + strFileExt;
                                                        }
                                                        else
                                                            newAttachment.Name = att.FileName;
                                                    }
                                                    else
                                                    {
                                                        newAttachment.Name = att.DisplayName + strFileExt;
                                                    }
                                                    newAttachment.ContentDisposition.FileName = strAttachmentPath;
                                                    newAttachment.ContentDisposition.Inline = false;
                                                    newAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    newAttachment.ContentDisposition.Size = att.FileSize;

                                                    createMSG.Attachments.Add(newAttachment);
                                                    // Queued for deletion just like the inline case.
                                                    this.m_tempPathAttachment.Add(strAttachmentPath);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // For an embedded item that is not a Mail, only its
                                                // bytes are used. A null AsArray means nothing is
                                                // written and nothing is attached.
                                                if (att.AsArray != null)
                                                {

                                                    int intAttachmentFileIndex = 1;
                                                    string newAttachmentFolder = Path.GetDirectoryName(p_msgFilePath);
                                                    // Here too an empty extension defaults to ".eml",
                                                    // even though the content is the raw bytes.
                                                    if (strFileExt == "")
                                                    {
                                                        strFileExt = ".eml";
                                                    }
                                                    // Invalid characters are stripped again here, a step
                                                    // the embedded-Mail path does not repeat.
                                                    strFileNameWithoutExt = removeInvalidChar(strFileNameWithoutExt);
                                                    if(string.IsNullOrEmpty(strFileNameWithoutExt))
                                                        strFileNameWithoutExt = "Untitled";
                                                    strAttachmentPath = Path.Combine(newAttachmentFolder, strFileNameWithoutExt + strFileExt);
                                                    while (File.Exists(strAttachmentPath))
                                                    {
                                                        strAttachmentPath = Path.Combine(newAttachmentFolder, strFileNameWithoutExt + "(" + intAttachmentFileIndex++ + ")" + strFileExt);
                                                    }
                                                    strAttbName = strAttachmentPath;
                                                    // The loop above already chose a path that did not
                                                    // exist, so this write creates a new file rather
                                                    // than replacing another attachment's file.
                                                    File.WriteAllBytes(strAttbName, att.AsArray);
                                                    if (att.Hidden && att.ContentID != "")
                                                    {
                                                        newAttachment = new Aspose.Email.Attachment(strAttbName);
                                                        if (!string.IsNullOrEmpty(att.FileName))
                                                        {
                                                            if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                            {
                                                                newAttachment.Name = att.FileName + strFileExt;
                                                            }
                                                            else
                                                                newAttachment.Name = att.FileName;
                                                        }
                                                        else
                                                        {
                                                            newAttachment.Name = att.DisplayName + strFileExt;
                                                        }
                                                        newAttachment.ContentId = att.ContentID;
                                                        newAttachment.ContentDisposition.FileName = strAttbName;
                                                        newAttachment.ContentDisposition.Inline = true;
                                                        newAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                        newAttachment.ContentDisposition.Size = att.FileSize;

                                                        createMSG.Attachments.Add(newAttachment);
                                                        // Queued like every other side file, so it is
                                                        // removed after the outermost Save.
                                                        this.m_tempPathAttachment.Add(strAttbName);
                                                    }
                                                    else
                                                    {
                                                        newAttachment = new Aspose.Email.Attachment(strAttbName);
                                                        if (!string.IsNullOrEmpty(att.FileName))
                                                        {
                                                            if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                            {
                                                                newAttachment.Name = att.FileName + strFileExt;
                                                            }
                                                            else
                                                                newAttachment.Name = att.FileName;
                                                        }
                                                        else
                                                        {
                                                            newAttachment.Name = att.DisplayName + strFileExt;
                                                        }
                                                        newAttachment.ContentDisposition.FileName = strAttbName;
                                                        newAttachment.ContentDisposition.Inline = false;
                                                        newAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                        newAttachment.ContentDisposition.Size = att.FileSize;

                                                        createMSG.Attachments.Add(newAttachment);
                                                        this.m_tempPathAttachment.Add(strAttbName);
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Errors are logged per attachment, so the loop
                                                // continues with the next one.
                                                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Normal attachments get no ".eml" default, so an
                                            // empty extension produces a file with no extension on
                                            // disk.
                                            if (att.AsArray != null)
                                            {

                                                int intAttachmentFileIndex = 1;                                             
                                                string newAttachmentFolder = Path.GetDirectoryName(p_msgFilePath);
                                                // The stem is cleaned and defaulted to "Untitled"
                                                // the same way as for embedded items.
                                                strFileNameWithoutExt = removeInvalidChar(strFileNameWithoutExt);
                                                if(string.IsNullOrEmpty(strFileNameWithoutExt))
                                                    strFileNameWithoutExt = "Untitled";
                                                strAttachmentPath = Path.Combine(newAttachmentFolder, strFileNameWithoutExt + strFileExt);
                                                // Same numbering rule as above, for example
                                                // "Untitled", then "Untitled(1)".
                                                while (File.Exists(strAttachmentPath))
                                                {
                                                    strAttachmentPath = Path.Combine(newAttachmentFolder, strFileNameWithoutExt + "(" + intAttachmentFileIndex++ + ")" + strFileExt);
                                                }
                                                strAttbName = strAttachmentPath;
                                                // The bytes are written before the Aspose attachment
                                                // is created from the path.
                                                File.WriteAllBytes(strAttbName, att.AsArray);
                                                if (att.Hidden && att.ContentID != "")
                                                {
                                                    newAttachment = new Aspose.Email.Attachment(strAttbName);
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                        {
                                                            newAttachment.Name = att.FileName + strFileExt;
                                                        }
                                                        else
                                                            newAttachment.Name = att.FileName;
                                                    }
                                                    else
                                                    {
                                                        newAttachment.Name = att.DisplayName + strFileExt;
                                                    }
                                                    newAttachment.ContentId = att.ContentID;
                                                    newAttachment.ContentDisposition.FileName = strAttbName;
                                                    newAttachment.ContentDisposition.Inline = true;
                                                    newAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    newAttachment.ContentDisposition.Size = att.FileSize;

                                                    createMSG.Attachments.Add(newAttachment);
                                                    // Queued for deletion after the save.
                                                    this.m_tempPathAttachment.Add(strAttbName);
                                                }
                                                else
                                                {
                                                    newAttachment = new Aspose.Email.Attachment(strAttbName);
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                        {
                                                            newAttachment.Name = att.FileName + strFileExt;
                                                        }
                                                        else
                                                            newAttachment.Name = att.FileName;
                                                    }
                                                    else
                                                    {
                                                        newAttachment.Name = att.DisplayName + strFileExt;
                                                    }
                                                    newAttachment.ContentDisposition.FileName = strAttbName;
                                                    newAttachment.ContentDisposition.Inline = false;
                                                    newAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    newAttachment.ContentDisposition.Size = att.FileSize;

                                                    createMSG.Attachments.Add(newAttachment);
                                                    // Queued for deletion after the save.
                                                    this.m_tempPathAttachment.Add(strAttbName);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure is logged and only this attachment is
                                            // skipped.
                                            m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                        }
                                    }
                                 }
                                 catch (Exception ex)
                                 {
                                     // Catches anything thrown while building the name or choosing
                                     // the branch, so the loop moves on to the next attachment.
                                     m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                 }
                            }
                        }
                    }//if not null and not 0
                 }
                 catch (Exception ex)
                 {
                     // Catches a failure outside the per-item handlers, such as in enumerating the
                     // collection. The remaining attachments are skipped, but the message is still
                     // saved.
                     m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                 }
                 // BCC, CC and To are parsed the same way. A list is split on separators,
                 // addresses with angle brackets are tried as raw strings first, and the rest are
                 // wrapped in MailAddress objects.
                 MailAddress objMailAddress = null;
                    if (!string.IsNullOrEmpty(p_emailItem.BCC))
                    {
                        if (p_emailItem.BCC.Contains(";") || p_emailItem.BCC.Contains(","))
                        {
                            string[] strArrBCC = null;
                            List<string> arrBCC = new List<string>();
                            if (p_emailItem.BCC.Contains(";"))
                            {
                                strArrBCC = p_emailItem.BCC.Trim().Split(';');
                            }
                            else if (p_emailItem.BCC.Contains(","))
                            {
                                strArrBCC = p_emailItem.BCC.Trim().Split(',');
                            }
                            if (strArrBCC != null && strArrBCC.Length > 0)
                            {
                                foreach (string temp in strArrBCC)
                                {
                                    string strTemp = temp;
                                    if (!String.IsNullOrEmpty(strTemp.Trim()))
                                    {
                                        arrBCC.Add(strTemp);
                                    }
                                }
                            }
                            foreach (string strBCC in arrBCC)
                            {
                                string tempAddr = strBCC;
                                if (!String.IsNullOrEmpty(tempAddr))
                                {
                                    if (tempAddr.Contains("@"))
                                    {
                                        if (tempAddr.Contains("<") && tempAddr.Contains(">"))
                                        {
                                            try
                                            {
                                                createMSG.Bcc.Add(tempAddr);
                                                continue;
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        // The same text is used for both constructor arguments.
                                        objMailAddress = new MailAddress(tempAddr, tempAddr, true);
                                        
                                    }
                                    else
                                        objMailAddress = new MailAddress("", tempAddr, true);

                                    createMSG.Bcc.Add(objMailAddress);
                                }
                            }

                        }
                        else
                            createMSG.Bcc.Add(p_emailItem.BCC.ToString());

                        objMailAddress = null;
                    }

                    // CC follows exactly the same rules as BCC.
                    if (!string.IsNullOrEmpty(p_emailItem.CC))
                    {

                        // Semicolon first, then comma, as for BCC.
                        if (p_emailItem.CC.Contains(";") || p_emailItem.CC.Contains(","))
                        {
                            string[] strArrCC = null;
                            List<string> arrCC = new List<string>();
                            if (p_emailItem.CC.Contains(";"))
                            {
                                strArrCC = p_emailItem.CC.Trim().Split(';');
                            }
                            else if (p_emailItem.CC.Contains(","))
                            {
                                strArrCC = p_emailItem.CC.Trim().Split(',');
                            }
                            if (strArrCC != null && strArrCC.Length > 0)
                            {
                                foreach (string temp in strArrCC)
                                {
                                    string strTemp = temp;
                                    if (!String.IsNullOrEmpty(strTemp.Trim()))
                                    {
                                        arrCC.Add(strTemp);
                                    }
                                }
                            }
                            foreach (string strCC in arrCC)
                            {
                                string tempAddr = strCC;
                                if (!String.IsNullOrEmpty(tempAddr))
                                {
                                    if (tempAddr.Contains("@"))
                                    {
                                        // Bracketed entries are tried raw first, and a failure
                                        // falls through to MailAddress.
                                        if (tempAddr.Contains("<") && tempAddr.Contains(">"))
                                        {
                                            try
                                            {
                                                createMSG.CC.Add(tempAddr);
                                                continue;
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        objMailAddress = new MailAddress(tempAddr, tempAddr, true);
                                        
                                    }
                                    else
                                        objMailAddress = new MailAddress("", tempAddr, true);

                                    createMSG.CC.Add(objMailAddress);
                                }
                            }
                        }
                        else
                        {
                            // A single CC entry is added raw, so a parse failure aborts the whole
                            // conversion.
                            createMSG.CC.Add(p_emailItem.CC.ToString());
                        }
                        objMailAddress = null;
                    }


                    // To follows exactly the same rules as BCC and CC.
                    if (!string.IsNullOrEmpty(p_emailItem.To))
                    {

                        if (p_emailItem.To.Contains(";") || p_emailItem.To.Contains(","))
                        {
                            string[] strArrTo = null;
                            List<string> arrTo = new List<string>();
                            if (p_emailItem.To.Contains(";"))
                            {
                                strArrTo = p_emailItem.To.Trim().Split(';');
                            }
                            else if (p_emailItem.To.Contains(","))
                            {
                                strArrTo = p_emailItem.To.Trim().Split(',');
                            }
                            if (strArrTo != null && strArrTo.Length > 0)
                            {
                                foreach (string temp in strArrTo)
                                {
                                    string strTemp = temp;
                                    if (!String.IsNullOrEmpty(strTemp.Trim()))
                                    {
                                        arrTo.Add(strTemp);
                                    }
                                }
                            }
                            foreach (string strTo in arrTo)
                            {
                                string tempAddr = strTo;
                                if (!String.IsNullOrEmpty(tempAddr))
                                {
                                    if (tempAddr.Contains("@"))
                                    {
                                        // Bracketed entries are tried raw first, and a failure
                                        // falls through to MailAddress.
                                        if (tempAddr.Contains("<") && tempAddr.Contains(">"))
                                        {
                                            try
                                            {
                                                createMSG.To.Add(tempAddr);
                                                continue;
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        objMailAddress = new MailAddress(tempAddr, tempAddr, true);
                                        
                                    }
                                    else
                                        objMailAddress = new MailAddress("", tempAddr, true);

                                    createMSG.To.Add(objMailAddress);
                                }
                            }
                        }
                        else
                            createMSG.To.Add(p_emailItem.To.ToString());
                        objMailAddress = null;
                    }

                
                    
                    // A sender address containing '@' is used with SenderName as the display name,
                    // or alone when either value equals "". Without a usable address, a non-null
                    // SenderName is passed to the two-argument constructor. When neither applies,
                    // From is left unset.
                    if (!string.IsNullOrEmpty(p_emailItem.SenderEmailAddress) && p_emailItem.SenderEmailAddress.Contains("@"))
                    {
                        if (p_emailItem.SenderName != "" && p_emailItem.SenderEmailAddress != "")
                        {
                            newMailAdd = new MailAddress(p_emailItem.SenderEmailAddress, p_emailItem.SenderName);
                        }
                        else
                            newMailAdd = new MailAddress(p_emailItem.SenderEmailAddress);
                    }
                    else
                    {
                        if (p_emailItem.SenderName != null)
                        {
                            newMailAdd = new MailAddress(p_emailItem.SenderName,true);
                        }
                    }
                    if (newMailAdd != null)
                    {
                        createMSG.From = newMailAdd;
                    }

                    // An empty subject leaves the MailMessage default unchanged.
                    if (!string.IsNullOrEmpty(p_emailItem.Subject))
                        createMSG.Subject = p_emailItem.Subject;


                    // The body is chosen in order: HTML (from HTMLBody, from the decoded bytes or
                    // from converted RTF), then the plain Body, then the RTF plain-text fallback,
                    // then BodyPrefix. Only the first non-empty source is used.
                    if (!string.IsNullOrEmpty(strHtmlContent))
                    {
                        createMSG.HtmlBody = strHtmlContent;
                        createMSG.IsBodyHtml = true;
                    }
                    else if (!string.IsNullOrEmpty(p_emailItem.Body))
                    {
                        createMSG.Body = p_emailItem.Body;
                    }
                    else if (!string.IsNullOrEmpty(strRTFHTMLContent))
                    {
                        createMSG.Body = strRTFHTMLContent;
                    }
                    else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                    {
                        createMSG.Body = p_emailItem.BodyPrefix;
                    }
                    try
                    {
                        // BodyEncoding comes from strCodePage. If that name is unknown,
                        // InternetCodepage is tried next. If that also throws, as it does for -1,
                        // which is outside the valid code-page range, the encoding is left as it
                        // was.
                        if (strCodePage != "")
                        {
                            Encoding tempEncodingText = Encoding.GetEncoding(strCodePage);
                            createMSG.BodyEncoding = tempEncodingText;
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            Encoding tempEncodingText = Encoding.GetEncoding(p_emailItem.InternetCodepage);
                            strCodePage = tempEncodingText.BodyName;
                            createMSG.BodyEncoding = tempEncodingText;
                        }
                        catch (Exception ex1)
                        {

                        }
                    }


                try
                {
                    // Importance 0, 1 and 2 map to Low, Normal and High. Any other value leaves
                    // the default priority.
                    switch (p_emailItem.Importance)
                    {
                        case 0:
                            createMSG.Priority = MailPriority.Low;
                            break;
                        case 1:
                            createMSG.Priority = MailPriority.Normal;
                            break;
                        case 2:
                            createMSG.Priority = MailPriority.High;
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                }
                

                // The Unicode conversion option produces a Unicode-format MSG.
                outlookMSG = MapiMessage.FromMailMessage(createMSG, MapiConversionOptions.UnicodeFormat);

                // Delivery and submit times are set after conversion, using the same
                // SentOn-then-ReceivedDateTime order as Date, but with the raw values and no
                // SpecifyKind.
                if (p_emailItem.SentOn != DateTime.MinValue)
                {
                    outlookMSG.DeliveryTime = p_emailItem.SentOn;
                    outlookMSG.ClientSubmitTime = p_emailItem.SentOn;
                }
                else if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                {
                    outlookMSG.DeliveryTime = p_emailItem.ReceivedDateTime;
                    outlookMSG.ClientSubmitTime = p_emailItem.ReceivedDateTime;
                }

                if (outlookMSG != null)
                {
                    // Clears only the MSGFLAG_UNMODIFIED bit. The other flags set by the
                    // conversion are kept by masking them with the complement.
                    outlookMSG.SetMessageFlags(outlookMSG.Flags & ~MapiMessageFlags.MSGFLAG_UNMODIFIED);
                    outlookMSG.Save(p_msgFilePath);
                    // A nested call records its own output, so the outermost call deletes the
                    // converted embedded message after it has been attached and saved.
                    if (isRecursive != 0)
                        m_tempPathAttachment.Add(p_msgFilePath);
                    boolResult = true;
                }
                else boolResult = false;

                // clean
                if (createMSG != null)
                {
                    // Setting the references to null after disposing stops the finally block from
                    // disposing them a second time.
                    createMSG.Dispose();
                    createMSG = null;
                }
                if (outlookMSG != null)
                {
                    outlookMSG.Dispose();
                    outlookMSG = null;
                }
                // Only the last attachment object is disposed here, because newAttachment holds
                // just the most recent one.
                if (newAttachment != null)
                {
                    newAttachment.Dispose();
                    newAttachment = null;
                }
          }
         catch (Exception ex)
         {
             // Exceptions not handled inside are logged here, and the method returns false.
             m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
         }
         finally
         {
             // These are non-null here only when an exception skipped the cleanup above.
             if (createMSG != null)
                 createMSG.Dispose();
             if (outlookMSG != null)
                 outlookMSG.Dispose();
             // Only the top-level call deletes every recorded side file, including the output of
             // nested conversions. A failed delete is ignored so the remaining files are still
             // attempted.
             if (isRecursive == 0)
             {
                 if (m_tempPathAttachment != null)
                 {
                     foreach (string stream in m_tempPathAttachment)
                     {
                         try
                         {
                             File.Delete(stream);
                         }
                         catch (Exception ex)
                         {

                         }
                     }
                 }
             }
         }



            return (boolResult);

        }
        #endregion // ConvertEmailToMSG


        #region addDictValuesToMsgHeader

        /// <summary>
        /// Copies each header name and its values into f_createMSG.Headers. Returns false when the
        /// message is null or its header text is empty. Otherwise it returns true once any entry
        /// with at least one value passes the skip checks, even if adding it threw. Entries skipped
        /// by either continue do not count.
        /// </summary>
        public bool addDictValuesToMsgHeader(Dictionary<string, ArrayList> p_dictInternetHeadProps, ref MailMessage f_createMSG, bool p_bAddContenTypeToHeader)
        {
            if (null == f_createMSG || String.IsNullOrEmpty(f_createMSG.Headers.ToString()))
                return false;
            bool boolResult = false;

            try
            {
                // These names are matched case-sensitively, so "Bcc" is not caught by this list.
                // The lower-case check further down catches to, cc and bcc in any case, while From
                // and Subject are skipped only with this exact spelling.
                ArrayList notAdd = new ArrayList() { "To", "From", "Cc", "Subject", "BCc" };
                String strMime = f_createMSG.Headers.ToString();
                if (p_dictInternetHeadProps != null && p_dictInternetHeadProps.Count > 0)
                {
                    foreach (KeyValuePair<string, ArrayList> kvp in p_dictInternetHeadProps)
                    {
                        // Content-Type is copied only when the flag is true. The MSG path passes
                        // false, so the type set by Aspose is not overridden.
                        if ((!p_bAddContenTypeToHeader && kvp.Key.CompareTo("Content-Type") == 0) || notAdd.Contains(kvp.Key))
                            continue;

                        if (kvp.Value != null && kvp.Value.Count > 0)
                        {
                            // An entry whose first value is empty is not added as a header. For
                            // Message-ID, that empty value is written to MessageId instead.
                            if (!String.IsNullOrEmpty((String)kvp.Value[0]))
                            {
                                try
                                {

                                    if (kvp.Key.ToLower() == "to" || kvp.Key.ToLower() == "cc" || kvp.Key.ToLower() == "bcc")
                                    {
                                        continue;
                                    }
                                    // Each value in the list is added in order, so a header that
                                    // repeats, such as several Received lines, keeps every
                                    // occurrence.
                                    f_createMSG.Headers.Add_(kvp.Key, (String)kvp.Value[0]);
                                    if (kvp.Value.Count > 1)
                                    {
                                        for (int count = 1; count < kvp.Value.Count; count++)
                                            f_createMSG.Headers.Add_(kvp.Key, (String)kvp.Value[count]);
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                if (kvp.Key == "Message-ID")
                                {
                                    f_createMSG.MessageId = (String)kvp.Value[0];
                                }

                            }
                            boolResult = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return (boolResult);
        }
        #endregion // addDictValuesToMsgHeader

        #region ConvertEmailToEML

        public bool convertEmailItemToEml(ref TORTEZA.SysMessagingItems.Mail p_emailItem, string p_emlFilePath, string p_tempFolderPath )
        {
            // Passes 0 as the fourth argument, the same value the MSG converter uses to mark an
            // outermost call.
            return convertEmailItemToEml(ref p_emailItem, p_emlFilePath, p_tempFolderPath, 0);
        }
        #endregion // ConvertEmailToEML
    }

}
