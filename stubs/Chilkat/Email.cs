// Stand-in for Chilkat (commercial, native, not available here): loading and saving an EML message, on MimeKit.
using System;
using MimeKit;

namespace Chilkat
{
    public class Email : IDisposable
    {
        private MimeMessage m_message;

        public bool LoadEml(string mimePath)
        {
            m_message = MimeMessage.Load(mimePath);
            return true;
        }

        public bool SaveEml(string filename)
        {
            m_message.WriteTo(filename);
            return true;
        }

        public void Dispose()
        {
            if (m_message != null)
                m_message.Dispose();
        }
    }
}
