/*
 * Builds a key-to-text translation table from a language file in the install directory and answers
 * lookups from it, falling back to the key itself when a key is missing. The constructor loads the
 * table once. The file is picked by the Language value under the CurrentUser Software\VelriTro
 * registry key, and the default file is used when the chosen one is absent. Lines whose trimmed
 * text starts with IMM, and IDP_DEFAULT_1STLINE_ keys, are also written to the MasterLanguage
 * subkey. After a non-default language loads, the default file is read a second time to fill only
 * keys that are absent or empty.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Win32.SafeHandles;
using StedySoft.SenseSDK;
using SDK = StedySoft.SenseSDK.DrawingCE; using SS = StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Microsoft.WindowsMobile.PocketOutlook;
using Ionic.Zip;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace VelriTro
{
    public class VelriTro_Language
    {
        Dictionary<string, string> map = new Dictionary<string, string>();

        public VelriTro_Language()
        {
            LoadResourceFile();
        }

        /// <summary>
        /// A missing key raises KeyNotFoundException, which is caught, so the caller gets the key
        /// back as the displayed text.
        /// </summary>
        public string Get(string key)
        {
            try
            {
                return map[key];
            }
            catch
            {
                return key;
            }
        }

        /// <summary>
        /// Overwrites any text already loaded for the key, or inserts it.
        /// </summary>
        public void Add(string key, string text)
        {
            map[key] = text;
        }

        void LoadResourceFile()
        {
            try
            {
                // True whenever the default file is the one being loaded, which suppresses the
                // second, fill-in pass below.
                bool bInvalidLanguage = true;
                // CreateSubKey opens the key or creates it, so the GetValue defaults apply on a
                // first run with no stored values.
                RegistryKey keybase = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                string INSTALL_DIR = (string)keybase.GetValue("InstallDir", "\\program files\\VelriTro");
                string LANGUAGE_TYPE = (string)keybase.GetValue("Language", "default");
                keybase.Close();
                RegistryKey masterLanguage = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\MasterLanguage");
                // For example, InstallDir "\program files\VelriTro" and Language "fr" give
                // "\program files\VelriTro\language_fr.txt".
                string filename = INSTALL_DIR;
                if (!filename.EndsWith("\\")) filename += "\\";
                filename += "language_";
                filename += LANGUAGE_TYPE;
                filename += ".txt";
                if (LANGUAGE_TYPE != "default") { bInvalidLanguage = false; }
                // Falling back also marks the language invalid, so the default file is not read
                // twice.
                if (!File.Exists(filename))
                {
                    // use the default language pack
                    filename = INSTALL_DIR;
                    if (!filename.EndsWith("\\")) filename += "\\";
                    filename += "language_default.txt";
                    bInvalidLanguage = true;
                    // With neither file present, the map stays empty and Get returns every key
                    // unchanged.
                    if (!File.Exists(filename))
                    {
                        SDK.SenseAPIs.SenseMessageBox.Show("No Language file found in programs dir of CHTS", "VelriTro", SenseMessageBoxButtons.OK);
                        masterLanguage.Close();
                        return;
                    }
                }
                TextReader reader = new StreamReader(filename);
                string line = line = reader.ReadLine();
                while (line != null)
                {
                    // The "-" and ISM tests run on the untrimmed line, so a line with leading
                    // spaces before "-" is not skipped.
                    if (!line.StartsWith("-")) // group line so not really text
                    {
                        if (line.IndexOf("=") != -1)
                        {
                            if (!line.StartsWith("ISM"))
                            {
                                // The key is the text before the first "=", upper-cased, and the
                                // value is everything after it. For "a = b" the key is "A " and
                                // the value is " b", because Trim only strips the line's ends.
                                line = line.Trim();
                                string key = line.Substring(0, line.IndexOf("=")).ToUpper();
                                string value = line.Substring(line.IndexOf("=") + 1);
                                // IMM entries go only to the registry and never into the map, so
                                // Get cannot return them.
                                if (line.StartsWith("IMM"))
                                {
                                    try
                                    {
                                        // A failed write is ignored and the load continues.
                                        masterLanguage.SetValue(key, value);

                                    }
                                    catch { }// we could have text larger than 255 chars
                                }
                                else
                                {
                                    // A key repeated later in the file replaces the earlier text.
                                    map[key] = value;
                                    if (line.StartsWith("IDP_DEFAULT_1STLINE_"))
                                    {
                                        // write these to registry too, so wizards can check that language pack
                                        // was previously installed
                                        try
                                        {
                                            masterLanguage.SetValue(key, value);

                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                    line = reader.ReadLine();
                }
                // On an exception the reader is not closed here, because control jumps to the
                // outer catch.
                reader.Close();
                reader.Dispose();
                masterLanguage.Close();
                try
                {
                    // Filling gaps from the default file makes missing translations show default
                    // text instead of the bare key.
                    if (bInvalidLanguage == false) // valid language other than english so read in english too so missing keys show english instead of the key word
                    {
                        // The install directory is read again from the registry, and the path is
                        // rebuilt for the default file only.
                        line = "";
                        keybase = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                        INSTALL_DIR = (string)keybase.GetValue("InstallDir", "\\program files\\VelriTro");
                        keybase.Close();
                        LANGUAGE_TYPE = "default";
                        masterLanguage = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\MasterLanguage");
                        filename = INSTALL_DIR;
                        if (!filename.EndsWith("\\")) filename += "\\";
                        filename += "language_default.txt";
                        if (!File.Exists(filename))
                        {
                            SDK.SenseAPIs.SenseMessageBox.Show("No DEFAULT Language file (language_default.txt) found in programs dir of CHTS", "VelriTro", SenseMessageBoxButtons.OK);
                            masterLanguage.Close();
                            return;
                        }
                        reader = new StreamReader(filename);
                        line = reader.ReadLine();
                        while (line != null)
                        {
                            if (!line.StartsWith("-")) // group line so not really text
                            {
                                if (line.IndexOf("=") != -1)
                                {
                                    if (!line.StartsWith("ISM"))
                                    {
                                        line = line.Trim();
                                        string key = line.Substring(0, line.IndexOf("=")).ToUpper();
                                        string value = line.Substring(line.IndexOf("=") + 1);
                                        if (line.StartsWith("IMM"))
                                        {

                                            try
                                            {
                                                // line is reused to hold the stored registry value.
                                                // The IMM test has already run, and the loop reads a
                                                // fresh line afterwards.
                                                line = (string)masterLanguage.GetValue(key, "");
                                                // Only an absent or empty registry value is written,
                                                // so text stored from the chosen language is kept.
                                                if (line == "") masterLanguage.SetValue(key, value);
                                            }
                                            catch { } // we could have text larger than 255 chars
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Indexing a missing key throws, and the catch adds
                                                // the default text. An existing non-empty
                                                // translation is left untouched.
                                                if (map[key] == "") map[key] = value;

                                            }
                                            catch { map[key] = value; }// not there so use default text
                                            // line still holds the file line here, because only
                                            // the IMM branch overwrites it.
                                            if (line.StartsWith("IDP_DEFAULT_1STLINE_"))
                                            {
                                                // write these to registry too, so wizards can check that language pack
                                                // was previously installed
                                                try
                                                {
                                                    line = (string)masterLanguage.GetValue(key, "");
                                                    if (line == "") masterLanguage.SetValue(key, value);
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                            }
                            line = reader.ReadLine();
                        }
                        reader.Close();
                        reader.Dispose();
                        masterLanguage.Close();
                    }
                }
                catch { }
            }
            catch
            {
                // Any failure in the first pass lands here. Entries read before the failure remain
                // in the map, and the message box call is itself guarded.
                try
                {
                    SDK.SenseAPIs.SenseMessageBox.Show("There is a problem with your language file. Please report this on xda-devs", "VelriTro", SenseMessageBoxButtons.OK);
                }
                catch { }
            }
        }

    }
}
