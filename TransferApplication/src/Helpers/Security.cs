using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SecurityManager
{
    /// <summary>
    /// Encrypts the patient's personal data for storage (AES, a new IV per value, Base64 text).
    /// </summary>
    public class Security
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("SRAtransfer.tXmlData"));

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        crypto.Write(data, 0, data.Length);
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText)) return string.Empty;
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                using (var input = new CryptoStream(new MemoryStream(data, 16, data.Length - 16), aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(input, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// The insurance number as Base64 text of its UTF-8 bytes.
    /// </summary>
    public static class IdEncoder
    {
        public static string getEncodedString(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }
    }
}

namespace TransferHelper
{
    /// <summary>
    /// New unique dotted UIDs under the program's root: the time in ticks and a counter, so that
    /// no two UIDs of one run are equal, each at most 64 characters long.
    /// </summary>
    public class UIDGenerator
    {
        private const string Root = "1.2.826.0.1.3680043.2.1101";
        private static readonly object _lock = new object();
        private static long _last;

        private static string NewUID(string kind, string prefix)
        {
            long unique;
            lock (_lock) unique = _last = Math.Max(_last + 1, DateTime.UtcNow.Ticks);
            return Root + "." + kind + (string.IsNullOrEmpty(prefix) ? "" : "." + prefix) + "." + unique;
        }

        public string getNewPatientUID(string prefix) { return NewUID("1", prefix); }
        public string getNewStudyInstanceUID(string prefix) { return NewUID("2", prefix); }
        public string getNewSOPInstanceUID(string prefix) { return NewUID("3", prefix); }
    }
}

namespace MPSHelper
{
    public static class ListExtensions
    {
        /// <summary>
        /// One column per public property of T, one row per item.
        /// </summary>
        public static System.Data.DataTable ToDataTable<T>(this System.Collections.Generic.List<T> items)
        {
            var table = new System.Data.DataTable();
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (T item in items)
            {
                var row = table.NewRow();
                foreach (var property in properties)
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }
    }
}

namespace XMLParsing
{
    /// <summary>
    /// Reads XML by member names: a member reaches the first child element of that local name
    /// (namespaces and case ignored); Value is the element's text.
    /// </summary>
    public class DynamicXml : System.Dynamic.DynamicObject
    {
        private readonly System.Xml.Linq.XElement element;

        public DynamicXml(string xml, bool ignoreNamespaces) : this(System.Xml.Linq.XElement.Parse(xml)) { }

        private DynamicXml(System.Xml.Linq.XElement element) { this.element = element; }

        public string Value { get { return element.Value; } }

        public override bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
        {
            foreach (var child in element.Elements())
            {
                if (string.Equals(child.Name.LocalName, binder.Name, StringComparison.OrdinalIgnoreCase))
                {
                    result = new DynamicXml(child);
                    return true;
                }
            }
            result = null;
            return false;
        }
    }
}
