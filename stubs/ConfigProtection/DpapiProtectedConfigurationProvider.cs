// Stand-in for the Windows DPAPI protected configuration provider (not implemented by Mono):
// encrypts a configuration section with ProtectedData, which Mono implements.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ConfigProtection
{
    public class DpapiProtectedConfigurationProvider : ProtectedConfigurationProvider
    {
        private DataProtectionScope m_scope = DataProtectionScope.CurrentUser;

        public override void Initialize(string name, NameValueCollection config)
        {
            if (string.Equals(config["useMachineProtection"], "true", StringComparison.OrdinalIgnoreCase))
                m_scope = DataProtectionScope.LocalMachine;
            config.Remove("useMachineProtection");
            // keyEntropy is dropped and null entropy is passed to ProtectedData, unlike the .NET
            // DPAPI provider, which uses that value as extra entropy.
            config.Remove("keyEntropy");
            base.Initialize(name, config);
        }

        public override XmlNode Encrypt(XmlNode node)
        {
            byte[] cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(node.OuterXml), null, m_scope);
            XmlDocument document = new XmlDocument();
            document.LoadXml("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(cipher) + "</CipherValue></CipherData></EncryptedData>");
            return document.DocumentElement;
        }

        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            XmlNode cipherValue = encryptedNode.SelectSingleNode("//CipherValue");
            byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(cipherValue.InnerText.Trim()), null, m_scope);
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            document.LoadXml(Encoding.UTF8.GetString(plain));
            return document.DocumentElement;
        }
    }
}
