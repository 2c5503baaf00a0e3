using Ionic.Zip;
using PelvaLor.Interfaces;
using System;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace PelvaLor.Classes
{
    /// <summary>
    /// COM-visible authorization check for one application. Initialize must run first with a
    /// matching product ID. Until then the public operations do nothing and return false or an
    /// empty string. Stored authorization is split between ndtsec.zip in the app's AppData folder
    /// and the registry value RNCode, and both parts are needed.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class AuthProvider : IAuthProvider
    {
        #region Variables

        /// <summary>
        /// The same password is used for writing and extracting the zip. Changing it makes existing
        /// files unreadable, so Professional would downgrade them.
        /// </summary>
        private const string _zPass = "ZIP_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// 256-bit AES. Every key handed to it is a Base64 string.
        /// </summary>
        private EncryptionProvider _objED = new EncryptionProvider(256);
        private RegistryProvider _objReg;
        private FileWriter _logWriter;

        private ZalvoviaApp _application;
        private bool _validPID;
        private string _path;
        private string _validationLog = "";
        /// <summary>
        /// Base64 of 32 random bytes (44 chars), made fresh by each upgrade. It encrypts the
        /// reference-number hash and is stored unencrypted as the first string of the zip entry.
        /// </summary>
        private string _rnk;
        /// <summary>
        /// Base64 AES key supplied by the caller, used for the outer encryption of all four hashes.
        /// </summary>
        private string _authPass = "";
        private string _zipPass = "";

        #endregion

        public AuthProvider()
        {
        }

        /// <summary>
        /// Sets up the authorization provider with the correct product id
        /// </summary>
        /// <param name="app">Zalvovia Application to set authorisation for.</param>
        /// <param name="pid">The Product ID to validate with.</param>
        /// <param name="authPass">Password used to encrypt authorization values.</param>
        /// <remarks>
        /// <para><strong>Contract Application = 1</strong>Pid = "HuWIMm2bX3GMJZt"</para>
        /// <para><strong>Equipment Application = 2</strong>Pid = "0aSs8Jb7Uen1fJn"</para>
        /// <para><strong>Hospitality Application = 3</strong>Pid = "CeM9XNxBTbqeoOr"</para>
        /// <para><strong>Property Application = 4</strong>Pid = "3Ybyfyc0OCnzfkS"</para>
        /// <para><strong>Relations Application = 5</strong>Pid = "8kQSTPDd1Vl92KK"</para>
        /// <para><strong>Storage Application = 6</strong>Pid = "m0NTqpIhEnp7hly"</para>
        /// <para><strong>Vehicle Application = 7</strong>Pid = "z6Ss9ITXGp0zlVA"</para>
        /// </remarks>
        public void Initialize(int app, string pid, string authPass)
        {
            _application = (ZalvoviaApp)app;

            // The product ID must equal the table entry for the same app. Otherwise _validPID
            // stays false and later calls are no-ops.
            if (pid == ProductIDProvider.GetAppID(_application))
            {
                _validPID = true;
                _authPass = authPass;
                // Must name the same folder that ReadValuesFromFile and InitiateDowngrade rebuild.
                // It also decides which drive GenerateDSHash binds to.
                _path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + ZalvoviaApplication.GetRegVName(_application);
                _objReg = new RegistryProvider("HKEY_CURRENT_USER", "Software", ZalvoviaApplication.GetRegVName(_application));
            }
            else
            {
                _validPID = false;
            }
        }


        #region Code Generators

        /// <summary>
        /// Generates the hash for the active disk
        /// </summary>
        /// <returns>The hash of the active disk as a string</returns>
        private string GenerateDSHash()
        {
            // Binds the authorization to the volume serial of the drive holding _path. Throws
            // InvalidDataException when no serial is found, so callers never hash an empty value.
            string dsVal = "";
            ManagementObjectSearcher searcher;
            string diskName;
            try
            {
                searcher = new ManagementObjectSearcher("SELECT * from Win32_LogicalDisk");

                // "C:\Users\..." gives root "C:\", and trimming leaves "C:", the form DeviceID
                // uses.
                diskName = Path.GetPathRoot(_path).TrimEnd('\\');
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    if (queryObj["DeviceID"].ToString() == diskName)
                    {
                        dsVal = FormatDS(queryObj["VolumeSerialNumber"].ToString());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // WMI failures fall through to the emptiness check below and end in the same
                // exception.
                dsVal = "";
                Console.WriteLine(ex.Message);
            }
            

            if (dsVal.Length > 0)
            {
                dsVal = HashProvider.GetHash(dsVal);
            }
            else
            {
                throw new InvalidDataException("Information ID #001 could not be obtained");
            }


            return dsVal;
        }


        /// <summary>
        /// Formats the hard disk serial ID to a decimal
        /// </summary>
        /// <param name="val">String representation of the disk serial ID</param>
        /// <returns>A decimal representation of the disk serial ID</returns>
        private string FormatDS(string val)
        {
            // Each output char is ceil((this char + sum of following chars) / count of following
            // chars × (1 + position/10)), with positions counted from 1. For "ABC", position 1
            // gives (65+66+67)/2 = 99, × 1.1 = 108.9, so char 109.
            char[] chars = new char[val.Length];
            int tempVal = 0;
            int charMult;
            for (int i = 1; i <= val.Length; i++)
            {
                charMult = 0;
                tempVal = val[i-1];
                for (int j = val.Length - 1; j >= i; j--)
                {
                    tempVal += val[j];
                    charMult++;
                }

                chars[i-1] = (char)Math.Ceiling((tempVal / (double)charMult) * (1 + i / 10.0));                
            }

            return new string(chars);
        }

        /// <summary>
        /// Generates the hash for the reference number
        /// </summary>
        /// <returns>The hash of the reference number as a string</returns>
        private string GenerateRNHash()
        {
            // Unlike the other parts this value is not hashed; it is the hex form from FormatRN. A
            // missing reference number makes ReadValue return null, the formatting fails, and
            // InvalidDataException is thrown.
            string registeredRN = "";
            string retVal = "";

            try
            {
                registeredRN = _objReg.ReadValue("Reference Number");
                retVal = FormatRN(registeredRN);
            }
            catch (Exception ex)
            {
                retVal = "";
                Console.WriteLine(ex.Message);
            }
            

            if (retVal.Length == 0)
            {
                throw new InvalidDataException("Information ID #002 could not be obtained");
            }

            return retVal;
        }

        /// <summary>
        /// Formats the ref number to hex value
        /// </summary>
        /// <param name="val">Value to format</param>
        /// <returns>Value containing hex representation of RN's</returns>
        private string FormatRN(string val)
        {
            // Removes dashes and spaces, reverses the string and writes each char code in hex
            // without padding. "12-3" gives "333231".
            string tempVal = "";
            val = val.Replace("-", "");
            val = val.Replace(" ", "");
            for (int i = val.Length - 1; i >= 0; i--)
            {
                tempVal = tempVal + ((int)val[i]).ToString("X");

            }
            return tempVal;
        }

        /// <summary>
        /// Generates the hash for the product id
        /// </summary>
        /// <returns>The hash of the product id as a string</returns>
        private string GeneratePIHash()
        {
            // A 96-char hash of the table product ID. Changing that table entry invalidates
            // existing authorizations.
            string pi_Val = ProductIDProvider.GetAppID(_application);
            pi_Val = HashProvider.GetHash(pi_Val);
            return pi_Val;
        }

        /// <summary>
        /// Generates the hash for the user name
        /// </summary>
        /// <param name="insensitive">Determines whether to have the user name to be case insensitive</param>
        /// <returns>The hash of the user name as a string</returns>
        private string GenerateUserHash(bool insensitive)
        {
            // UpgradeApplication stores the lowercase form. ValidateUNHash tries the exact name
            // first, then the lowercase one.
            string userVal = "";
            string tempUN = Environment.UserName;
            if (insensitive)
            {
                tempUN = tempUN.ToLower();
            }

            userVal = HashProvider.GetHash(tempUN);

            return userVal;
        }
        #endregion


        #region IO Operations

        /// <summary>
        /// Writes authorized values to disk file & registry
        /// </summary>
        /// <param name="val">Encrypted values to be written</param>
        /// <returns>Boolean representing success or failure of this process</returns>
        private bool WriteValuesToFile(string val)
        {
            // Chunks 0, 2, 3 and 4 go into the zip with the key, and chunk 1 goes into the
            // registry. The old file is deleted before saving, so a failure after the delete
            // leaves no file.
            bool successful = false;
            try
            {
                string fullPath = _path + "\\ndtsec.zip";
                string[] values = GetValuesToWrite(val);

                // null means the ciphertext could not be split into five chunks.
                if (values != null)
                {
                    // Deleting first means the archive holds only the entry written here.
                    if (File.Exists(fullPath))
                    {
                        File.Delete(fullPath);
                    }

                    ZipFile zFile = new ZipFile(fullPath);
                    zFile.Password = _zPass;

                    MemoryStream memStream = new MemoryStream();
                    BinaryWriter binWriter = new BinaryWriter(memStream);
                    // The write order is fixed: key, chunk 2, chunk 0, chunk 4, chunk 3.
                    // ReadValuesFromFile reads them back as vals[0..4], and Professional
                    // reassembles them from that mapping, so change all three together.
                    binWriter.Write(_rnk);
                    binWriter.Write(values[2]);
                    binWriter.Write(values[0]);
                    binWriter.Write(values[4]);
                    binWriter.Write(values[3]);
                    binWriter.Flush();

                    // StreamToByteArray rewinds the stream, so the position the writer left does
                    // not matter.
                    zFile.AddEntry("ndtsec.nsc", Conversion.StreamToByteArray(memStream));
                    zFile.Save();

                    zFile = null;
                    memStream.Close();
                    memStream = null;
                    binWriter.Close();
                    binWriter = null;

                    // Runs only after the zip was saved. The method's result is then the registry
                    // outcome.
                    successful = WriteValuesToRegistry(values[1]);
                }
            }
            catch (Exception ex)
            {
                successful = false;
                Console.WriteLine(ex.Message);
            }

            return successful;
        }

        /// <summary>
        /// Writes authorized value to registry
        /// </summary>
        /// <param name="val">Encrypted values to be written</param>
        /// <returns>Boolean representing success or failure of this process</returns>
        private bool WriteValuesToRegistry(string val)
        {
            bool successful = false;

            try
            {
                _objReg.WriteValue("RNCode", val);
                successful = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                successful = false;
            }

            return successful;
        }

        /// <summary>
        /// Breaks encrypted value into 5 chunks
        /// </summary>
        /// <param name="val">Encrypted value to split</param>
        /// <returns>String array contain broken up chunks</returns>
        private string[] GetValuesToWrite(string val)
        {
            // Chunk length is ceil(length / 5). The first four chunks take that many chars and the
            // last takes the rest: 23 chars give 5,5,5,5,3. With 6 chars the length is 2 and the
            // fourth chunk starts at index 6, so Substring throws and null is returned.
            string[] values = new string[5];
            try
            {
                double tLength = val.Length / 5.0;
                if (tLength % 1 != 0)
                {
                    tLength = Math.Ceiling(tLength);
                }

                values[0] = val.Substring(0, (int)tLength);
                values[1] = val.Substring((int)tLength, (int)tLength);
                values[2] = val.Substring((int)tLength * 2, (int)tLength);
                values[3] = val.Substring((int)tLength * 3, (int)tLength);
                values[4] = val.Substring((int)tLength * 4);
            }
            catch (Exception ex)
            {
                values = null;
                Console.WriteLine(ex.Message);
            }
            return values;
        }



        /// <summary>
        /// Reads stored authorization values from disk.
        /// </summary>
        /// <returns>String array with zeroed first value if authorization does not exist</returns>
        private string[] ReadValuesFromFile()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            path = path + "\\" + ZalvoviaApplication.GetRegVName(_application) + "\\ndtsec.zip";

            MemoryStream inStream = new MemoryStream();
            // A missing file returns five null entries, not null. null is returned only when
            // opening, extracting or reading fails, and Professional checks only for null.
            string[] vals = new string[5];

            AddLogLine("Authorization File Path: " + path);
            if (File.Exists(path))
            {
                AddLogLine("Authorization File: Found.");
                _validationLog += Environment.NewLine;

                try
                {
                    ZipFile inFile = ZipFile.Read(path);
                    AddLogLine("Authorization File Open: Success");
                    // Only the first entry is read, so the archive must hold just ndtsec.nsc.
                    ZipEntry entry = inFile[0];
                    entry.ExtractWithPassword(inStream, _zPass);
                    AddLogLine("Authorization File Decrypt: Success");
                    BinaryReader br = new BinaryReader(inStream);
                    // Extraction leaves the stream at its end, so it must be rewound before
                    // reading.
                    inStream.Seek(0, SeekOrigin.Begin);
                    vals[0] = br.ReadString();
                    vals[1] = br.ReadString();
                    vals[2] = br.ReadString();
                    vals[3] = br.ReadString();
                    vals[4] = br.ReadString();
                    AddLogLine("Authorization File Read: Success");
                    inStream.Close();
                    inStream = null;
                    br.Close();
                    br = null;
                    entry = null;
                    inFile.Dispose();
                    inFile = null;

                }
                catch (Exception ex)
                {
                    vals = null;
                    AddLogLine("Authorization File Read Error: " + ex.Message);
                }

            }
            else
            {
                AddLogLine("Authorization File: Not Found");
            }

            return vals;
        }

        /// <summary>
        /// Reads encrypted authorization value from registry
        /// </summary>
        /// <returns>Encrypted authorization value from registry</returns>
        private string ReadValueFromRegistry()
        {
            // Always returns a string. "" for a missing value or a read error makes Professional
            // fail the check.
            string val = "";
            try
            {
                val = _objReg.ReadValue("RNCode");
                if (val != null)
                {
                    AddLogLine("Authorization Registry Read: Success");
                    AddLogLine("Authorization Registry Value: " + val);
                }
                else
                {
                    val = "";
                    AddLogLine("Authorization Registry Read: Fail - No Value ");
                }
            }
            catch (Exception ex)
            {
                val = "";
                AddLogLine("Authorization Registry Read: Fail; " + ex.Message);
            }
            _validationLog += Environment.NewLine;
            return val;
        }

        #endregion


        #region Validations

        /// <summary>
        /// Checks if registered disk hash equal to the hard drive this application is on
        /// </summary>
        /// <param name="prevHash">Hash to compare against</param>
        /// <returns>Boolean representing whether hashes are identical or not</returns>
        private bool ValidateDiskHash(string prevHash)
        {
            // prevHash is the first 96 chars of the decrypted value. GenerateDSHash may throw, and
            // Professional's catch turns that into a failure.
            bool valid = false;
            string cHash = "";
            AddLogLine("==Validating Disk Hash==");
            cHash = GenerateDSHash();
            AddLogLine("Registered Dish Hash: " + prevHash);
            AddLogLine("Current Disk Hash: " + cHash);
            valid = (prevHash == cHash);
            AddLogLine("Disk Hash Valid: " + valid);
            _validationLog += Environment.NewLine;
            return valid;
        }

        /// <summary>
        /// Checks if registered RN hash is equal to hashed RN
        /// </summary>
        /// <param name="final">Decrypted authorization value holding the encrypted RN hash</param>
        /// <returns>Boolean representing whether hashes are identical or not</returns>
        private bool ValidateRNHash(string final)
        {
            bool valid = false;
            string prevHash = "";
            string cHash = "";
            AddLogLine("==Validating RN Hash==");
            AddLogLine("Decrypting RN Hash");
            // The decrypted layout is disk hash (96) + encrypted RN hash + PI hash (96) + user
            // hash (96). Every hash is 96 hex chars from SHA-384, so the middle part is length −
            // 288 chars from index 96. It is decrypted with _rnk read from the file.
            prevHash = _objED.DecryptString(final.Substring(96, (final.Length - (96 * 3))), _rnk);
            AddLogLine("Registered RN Hash: " + prevHash);
            cHash = GenerateRNHash();
            AddLogLine("Current RN Hash: " + GenerateRNHash());
            valid = (prevHash == cHash);
            AddLogLine("Valid RN Hash: " + valid);
            _validationLog += Environment.NewLine;
            return valid;
        }

        /// <summary>
        /// Checks if registered product id hash is equal to hashed product id
        /// </summary>
        /// <param name="prevHash">Hash to compare against</param>
        /// <returns>Boolean representing whether hashes are identical or not</returns>
        private bool ValidatePIHash(string prevHash)
        {
            bool valid = false;
            string cHash = "";
            AddLogLine("==Validating PI Hash==");
            AddLogLine("Registered PI Hash: " + prevHash);
            cHash = GeneratePIHash();
            AddLogLine("Current PI Hash: " + cHash);
            valid = (prevHash == cHash);
            AddLogLine("Valid PI Hash: " + valid);
            _validationLog += Environment.NewLine;
            return valid;
        }

        /// <summary>
        /// Checks if registered user name hash is equal to hashed user name
        /// </summary>
        /// <param name="prevHash">Hash to compare against</param>
        /// <returns>Boolean representing whether hashes are identical or not</returns>
        private bool ValidateUNHash(string prevHash)
        {
            bool valid = false;
            string cHash = "";
            AddLogLine("==Validating User Hash==");
            AddLogLine("Registered User Hash: " + prevHash);
            // The exact name is tried first, then lowercase. Upgrade stored the lowercase hash, so
            // a mixed-case name passes only on the second check.
            cHash = GenerateUserHash(false);
            AddLogLine("Current User Hash (S): " + cHash);
            valid = (prevHash == cHash);
            AddLogLine("Valid User Hash (S): " + valid);
            if (!valid)
            {
                cHash = GenerateUserHash(true);
                AddLogLine("Current User Hash (I): " + cHash);
                valid = (prevHash == cHash);
                AddLogLine("Valid User Hash (I): " + valid);
            }

            if (!valid)
            {
                AddLogLine("Downgrade UN: " + Environment.UserName);
            }

            _validationLog += Environment.NewLine;
            return valid;
        }

        #endregion


        #region Logging

        /// <summary>
        /// Adds a line to the existing log text
        /// </summary>
        /// <param name="line">Text to add to log</param>
        private void AddLogLine(string line)
        {
            // The first line of a fresh buffer gets the start header. SetupLogWriter empties the
            // buffer, so each session gets exactly one.
            string date = DateTime.Now.ToString();
            if (_validationLog.Length == 0)
            {
                _validationLog = date + " VALIDATION LOG START" + Environment.NewLine + Environment.NewLine;
            }
            _validationLog += date + " " + line + Environment.NewLine;
        }

        private string GetLogEndIndicator()
        {
            return new string('-', 64);
        }

        #endregion

        /// <summary>
        /// Removes both halves of the authorization, the registry chunk and the zip.
        /// </summary>
        private void InitiateDowngrade()
        {
            // DeleteValue skips an absent key or value, so repeating a downgrade does not throw.
            _objReg.DeleteValue("RNCode");

            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            path = path + "\\" + ZalvoviaApplication.GetRegVName(_application) + "\\ndtsec.zip";

            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        #region Public Methods

        /// <summary>
        /// Generates a unique key to be used when encrypting values
        /// </summary>
        /// <returns>A string value to be used as a unique key when encrypting</returns>
        public string GetUniqueKey(int size)
        {
            // Creates a strong random number generator
            string val = "";
            // Returns an empty string when the product ID was not validated. Otherwise it is
            // Base64 of size random bytes: 32 bytes give 44 chars.
            if (_validPID)
            {
                CspParameters cspParams = new CspParameters(24);
                RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider(cspParams);
                byte[] rndNumbers = new byte[size];
                // Gets the requested number of random byte values from random number generator
                rngCsp.GetBytes(rndNumbers);
                // Converts byte array into string value
                val = Conversion.ConvertToString(rndNumbers);
            }

            return val;
        }

        /// <summary>
        /// Checks whether the application authorization is professional
        /// </summary>
        /// <returns>Boolean indicating whether the application is professional</returns>
        public bool Professional()
        {
            // Any failure, including a missing file or registry value, deletes the stored
            // authorization through RemoveRegistrationInfo. The log is written whether the check
            // passes or not.
            bool valid = false;
            SetupLogWriter();
            if (_validPID)
            {
                string[] rawEncVal = ReadValuesFromFile();
                string encRegVal = ReadValueFromRegistry();

                if ((encRegVal != "") && (rawEncVal != null))
                {
                    try
                    {
                        _rnk = rawEncVal[0];
                        AddLogLine("==Decrypting Authorization==");
                        // Rebuilds chunks 0–4 in their original order from the file slots and the
                        // registry chunk; see WriteValuesToFile.
                        string decVal = _objED.DecryptString(rawEncVal[2] + encRegVal + rawEncVal[1] + rawEncVal[4] + rawEncVal[3], _authPass);
                        AddLogLine("Decrypt Success");
                        _validationLog += Environment.NewLine;
                        // Checks stop at the first mismatch, so later hashes are neither computed
                        // nor logged.
                        valid = ValidateDiskHash(decVal.Substring(0, 96));
                        if (valid)
                        {
                            valid = ValidateRNHash(decVal);
                        }
                        if (valid)
                        {
                            // The PI hash is the second-to-last 96 chars and the user hash the
                            // last 96.
                            valid = ValidatePIHash(decVal.Substring(decVal.Length - (96 * 2), 96));
                        }
                        if (valid)
                        {
                            valid = ValidateUNHash(decVal.Substring(decVal.Length - 96));
                        }

                    }
                    catch (Exception ex)
                    {
                        valid = false;
                        AddLogLine("Authorization Validation Error: " + ex.Message);
                        _validationLog += Environment.NewLine;
                    }
                }
            }

            if (!valid)
            {
                AddLogLine("Authorization Validation Failed");
                AddLogLine("Initiating Downgrade");
                RemoveRegistrationInfo();
            }
            else
            {
                AddLogLine("Authorization Validation Passed");
            }
            EndLogWriter();
            return valid;
        }

        /// <summary>
        /// Attempts to upgrade the application to a professional version
        /// </summary>
        public bool UpgradeApplication()
        {
            bool successful = false;
            if (_validPID)
            {
                SetupLogWriter();
                try
                {
                    AddLogLine("Application Upgrade Request Received");
                    // Each upgrade uses a fresh key, so files written by earlier upgrades cannot
                    // be decrypted with it.
                    _rnk = GetUniqueKey(32);
                    string encRnHash = _objED.EncryptString(GenerateRNHash(), _rnk);

                    // This concatenation order defines the layout that ValidateRNHash and
                    // Professional slice by. GenerateDSHash and GenerateRNHash throw on missing
                    // data before anything is written.
                    string encValues = _objED.EncryptString(GenerateDSHash() + encRnHash + GeneratePIHash() + GenerateUserHash(true), _authPass);
                    successful = WriteValuesToFile(encValues);
                    AddLogLine("Upgrade UN: " + Environment.UserName);
                    AddLogLine("Application Upgrade: Successful");
                }
                catch (Exception ex)
                {
                    successful = false;
                    AddLogLine("Application Upgrade: Failed");
                    AddLogLine("Reason: " + ex.Message);
                }
                EndLogWriter();
            }
            return successful;
        }

        /// <summary>
        /// Resets the registered reference numbers and runs in lite mode
        /// </summary>
        public void RemoveRegistrationInfo()
        {
            // This overload writes no log of its own, because Professional calls it while its own
            // log session is open.
            if (_validPID)
            {
                InitiateDowngrade();
            }
        }

        /// <summary>
        /// Resets the registered reference numbers and runs in lite mode
        /// </summary>
        /// <param name="reason">Reason for un-registering data</param>
        public void RemoveRegistrationInfo(string reason)
        {
            if (_validPID)
            {
                // Starts a new log session, which clears any buffered log text.
                SetupLogWriter();
                AddLogLine("External Downgrade Request Received");
                AddLogLine("Reason: " + reason);
                AddLogLine("Initiating Downgrade");
                InitiateDowngrade();
                EndLogWriter();
            }
        }
        #endregion

        #region LogWriter
        private void SetupLogWriter()
        {
            // Appends to ZalvoviaValidationLog.log in the app folder. The folder must already
            // exist, because StreamWriter does not create it.
            _logWriter = new FileWriter(_path, "ZalvoviaValidationLog.log");
            _logWriter.CreateFile();
            _validationLog = "";
        }

        private void EndLogWriter()
        {
            AddLogLine("VALIDATION LOG END");
            _validationLog += GetLogEndIndicator();
            _validationLog += Environment.NewLine;
            
            // The whole session is written in one call, so nothing reaches the file if an
            // exception escapes before this point.
            _logWriter.WriteLine(_validationLog);
            _logWriter.CloseFile();
            _logWriter = null;
        }

        #endregion

    }
}
