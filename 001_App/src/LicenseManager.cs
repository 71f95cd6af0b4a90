/*
 * Creates, stores and reads an encrypted license record. WriteTrialLicense and ValidateLicense
 * fill the same format string and pass the text to WriteLicense. WriteLicense encrypts it and
 * saves it both to the cache file and through DeploymentInfoStore.jj. ReadLicenseState prefers the
 * cache file, falls back to the stored record, and decodes the fields with ParseLicenseData.
 * ValidateLicense accepts a company key only after a local GenerateKey checksum passes and a web
 * reply parsed by getKeyValues is accepted.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using CalendarService.DTO;
using log4net;

 internal sealed class LicenseManager
    {
        private static readonly ILog _log = LogManager.GetLogger(ResourceStrings.rd(2130897477));
        /// <summary>
        /// The record fields are Trial status, today as the start, today plus SessionTimeout days
        /// as the end (a SessionTimeout of 30 gives a date 30 days ahead), an empty fourth field
        /// and the caller's line.
        /// </summary>
        internal static void WriteTrialLicense(string line)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat(ResourceStrings.rd(2130897498),
                                        LicenseStatus.Trial,
                                        DateTime.Today.ToShortDateString(),
                                        DateTime.Today.AddDays((double)App.AppSettings.SessionTimeout).ToShortDateString(),
                                        string.Empty,
                                        line);

            WriteLicense(sb.ToString());
        }
        /// <summary>
        /// Each step has its own try block, so a failed encryption or file write is logged without
        /// skipping the later steps. If encryption throws, strLicFile stays empty, the file is not
        /// touched, and the empty value still goes to jj.
        /// </summary>
        private static void WriteLicense(string line)
        {
            string strLicFile = string.Empty;

            try
            {
                strLicFile = CryptoHelper.EncryptTripleDes(line.ToString());
            }
            catch
            {
            }

            // Write license data, if license data is not null or empty
            try
            {
                if (!string.IsNullOrWhiteSpace(strLicFile))
                {
                    using (FileStream fs = new FileStream(App.AppSettings.CacheFilePath, FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                            sw.Write(strLicFile);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ResourceStrings.rd(2130897640), ex);
            }

            try
            {
                CalendarService.DeploymentInfo info = new CalendarService.DeploymentInfo();
                info.LicenseData = strLicFile;
                DeploymentInfoStore.jj(info);
            }
            catch (Exception ex)
            {
                _log.Error(ResourceStrings.rd(2130897657), ex);
            }
        }
        /// <summary>
        /// Returns true only when the checksum matches, getKeyValues returns no as true with np at
        /// most 5, and the PurchasedUnlimited record has been written. The stripped key is what
        /// gets posted, while the original companyKey is what gets stored.
        /// </summary>
        internal static bool ValidateLicense(string companyKey, string serialKey)
        {
            string key = companyKey.Replace(ResourceStrings.rd(2130897627), string.Empty);
            string _ExpiryDate, _Hash;
            // The last character picks the layout, so '3' minus '0' gives 3. An empty key, or one
            // too short for the chosen Substring offsets, throws before any try block and reaches
            // the caller.
            int type = key[key.Length - 1] - '\x0030';
            _ExpiryDate = string.Empty;
            _Hash = string.Empty;
            // Each layout takes an 8-character block for GenerateKey and a 5-character block that
            // must equal its result. Types 1, 2 and 5 read the 5 characters first and the 8 at
            // offset 11, 9 or 7. Types 3 and 4 read the 8 first and the 5 at offset 14, and any
            // other value uses the type 1 layout.
            switch (type)
            {
                case 1:
                    _Hash = key.Substring(11, 8);
                    _ExpiryDate = key.Substring(0, 5);
                    break;
                case 2:
                    _Hash = key.Substring(9, 8);
                    _ExpiryDate = key.Substring(0, 5);
                    break;
                case 3:
                    _Hash = key.Substring(0, 8);
                    _ExpiryDate = key.Substring(14, 5);
                    break;
                case 4:
                    _Hash = key.Substring(0, 8);
                    _ExpiryDate = key.Substring(14, 5);
                    break;
                case 5:
                    _Hash = key.Substring(7, 8);
                    _ExpiryDate = key.Substring(0, 5);
                    break;
                default:
                    _Hash = key.Substring(11, 8);
                    _ExpiryDate = key.Substring(0, 5);
                    break;
            }
            string generatedHash = GenerateKey(_Hash);
            if (string.Compare(_ExpiryDate, generatedHash) != 0)
            {
                return false;
            }
            else
            {
                try
                {
                    // Network or reply errors throw into the catch below, which logs them and
                    // returns false without writing a license. An np of 6 rejects the key even
                    // when the status is successful.
                    var validate_result = validate_xero_serial_key(key, serialKey); 
                    
                    if (!validate_result.no || validate_result.np > 5)
                    {
                        return false;
                    }

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(ResourceStrings.rd(2130897498),
                                            LicenseStatus.PurchasedUnlimited,
                                            DateTime.Today.ToShortDateString(),
                                            string.Empty,
                                            companyKey,
                                            serialKey);

                    WriteLicense(sb.ToString());
                    return true;
                }
                catch (Exception ex)
                {
                    _log.Error(ResourceStrings.rd(2130897571), ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// Adds the character codes at even and odd positions separately, multiplies the two sums,
        /// pads the product on the left with 'A' to six characters and keeps the first five. For
        /// ABCDEFGH: 65+67+69+71=272, 66+68+70+72=276, 272*276=75072, padded to A75072, result
        /// A7507.
        /// </summary>
        private static string GenerateKey(string code)
        {
            int _FirstSum = 0;
            int _SecondSum = 0;
            for (int i = 0; i < code.Length; i++)
            {
                if (i % 2 == 0)
                {
                    _FirstSum = _FirstSum + (int)code[i];
                }
                else
                {
                    _SecondSum = _SecondSum + (int)code[i];
                }
            }
            string mixMplicationResult = (_SecondSum * _FirstSum).ToString().PadLeft(6, 'A');
            return mixMplicationResult.Substring(0, 5);
        }
        /// <summary>
        /// Starts with mz false and status NotFound. The stored record from jj() is fetched first
        /// but serves only as a fallback. A failure there leaves deploymentInfo null, which
        /// disables the restore, the fallback and the final comparison.
        /// </summary>
        internal static LicenseState ReadLicenseState()
        {
            _log.Info(ResourceStrings.rd(2130897548));
            CalendarService.DeploymentInfo deploymentInfo = null;
            string line = string.Empty;
            LicenseState licInfo;

            licInfo = new LicenseState();
            licInfo.mz = false;
            licInfo.mu = LicenseStatus.NotFound;
            line = string.Empty;
            deploymentInfo = null;

            try
            {
                deploymentInfo = DeploymentInfoStore.jj();
            }
            catch (Exception ex)
            {
                _log.Error(ResourceStrings.rd(2130897779), ex);
            }

            // Try to get license data from the file system
            try
            {
                using (var fs = new FileStream(App.AppSettings.CacheFilePath, FileMode.Open))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        line = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ResourceStrings.rd(2130897719), ex);
                // If the file cannot be opened but a stored record exists, that record is written
                // back as a new cache file. File.Exists stops an existing but unreadable file from
                // being overwritten. line stays empty, so the stored record is used below.
                if (deploymentInfo != null && !string.IsNullOrWhiteSpace(deploymentInfo.LicenseData))
                {
                    try
                    {
                        if (!File.Exists(App.AppSettings.CacheFilePath))
                        {
                            using (var fs = new FileStream(App.AppSettings.CacheFilePath, FileMode.Create))
                            {
                                using (var sw = new StreamWriter(fs))
                                {
                                    sw.Write(deploymentInfo.LicenseData);
                                }
                            }
                        }
                    }
                    catch (Exception restoreEx)
                    {
                        _log.Error(ResourceStrings.rd(2130897640), restoreEx);
                    }
                }
            }
            try
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    if (deploymentInfo != null)
                    {
                        line = deploymentInfo.LicenseData;
                    }
                }

                if (string.IsNullOrWhiteSpace(line))
                {
                    licInfo.mz = true;
                }
                else
                {                
                    ParseLicenseData(ref licInfo, line);
                    if (licInfo.mx.HasValue)
                    {
                        // my is the number of days from today to mx: tomorrow gives 1, today 0 and
                        // yesterday -1, and any value of 0 or less sets mz.
                        licInfo.my = (licInfo.mx.Value - DateTime.Today).TotalDays;
                        if (licInfo.my <= 0)
                        {
                            licInfo.mz = true;
                        }
                    }
                    else if (licInfo.mu == LicenseStatus.Trial || licInfo.mu == LicenseStatus.PurchasedDateBound)
                    {
                        licInfo.mz = true;
                    }
                }
                // A stored record that differs from the text used turns the status into
                // ValidationFailed. After the fallback both texts are equal, so this fires only
                // when the file holds different text.
                if (deploymentInfo != null && !string.IsNullOrWhiteSpace(deploymentInfo.LicenseData) && string.Compare(deploymentInfo.LicenseData, line) != 0)
                {
                    licInfo.mu = LicenseStatus.ValidationFailed;
                }
            }
            catch (Exception ex)
            {
                licInfo.mu = LicenseStatus.NotFound;
                _log.Error(ResourceStrings.rd(2130897640), ex);
            }
            _log.Info(ResourceStrings.rd(2130897917));
            return licInfo;
        }
        /// <summary>
        /// Splits the decrypted text on ';' and each token on '='. Only the text between the first
        /// and second '=' is used, and keys are upper-cased before matching. Unmatched keys or
        /// status values leave licInfo unchanged.
        /// </summary>
        internal static void ParseLicenseData(ref LicenseState licInfo, string line)
        {
            string licData = CryptoHelper.DecryptTripleDes(line);
            var tokens = licData.Split(';');
            foreach (string token in tokens)
            {
                var keyvalue = token.Split('=');
                string key = keyvalue[0].ToUpper();
                if (key == ResourceStrings.rd(2130897827))
                {
                    if (string.Compare(keyvalue[1], ResourceStrings.rd(2130897013), true) == 0)
                    {
                        licInfo.mu = LicenseStatus.Trial;
                    }
                    else if (string.Compare(keyvalue[1], ResourceStrings.rd(2130896961), true) == 0)
                    {
                        licInfo.mu = LicenseStatus.PurchasedDateBound;
                    }
                    else if (string.Compare(keyvalue[1], ResourceStrings.rd(2130896986), true) == 0)
                    {
                        licInfo.mu = LicenseStatus.PurchasedUnlimited;
                    }
                }
                else if (key == ResourceStrings.rd(2130897845))
                {
                    DateTime startDate;
                    // TryParse uses the current culture, the same one ToShortDateString used when
                    // the record was written. Blank or unparsable dates leave the field unset.
                    if (!string.IsNullOrWhiteSpace(keyvalue[1]) && DateTime.TryParse(keyvalue[1], out startDate))
                    {
                        licInfo.mw = startDate;
                    }
                }
                else if (key == ResourceStrings.rd(2130897797))
                {
                    DateTime expiryDate;
                    if (!string.IsNullOrWhiteSpace(keyvalue[1]) && DateTime.TryParse(keyvalue[1], out expiryDate))
                    {
                        licInfo.mx = expiryDate;
                    }
                }
                else if (key == ResourceStrings.rd(2130897814))
                {
                    if (string.IsNullOrWhiteSpace(keyvalue[1]))
                    {
                        continue;
                    }
                    licInfo.mv = keyvalue[1];
                }
                else if (key == ResourceStrings.rd(2130896999))
                {
                    licInfo.na = keyvalue[1];
                }
            }
        }
        /// <summary>
        /// Posts the serial number and the stripped key as UTF-8 text to a fixed address with the
        /// process's default credentials, reads the whole reply and hands it to getKeyValues. No
        /// exception is caught here.
        /// </summary>
        private static LicenseActivationResult validate_xero_serial_key(string useraccount, string serialnumber)
        {
            WebRequest request;
            byte[] bytes;
            string responseText = string.Empty;

            request = WebRequest.Create(ResourceStrings.rd(2130896947));
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Method = ResourceStrings.rd(2130902187);
            var post_data = string.Format(ResourceStrings.rd(2130897131), serialnumber, useraccount);
            bytes = Encoding.UTF8.GetBytes(post_data);
            request.ContentLength = bytes.Length;
            request.ContentType = ResourceStrings.rd(2130902159);
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    using (StreamReader streamReader = new StreamReader(responseStream))
                    {
                        responseText = streamReader.ReadToEnd();
                    }
                }
            }
                       
            return getKeyValues(responseText);
         }

         
         /// <summary>
         /// Skips blank pairs and compares trimmed names case-insensitively. The status becomes
         /// true on a matching value and no later pair resets it, while the day count keeps the
         /// last value seen. A matched name without '=' throws IndexOutOfRangeException.
         /// </summary>
         private static LicenseActivationResult getKeyValues(string responseText)
         {
             var pairlist = responseText.Split(';');

             bool licenseStatus = false;
             int daysToQuit = 0;

             foreach (var pair in pairlist)
             {
                 if (!string.IsNullOrWhiteSpace(pair))
                 {
                     var key_value = pair.Split('=');

                     if (string.Compare(key_value[0].Trim(), ResourceStrings.rd(2130897092), true) == 0)
                     {
                         if (string.Compare(key_value[1].Trim(), ResourceStrings.rd(2130901257), true) == 0)
                         {
                             licenseStatus = true;
                         }
                     }
                     else if (string.Compare(key_value[0].Trim(), ResourceStrings.rd(2130897113), true) == 0)
                     {
                         // TryParse writes 0 on failure, so an unparsable count overwrites an
                         // earlier one with 0. A value of ' 7 ' trims to 7, which ValidateLicense
                         // rejects.
                         Int32.TryParse(key_value[1].Trim(), out daysToQuit);
                     }
                }
             }          

             return new LicenseActivationResult { no = licenseStatus, np = daysToQuit };
         }
    }
