/*
 * Writes a compiled driver to disk in binary and XML form, reloads each file to confirm it can be
 * read back, and can also pack an install zip and append an MD5 signature element to the XML. Run
 * builds both paths from the auto-driver directory and the driver's original filename, then calls
 * the steps in a fixed order and combines their results with &=, so every step still runs after an
 * earlier one fails. Each step reports through AddNotification: a Milestone with the elapsed
 * milliseconds on success, or an Error with a coded message on failure. The install zip reuses the
 * binary written earlier, together with the images the driver's RVD body requires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Utils.ZipManager;
using Dalvato.Utils.ZipManager.Zip.Compression;
using System.Data;
using System.Windows.Forms;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Drivers;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using System.Threading;
using System.Xml;
using System.IO;
using System.Security.Cryptography;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class SaveFileProcessor : DriverBuilderProcessor
    {
        #region Inner constants

        /// <summary>
        /// Appended to the XML text before hashing, so the stored md5 depends on both the file
        /// content and this constant; signing and checking must append the same value or the
        /// comparison fails.
        /// </summary>
        private const string INVALID_PASSWORD_CHAR = "SIGNATURE-SALT-PLACEHOLDER";
        
        #endregion

        #region Public methods

        public SaveFileProcessor()
        {
            
        }

        /// <summary>
        /// Static folder under the application folder where the binary is copied before zipping;
        /// the path is built once, when the class is first used.
        /// </summary>
        static private string DRIVERS_PATH = FileSystemHelper.ApplicationFolder + Dalvato.Go.Constants.WellKnownFolders.DEFAULT_FOLDER + "Drivers";

        #endregion

        #region Processor members

        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Go.DataAcquisition.Engine.Drivers.Driver driver)
        {
            // Cartella del driver
            string driverFilePath =
                CompilerConfiguration.AutoDriverDirectory + Dalvato.Go.Constants.WellKnownFolders.DEFAULT_FOLDER +
                driver.Anagraphics.OriginalFilename;

            // Percorso e nome del file binario
            string driverFileName = driverFilePath + FileManagedExtensions.BINARY;
            
            // Percorso e nome del file xml
            string xmlFileName = driverFilePath + FileManagedExtensions.XML;

            // Starts true and is AND-ed with each step, so Run returns true only if every enabled
            // step succeeded; for example, a failed binary save still lets the XML save run, but
            // the final result is false.
            bool success = true;

            // Salvataggio binario
            success &= SaveToBinaryFile(driver, driverFileName);
            // Reads back only the General part, as a quick check that the binary just written can
            // be opened.
            success &= LoadFromBinaryFile(driverFileName);
            // XOR clears the Gxm flag from All, so every other part is read back and timed.
            success &= LoadBinaryDriverParts(driverFileName);

            //Salvataggio XML
            success &= SaveToXmlFile(driver, xmlFileName);
            // Parses the XML just written; LoadXml returning null is treated as the failure.
            success &= LoadFromXmlFile(xmlFileName);

            // The zip is written next to the binary, named with the binary path plus the UPDATE
            // extension.
            if (CompilerConfiguration.CreateZipInstaller)
            {
                // Salvataggio installazione
                success &= SaveToInstallFile(driver, driverFileName, driverFileName + FileManagedExtensions.UPDATE); 
            }
            
            // Runs after the XML save and reload because it rewrites that same file, adding an md5
            // element under the root.
            if(CompilerConfiguration.CreateSignature)
            {
                //generazione md5
                success &= SaveSignatureFileXml(xmlFileName);
            }
            return success; 
        }

        private bool SaveToXmlFile(Go.DataAcquisition.Engine.Drivers.Driver driver, string xmlFileName)
        {
            // Ticks are 100 ns units; dividing the difference by TicksPerMillisecond truncates, so
            // 253,000 ticks are reported as 25 ms.
            long timestamp1 = DateTime.Now.Ticks;

            if (!driver.SaveXml(xmlFileName))
            {
                Error errore = new Error("(XMLER595) Errore in fase di salvataggio del file di definizione del driver.");
                AddNotification(errore);
                return false;
            }
            else
            {
                long timestamp2 = DateTime.Now.Ticks - timestamp1;
                timestamp2 = timestamp2 / TimeSpan.TicksPerMillisecond;

                Milestone rteMilestone = new Milestone("Corretta scrittura del file XML nel percorso temporaneo del programma (in {0} ms)", new string[] { timestamp2.ToString() });
                AddNotification(rteMilestone);
                return true;
            }
        }

        private bool LoadFromXmlFile(string xmlFileName)
        {
            Go.DataAcquisition.Engine.Drivers.Driver driverLoaded = null;

            long timestamp1 = DateTime.Now.Ticks;
            driverLoaded = Go.DataAcquisition.Engine.Drivers.Driver.LoadXml(xmlFileName);            

            if (driverLoaded == null)
            {
                Error errore = new Error("(XMLER595) Errore in fase di salvataggio del file di definizione del driver.");
                AddNotification(errore);
                return false;
            }
            else
            {
                long timestamp2 = DateTime.Now.Ticks - timestamp1;
                timestamp2 = timestamp2 / TimeSpan.TicksPerMillisecond;

                Milestone rteMilestone = new Milestone("Caricamento del file di definizione del driver XML corretto (in {0} ms)", new string[] { timestamp2.ToString() });
                AddNotification(rteMilestone);
                return true;
            }
        } 

        private bool LoadBinaryDriverParts(string driverFileName)
        {
            // An empty Driver used only as a load target; the loaded data is discarded and only
            // the success flag is used.
            Go.DataAcquisition.Engine.Drivers.Driver driverLoaded = new Go.DataAcquisition.Engine.Drivers.Driver();

            long timestamp1 = DateTime.Now.Ticks;

            if (!driverLoaded.LoadBinaryDriverParts(driverFileName, DriverParts.All ^ DriverParts.Gxm))
            {
                Error errore = new Error("(BINLER2054) Errore in fase di caricamento delle parti del file di definizione del driver binario.");
                AddNotification(errore);
                return false;
            }
            else
            {
                long timestamp2 = DateTime.Now.Ticks - timestamp1;
                timestamp2 = timestamp2 / TimeSpan.TicksPerMillisecond;

                Milestone rteMilestone = new Milestone("Caricamento del file di definizione del driver corretto (in {0} ms)", new string[] { timestamp2.ToString() });
                AddNotification(rteMilestone);
                return true;
            }
        }

        private bool LoadFromBinaryFile(string driverFileName)
        {
            Go.DataAcquisition.Engine.Drivers.Driver driverLoaded = new Go.DataAcquisition.Engine.Drivers.Driver();

            if (!driverLoaded.LoadBinaryDriverParts(driverFileName, DriverParts.General))
            {
                Error errore = new Error("(BINLER2330) Errore in fase di caricamento delle parti generali del file di definizione del driver binario.");
                AddNotification(errore);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes any existing file first, then writes the binary; any exception from either step
        /// becomes a BINSAVE0829 error and a false result.
        /// </summary>
        private bool SaveToBinaryFile(Go.DataAcquisition.Engine.Drivers.Driver driver, string driverFileName)
        {
            try
            {
                // cancello il vecchio file e lo rigenero
                bool delete = FileSystemHelper.SafeDelete(driverFileName, false);

                // Timing starts after the delete, so the reported milliseconds cover only
                // SaveBinary.
                long timestamp1 = DateTime.Now.Ticks;
                driver.SaveBinary(driverFileName);
                
                long timestamp2 = DateTime.Now.Ticks;
                long nTempo = timestamp2 - timestamp1;
                nTempo = nTempo / TimeSpan.TicksPerMillisecond;

                Milestone rteMilestone = new Milestone("Corretta scrittura del driver in formato binario (in {0} ms)", new string[] { nTempo.ToString() });
                AddNotification(rteMilestone);
            }
            catch (Exception ex)
            {
                // Notifico
                Error errore = new Error("(BINSAVE0829) Errore in fase di salvataggio del file di definizione del driver.");
                AddNotification(errore);

                // Errore
                return false;
            }

            return true;
        }

        private bool SaveSignatureFileXml(string xmlFileName)
        {
            bool rv = false;

            try
            {
                // The hash is taken over the file text before the md5 element exists, so a checker
                // must remove that element before rehashing.
                string xmlFile = System.IO.File.ReadAllText(xmlFileName);
                
                byte[] xmlFileBytes = System.Text.Encoding.UTF8.GetBytes(xmlFile + INVALID_PASSWORD_CHAR);
                // MD5 yields 16 bytes, which byteToString turns into 32 lowercase hex characters.
                byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(xmlFileBytes);

                string xmlMd5 = byteToString(hash);
                
                XmlDocument docXml = new XmlDocument();
                docXml.Load(xmlFileName);               

                XmlNode md5 = docXml.CreateNode(XmlNodeType.Element, "md5", null);
                md5.InnerText = xmlMd5;
                XmlElement root = docXml.DocumentElement;
                // With no root element the md5 node is not appended, yet the document is still
                // saved and true is returned.
                if (root != null)
                {
                    XmlNode nodeAppended = root.AppendChild(md5);
                }

                docXml.Save(xmlFileName);
                rv = true;
            }
            catch (Exception ex)
            {                
                // Any failure here, such as a missing file or malformed XML, returns false without
                // adding a notification.
                return rv;
            }

            return rv;
        }        

        /// <summary>
        /// Reverses the signing: reads the stored md5, removes the element and saves the file back
        /// to disk, then rehashes the text with the same appended constant and compares the two
        /// strings.
        /// </summary>
        private bool CheckSignatureFileXml(string xmlFileName)
        {
            XmlDocument docXml = new XmlDocument();
            docXml.Load(xmlFileName);
            XmlNode md5Node = docXml.SelectSingleNode("//md5");
            // Null when no md5 element exists, which makes the final comparison false.
            string md5Files = md5Node != null ? md5Node.InnerText : null;

            //rimuovo md5 nel file xml
            if(md5Node != null)
            {
                XmlNode parNode = md5Node.ParentNode;
                if(parNode != null)
                {
                    XmlNode removedNode = parNode.RemoveChild(md5Node);
                }
            }
            // Saving before rereading makes the rehash cover the file without its md5 element,
            // matching what was hashed at signing time.
            docXml.Save(xmlFileName);

            //ricalcolo MD5 
            string xmlFile = System.IO.File.ReadAllText(xmlFileName);                
            byte[] xmlFileBytes = System.Text.Encoding.UTF8.GetBytes(xmlFile + INVALID_PASSWORD_CHAR);
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(xmlFileBytes);

            string xmlMd5 = byteToString(hash);        

            bool rv = String.Equals(md5Files , xmlMd5);

            return rv;
        }

        /// <summary>
        /// Two hex digits per byte, padded with a leading zero: byte 0x0A gives "0a", or "0A" when
        /// uppercase is true.
        /// </summary>
        private string byteToString(byte[] hash, bool uppercase = false)
        {
            StringBuilder result = new StringBuilder(hash.Length * 2);

            for (int i = 0; i < hash.Length; i++)
            {
                result.Append(hash[i].ToString(uppercase ? "X2" : "x2"));
            }

            return result.ToString();
        }

        /// <summary>
        /// Copies the binary into DRIVERS_PATH under the driver's original filename and returns
        /// that path, or null if the folder cannot be created or the copy fails.
        /// </summary>
        private string CreateTempFileOfDriver(Go.DataAcquisition.Engine.Drivers.Driver driver, string driverFileName)
        {
            string k_directoryToCompressPath = DRIVERS_PATH;
            if (!Directory.Exists(k_directoryToCompressPath))
            {
                try
                {
                    Directory.CreateDirectory(k_directoryToCompressPath);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }

            string sDestFile = Path.Combine(k_directoryToCompressPath, driver.Anagraphics.OriginalFilename + FileManagedExtensions.BINARY);
            try
            {
                File.Delete(sDestFile);
                // Overwrite is true, so an existing copy is replaced.
                File.Copy(driverFileName, sDestFile, true);
            }
            catch (Exception ex)
            {
                return null;
            }

            return sDestFile;
        }

        /// <summary>
        /// Returns the image filenames required by the RVD body, or an empty list when the driver
        /// has no body.
        /// </summary>
        private List<string> GetFileToCompress(Go.DataAcquisition.Engine.Drivers.Driver driver)
        {
            List<string> fileList = null;

			if (driver.RVDBody != null)
            {
                // The callback turns each filename reported with mismatched letter case into an
                // FCV2002 error, but the list is still returned and zipping goes on.
                fileList = driver.RVDBody.GetRequiredImagesFilenames(Common.WellKnownFolders.RVD_FOLDER, foundWrongCaseFilename);
            }
            else
            {
                fileList = new List<string>();
            }

            return fileList;
        }

        void foundWrongCaseFilename(string filename)
        {
            Error rteError = new Error("(FCV2002) Il file relativo all'immagine {0} non ha le lettere coerenti con quanto specificato nelle immagini.", new string[] { filename });
            AddNotification(rteError);
        }

        /// <summary>
        /// Copies the binary to the drivers folder, gathers it with the required images and zips
        /// them into destinationFile, blocking until the zip manager reports completion or a
        /// timeout expires.
        /// </summary>
        private bool SaveToInstallFile(Go.DataAcquisition.Engine.Drivers.Driver driver, string driverFileName, string destinationFile)
        {
            // Copio il file da installare nella cartella temp
            string driverInstallFileName = CreateTempFileOfDriver(driver, driverFileName);
            if (driverInstallFileName == null)
            {
                Error errore = new Error("(INSTER755) Errore in fase di creazione del file di installazione del driver.");
                AddNotification(errore);
                return false;
            }

            // Elenco di tutti i file da salvare insieme al driver
            List<string> allFilesToCompress = GetFileToCompress(driver);
            if (allFilesToCompress == null)  // Si è verificato un errore, esco
                return false;
            // The driver binary is added after the images, so the archive holds both.
            allFilesToCompress.Add(driverInstallFileName);

            // Becomes true only when the compression-finished event arrives; it is the value
            // returned.
            bool notificatoDriverCompress = false;
            ZipManager zipManager = new ZipManager();
            // Lets this thread wait for the finish event raised by the zip manager's handler.
            AutoResetEvent operationFinished = new AutoResetEvent(false);
            zipManager.ZipManagerEvtHandler += (sender, args) =>
            {
                ZipManagerEventArgs monitorArgs = args as ZipManagerEventArgs;
                if (monitorArgs != null)
                {
                    if (monitorArgs.EventType == ZipManagerEventType.CompressToZipFileFinish)
                    {
                        operationFinished.Set();
                        notificatoDriverCompress = true;
                    }
                }
            };
            zipManager.ZipFiles(destinationFile, allFilesToCompress.ToArray(), Deflater.DEFAULT_COMPRESSION, FileSystemHelper.ApplicationFolder);
            // Waits at most 10,000 ms; the WaitOne result is not checked, so on timeout the method
            // returns the flag, which is still false.
            operationFinished.WaitOne(10000);

            return notificatoDriverCompress;
        }

        #endregion
    }
}
