/*
 * Packs the image files that a driver's RVD body requires into an in-memory zip archive and
 * attaches it to the driver. Run gets the required file paths under the RVD folder, zips them with
 * GatherArchive, then asks the body again with a null folder for the names stored beside the
 * archive. Read and zip failures are reported through AddNotification instead of being thrown, and
 * a null archive makes Run return false.
 */
using App.DriverExport;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Utils.ZipManager.Checksums;
using Dalvato.Utils.ZipManager.Zip;
using System;
using System.Collections.Generic;
using System.IO;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class RVDImagesProcessor : DriverBuilderProcessor
	{
		public RVDImagesProcessor()
		{
		}

		public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
		{
			RVDBody rVDBody = driver.RVDBody;
			if (rVDBody == null || rVDBody.Items.Count == 0)
			{
				// A driver with no RVD items needs no images, so this counts as success and the
				// driver is left unchanged.
				return true;
			}
			List<string> requiredImagesFilenames = rVDBody.GetRequiredImagesFilenames(WellKnownFolders.RVD_FOLDER, (string errorParameter) => {
				AddNotification(new Error(StringTable.ReadString(21553), new string[] { errorParameter }));
			});
			if (requiredImagesFilenames == null || requiredImagesFilenames.Count == 0)
			{
				// Items exist but no image paths were resolved, so the step fails.
				return false;
			}
			byte[] archive = GatherArchive(requiredImagesFilenames, WellKnownFolders.RVD_FOLDER);
			// This call differs from the one above only in its null folder argument.
			List<string> imagesNames = rVDBody.GetRequiredImagesFilenames(null, (string errorParameter) => {
				AddNotification(new Error(StringTable.ReadString(21553), new string[] { errorParameter }));
			});
			if (requiredImagesFilenames == null || archive == null || imagesNames == null)
			{
				return false;
			}
			RVDImagesBody rVDImagesBody = new RVDImagesBody()
			{
				ImagesNames = imagesNames,
				ImagesArchive = archive
			};
			driver.RVDImagesBody = rVDImagesBody;
			// Marks the RVD body so it records that an images body accompanies it.
			driver.RVDBody.ImagesBodyPresence = true;
			return true;
		}

		protected byte[] GatherArchive(List<string> filePaths, string root)
		{
			byte[] archive = null;
			MemoryStream memoryStream = null;
			ZipOutputStream zipOutputStream = null;
			try
			{
				try
				{
					bool archiveComplete = true;
					memoryStream = new MemoryStream();
					zipOutputStream = new ZipOutputStream(memoryStream);
					// Level 1 is the fastest, least compressed deflate setting.
					zipOutputStream.SetLevel(1);
					foreach (string filePath in filePaths)
					{
						byte[] bytes = FileSystemHelper.ManagedRead(filePath, (Exception ex) => {
							AddNotification(new Error(ex.Message));
						});
						if (bytes == null)
						{
							// One unreadable file abandons the whole archive: the loop stops and
							// the method returns null.
							archiveComplete = false;
							break;
						}
						string entryName = filePath;
						if (root != null)
						{
							// Removes the root from the path to form the entry name; a null result
							// abandons the archive like an unreadable file.
							entryName = StringHelper.ConditionalChop(filePath, root, string.Empty);
							if (entryName == null)
							{
								archiveComplete = false;
								break;
							}
						}
						ZipEntry zipEntry = new ZipEntry(entryName)
						{
							DateTime = DateTime.Now,
							Size = bytes.Length
						};
						// Size and CRC are filled in before PutNextEntry writes the entry header.
						Crc32 crc32 = new Crc32();
						crc32.Reset();
						crc32.Update(bytes);
						zipEntry.Crc = crc32.Value;
						zipOutputStream.PutNextEntry(zipEntry);
						zipOutputStream.Write(bytes, 0, bytes.Length);
						bytes = null;
					}
					zipOutputStream.Finish();
					if (archiveComplete)
					{
						// Finish has written the zip's central directory, so the stream is rewound
						// and copied whole into the result.
						memoryStream.Seek(0L, SeekOrigin.Begin);
						archive = new byte[memoryStream.Length];
						memoryStream.Read(archive, 0, archive.Length);
					}
				}
				catch (Exception exception)
				{
					archive = null;
					AddNotification(new Error(exception.Message));
				}
			}
			finally
			{
				if (memoryStream != null)
				{
					memoryStream.Close();
					memoryStream = null;
				}
				if (zipOutputStream != null)
				{
					zipOutputStream.Flush();
					zipOutputStream.Close();
					zipOutputStream = null;
				}
			}
			return archive;
		}
	}
}
