/*
 * Holds the settings of an encrypted folder's configuration and reads them from XML. load opens
 * the file, finds the cfg or config element, copies each child value into a new instance and
 * checks it against the one combination of cipher, name encoding and IV options accepted here. It
 * throws a wrapped exception on the first mismatch. The salt and encodeNames properties keep
 * paired fields consistent, CreateElement builds text elements with optional attributes, and
 * IsValidFolder only checks that a configuration file exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rentevia.Resources;
using Alphaleonis.Win32.Filesystem;
using System.IO;

namespace Rentevia.Importer
{
    internal class Preferences
    {
        /// <summary>
        /// Either file name makes IsValidFolder accept a folder.
        /// </summary>
        public static string filename = ".encfs6.xml";
        public static string filenameFuture = "Keyfile.bcx";
        /// <summary>
        /// Labels for the supported key sizes, keyed by size in bits.
        /// </summary>
        public static Dictionary<int, string> keySizes = new Dictionary<int, string>
        {
            { 128, "AES-128" },
            { 192, "AES-192" },
            { 256, "AES-256" }
        };

        /// <summary>
        /// Defaults for a new instance; load overwrites each of them from the file.
        /// </summary>
        public string nameAlg = "nameio/stream";
        public int nameAlgMajor = 2;
        public int nameAlgMinor = 1;
        public int keySize = 256;
        public int blockSize = 4096;
        public bool allowHoles = true;
        public int kdfIterations = 5000;
        public int desiredKDFDuration = 500;
        public bool uniqueIV = false;
        public bool chainedNameIV = false;
        public bool externalIVChaining = false;
        public int blockMACBytes;
        public int blockMACRandBytes;
        /// <summary>
        /// Base64 text and its decoded byte length; load rejects a file whose stated length differs
        /// from the decoded one.
        /// </summary>
        public int encodedKeySize;
        public string encodedKeyData;
        public int saltLen;
        public string saltData;
        /// <summary>
        /// True only while nameAlg is the stream encoding; setting it also resets the version to
        /// 2.1 or 1.0 so name and version stay paired.
        /// </summary>
        public bool encodeNames
        {
            get { return nameAlg == "nameio/stream"; }
            set
            {
                if (value)
                {
                    nameAlg = "nameio/stream";
                    nameAlgMajor = 2;
                    nameAlgMinor = 1;
                }
                else
                {
                    nameAlg = "nameio/null";
                    nameAlgMajor = 1;
                    nameAlgMinor = 0;
                }
            }
        }
        /// <summary>
        /// Decodes saltData on every read; the setter updates saltLen to the new byte count, so
        /// both fields stay in step.
        /// </summary>
        public byte[] salt
        {
            get { return Convert.FromBase64String(saltData); }
            set { saltData = Convert.ToBase64String(value); saltLen = value.Length; }
        }

        public static XmlElement CreateElement(XmlDocument doc, string name, string value)
        {
            return CreateElement(doc, name, value, null);
        }

        /// <summary>
        /// Attributes are optional; the value becomes InnerText, so it is escaped when the document
        /// is written.
        /// </summary>
        public static XmlElement CreateElement(XmlDocument doc, string name, string value, Dictionary<string, string> attributes)
        {

            XmlElement e = doc.CreateElement(name);
            if (attributes != null)
                foreach (KeyValuePair<string, string> kvp in attributes)
                {
                    e.SetAttribute(kvp.Key, kvp.Value);
                }
            e.InnerText = value;
            return e;
        }

        /// <summary>
        /// Every failure, including parse and format errors, is rethrown with the configuration
        /// error prefix, and the stream is closed in finally either way.
        /// </summary>
        public static Preferences load(string configPath)
        {
            FileStream fIn = null;

            try
            {
                Preferences preferences = new Preferences();
                fIn = Alphaleonis.Win32.Filesystem.File.OpenRead(Alphaleonis.Win32.Filesystem.Path.GetFullPath(configPath));

                XmlDocument doc = new System.Xml.XmlDocument();
                // Without a resolver, external DTDs and entities are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(fIn);

                // Searches descendants at any depth; an empty match list yields null, which
                // triggers the fallback to the longer tag name.
                XmlNode config = doc.DocumentElement.GetElementsByTagName("cfg")[0];

                if (config == null)
                    config = doc.DocumentElement.GetElementsByTagName("config")[0];

                if (config == null)
                    throw new Exception(Error.Exception_Config_NotFound);

                XmlNode cipher = config["cipherAlg"];
                if (cipher == null)
                    throw new Exception(Error.Exception_Config_NoCipher);

                // A missing child reads as null, which never equals the expected text, so absent
                // cipher details are rejected too.
                if (LoadValue(cipher, "name") != "ssl/aes" || LoadValue(cipher, "major") != "3" || LoadValue(cipher, "minor") != "0")
                    throw new Exception(Error.Exception_Config_WrongChipher);

                XmlNode algorithm = config["nameAlg"];
                if (algorithm == null)
                    throw new Exception(Error.Exception_Config_NoAlgName);
                preferences.nameAlg = LoadValue(algorithm, "name");
                if (preferences.nameAlg != "nameio/null" && preferences.nameAlg != "nameio/stream")
                    throw new Exception(Error.Exception_Config_WrongAlgName);
                // Convert.ToInt32 turns a missing element (null) into 0.
                preferences.nameAlgMajor = Convert.ToInt32(LoadValue(algorithm, "major"));
                preferences.nameAlgMinor = Convert.ToInt32(LoadValue(algorithm, "minor"));

                // This rejects only when both numbers differ from 1 and 0: version 2.3 is
                // rejected, while 2.0 or 1.4 pass.
                if (preferences.nameAlg == "nameio/null" && preferences.nameAlgMajor != 1 && preferences.nameAlgMinor != 0)
                    throw new Exception(Error.Exception_Config_WrongAlgVersion);

                if (preferences.nameAlg == "nameio/stream" && preferences.nameAlgMajor < 1)
                    throw new Exception(Error.Exception_Config_WrongAlgVersion);

                preferences.keySize = Convert.ToInt32(LoadValue(config, "keySize"));

                // A missing keySize reads as 0 and fails this check.
                if (Array.IndexOf(new int[] { 128, 192, 256, 512 }, preferences.keySize) == -1)
                    throw new Exception(Error.Exception_Config_WrongKey);

                preferences.blockSize = Convert.ToInt32(LoadValue(config, "blockSize"));

                // The block size must be a multiple of 16: 4096 passes, while 4100 leaves
                // remainder 4 and is rejected.
                if (preferences.blockSize % 16 > 0)
                    throw new Exception(Error.Exception_Config_WrongBlock);

                // Per-file IVs, chained name IVs, external IV chaining and block MACs are all
                // unsupported, so each must be off or zero.
                preferences.uniqueIV = ToBoolean(LoadValue(config, "uniqueIV"));

                if (preferences.uniqueIV)
                    throw new Exception(Error.Exception_Config_WrongUniqueIV);

                preferences.chainedNameIV = ToBoolean(LoadValue(config, "chainedNameIV"));
                if (preferences.chainedNameIV)
                    throw new Exception(Error.Exception_Config_ChanedNameIV);

                preferences.externalIVChaining = ToBoolean(LoadValue(config, "externalIVChaining"));
                if (preferences.externalIVChaining)
                    throw new Exception(Error.Exception_Config_ExternalIV);

                preferences.blockMACBytes = Convert.ToInt32(LoadValue(config, "blockMACBytes"));
                if (preferences.blockMACBytes > 0)
                    throw new Exception(Error.Exception_Config_BlockMacBytes);

                preferences.blockMACRandBytes = Convert.ToInt32(LoadValue(config, "blockMACRandBytes"));
                if (preferences.blockMACRandBytes > 0)
                    throw new Exception(Error.Exception_Config_BlockMacRandBytes);

                // allowHoles is taken as read, with no check.
                preferences.allowHoles = ToBoolean(LoadValue(config, "allowHoles"));

                preferences.encodedKeySize = Convert.ToInt32(LoadValue(config, "encodedKeySize"));
                preferences.encodedKeyData = LoadValue(config, "encodedKeyData").Trim();

                // Invalid base64 throws FormatException, and a missing element makes Trim throw;
                // both reach the wrapping catch below.
                if (Convert.FromBase64String(preferences.encodedKeyData).Length != preferences.encodedKeySize)
                    throw new Exception(Error.Exception_Config_WrongKeySize);

                preferences.saltLen = Convert.ToInt32(LoadValue(config, "saltLen"));
                preferences.saltData = LoadValue(config, "saltData").Trim();

                if (Convert.FromBase64String(preferences.saltData).Length != preferences.saltLen)
                    throw new Exception(Error.Exception_Config_WrongKeySize);

                // KDF settings are copied without range checks.
                preferences.kdfIterations = Convert.ToInt32(LoadValue(config, "kdfIterations"));
                preferences.desiredKDFDuration = Convert.ToInt32(LoadValue(config, "desiredKDFDuration"));

                return preferences;
            }
            catch (Exception e)
            {
                // The message joins the general error, a blank line and the specific reason; the
                // original exception stays as InnerException.
                throw new Exception(Error.Exception_Config + " \n\n" + e.Message, e);
            }
            finally
            {
                if (fIn != null)
                    fIn.Close();
            }
        }

        public static string LoadAttribute(XmlNode node, string attribute)
        {
            // Returns null when the attribute is absent.
            if (node.Attributes[attribute] != null)
                return node.Attributes[attribute].InnerText;
            return null;
        }

        /// <summary>
        /// node[value] finds only the first direct child element with that name, not deeper
        /// descendants; absent gives null.
        /// </summary>
        private static string LoadValue(XmlNode node, string value)
        {
            if (node[value] != null)
                return node[value].InnerText;
            return null;
        }

        /// <summary>
        /// The text must be an integer: "1" or any nonzero number gives true, "0" or a missing
        /// element gives false, and "true" throws FormatException.
        /// </summary>
        private static bool ToBoolean(string value)
        {
            return Convert.ToBoolean(Convert.ToInt32(value));
        }

        /// <summary>
        /// Looks only for either file directly inside path; the contents are not read or validated.
        /// </summary>
        public static bool IsValidFolder(string path)
        {
            return Alphaleonis.Win32.Filesystem.File.Exists(System.IO.Path.Combine(path, filename)) || 
                Alphaleonis.Win32.Filesystem.File.Exists(System.IO.Path.Combine(path, filenameFuture));
        }
    }
}
