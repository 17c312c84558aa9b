// Stand-in for the Itenso RTF library (not available here): parse, interpret and convert to HTML,
// the conversion done by RtfPipe.
using System;
using System.Drawing.Imaging;
using Itenso.Rtf.Converter.Image;

namespace Itenso.Rtf
{
    public interface IRtfGroup
    {
    }

    public interface IRtfDocument
    {
    }
}

namespace Itenso.Rtf.Parser
{
    /// <summary>
    /// The RTF text as parsed.
    /// </summary>
    internal class RtfGroup : IRtfGroup
    {
        internal readonly string Rtf;

        internal RtfGroup(string rtf)
        {
            Rtf = rtf;
        }
    }
}

namespace Itenso.Rtf.Interpreter
{
    /// <summary>
    /// The document that an RTF group describes.
    /// </summary>
    internal class RtfDocument : IRtfDocument
    {
        internal readonly string Rtf;

        internal RtfDocument(string rtf)
        {
            Rtf = rtf;
        }
    }
}

namespace Itenso.Rtf.Support
{
    public static class RtfParserTool
    {
        /// <summary>
        /// Parses RTF text; throws unless it is an RTF group.
        /// </summary>
        public static IRtfGroup Parse(string rtfText)
        {
            if (rtfText == null || !rtfText.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
                throw new ArgumentException("not an RTF document");
            return new Itenso.Rtf.Parser.RtfGroup(rtfText);
        }
    }

    public static class RtfInterpreterTool
    {
        public static IRtfDocument BuildDoc(IRtfGroup rtfGroup)
        {
            return new Itenso.Rtf.Interpreter.RtfDocument(((Itenso.Rtf.Parser.RtfGroup)rtfGroup).Rtf);
        }
    }
}

namespace Itenso.Rtf.Converter.Image
{
    public interface IRtfVisualImageAdapter
    {
    }

    /// <summary>
    /// Names and formats of picture files; the stand-in keeps pictures inline instead.
    /// </summary>
    public class RtfVisualImageAdapter : IRtfVisualImageAdapter
    {
        public RtfVisualImageAdapter(string fileNamePattern, ImageFormat targetFormat)
        {
        }
    }
}

namespace Itenso.Rtf.Converter.Html
{
    public class RtfHtmlConvertSettings
    {
        public RtfHtmlConvertSettings(IRtfVisualImageAdapter imageAdapter)
        {
        }
    }

    public class RtfHtmlConverter
    {
        private readonly IRtfDocument m_document;

        public RtfHtmlConverter(IRtfDocument rtfDocument, RtfHtmlConvertSettings settings)
        {
            m_document = rtfDocument;
        }

        /// <summary>
        /// The document as HTML; pictures are kept inline as data URIs.
        /// </summary>
        public string Convert()
        {
            RtfPipe.RtfHtmlSettings settings = new RtfPipe.RtfHtmlSettings();
            settings.ImageUriGetter = picture => "data:" + picture.MimeType() + ";base64," + System.Convert.ToBase64String(picture.Bytes);
            return RtfPipe.Rtf.ToHtml(((Itenso.Rtf.Interpreter.RtfDocument)m_document).Rtf, settings);
        }
    }
}
