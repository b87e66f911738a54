/*
 * Keeps an in-memory list of resource set templates that mirrors the XML files in the template
 * folder, through a single lazily created instance. The list is rebuilt from disk on construction
 * and after every import, save or delete, so it is replaced from the files rather than edited in
 * place. Saving gives each template an index, derives its file name from the index and the name,
 * and writes it as UTF-8. Importing deserializes a bulk file, in the legacy or the current format,
 * and saves each template in turn. Loading skips and logs every file that fails to parse or
 * carries index 0.
 */
using Dalvato.Go.Business.ResourceSetTemplate;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dalvato.Go.Supervisor
{
    public class ResourceSetTemplateManager
    {
        private static readonly object Padlock = new object();
        private const string TagLoadTemplateList = "[LoadTemplateList]";

        private static ResourceSetTemplateManager instance;

        public static ResourceSetTemplateManager Instance
        {
            get
            {
                // The lock covers only creating and returning the instance. The first call also
                // loads all templates from disk.
                lock (Padlock)
                {
                    return instance ?? (instance = new ResourceSetTemplateManager());
                }
            }
        }

        /// <summary>
        /// Gets the resource set template list. 
        /// </summary>
        public List<ResourceSetTemplate> TemplateList { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceSetTemplateManager"/> class.
        /// </summary>
        private ResourceSetTemplateManager()
        {
            this.ReloadTemplates();
        }

        /// <summary>
        /// Imports the specified resource set templates file and saves all templates as XML files in the template folder.
        /// </summary>
        /// <param name="fullFilePath">The full path and filename of the file to import.</param>
        public void ImportFile(string fullFilePath)
        {
            Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Importing file: " + fullFilePath + ".");
            // A missing or unreadable path throws here, and nothing in this method catches it.
            var newContentAsString = File.ReadAllText(fullFilePath);
            List<ResourceSetTemplate> importedTemplates;

            var newSerializer = new ResourceSetTemplateSerializer();
            // A file counts as legacy whenever its text contains this marker anywhere. Otherwise
            // it is parsed in the current import format.
            if (newContentAsString.Contains("controllerTemplatesExport"))
            {
                Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] The file being imported is a legacy XML generated with the dismissed desktop application, the procedure will try to get any possible information from this file to generate valid templates.");
                importedTemplates = newSerializer.DeserializeFromLegacyImport(newContentAsString);
                Tracer.Trace(TraceLevel.Verbose, string.Format("{0} Import of legacy template XML file generated {1} template(s).", TagLoadTemplateList, importedTemplates.Count));
            }
            else
            {
                importedTemplates = newSerializer.DeserializeFromImport(newContentAsString);
                Tracer.Trace(TraceLevel.Verbose, string.Format("{0} Import of template XML file generated {1} template(s).", TagLoadTemplateList, importedTemplates.Count));
            }

            // Templates are saved one at a time. SaveTemplate reloads the list after each write,
            // so later templates see the indexes given to earlier ones and get consecutive new
            // indexes. A template whose name matches an existing one overwrites it.
            foreach (var resourceSetTemplate in importedTemplates)
            {
                Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Saving imported template: " + resourceSetTemplate.TemplateName + " to file: " + resourceSetTemplate.FileName + ".");
                this.SaveTemplate(resourceSetTemplate);
                Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Imported template successfully saved: " + resourceSetTemplate.TemplateName + ".");
            }

            // When nothing was imported, this is the only refresh of the list.
            this.ReloadTemplates();
        }

        /// <summary>
        /// Removes the specified template.
        /// </summary>
        /// <param name="templateIndex">Index of the template.</param>
        public void RemoveAndDeleteTemplate(int templateIndex)
        {
            var templateToDelete = this.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndex);
            // An index that is not in the list is ignored, and no file is deleted.
            if (templateToDelete == null)
            {
                return;
            }

            // The file is deleted first, and the reload then drops the template from the list. If
            // the delete throws, the list stays as it was.
            File.Delete(Path.Combine(Paths.ResourceSetTemplateFolder, templateToDelete.FileName));
            this.ReloadTemplates();
        }

        /// <summary>
        /// Saves the specified resource template to an XML file.
        /// </summary>
        /// <param name="templateToSave">The resource set template.</param>
        /// <param name="avoidOverwritesWhenSameName">if set to <c>true</c> [avoid overwrites when same name].</param>
        public void SaveTemplate(ResourceSetTemplate templateToSave, bool avoidOverwritesWhenSameName = false)
        {
            Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Saving a template. Template name: " + templateToSave.TemplateName + ".");

            // Names are compared with ordinal, case-sensitive equality, so only an identical name
            // counts as the same template.
            var existingTemplate = this.TemplateList.FirstOrDefault(x => x.TemplateName == templateToSave.TemplateName);
            if (existingTemplate != null && !avoidOverwritesWhenSameName)
            {
                // If the template already exists reuse the name to overwrite it.
                templateToSave.TemplateIndex = existingTemplate.TemplateIndex;
                Tracer.Trace(TraceLevel.Verbose, string.Format("{0} Overwriting existing template. Template index is: {1}.", TagLoadTemplateList, templateToSave.TemplateIndex));
            }
            else
            {
                // Create a new template by calculating an index name.
                int maxIndex = 0;
                // With templates at indexes 1 and 3 the new one gets 4, and with an empty list it
                // gets 1. Gaps left by deletions below the maximum are never reused.
                if (this.TemplateList.Any())
                {
                    maxIndex = this.TemplateList.Max(x => x.TemplateIndex);
                }

                templateToSave.TemplateIndex = maxIndex + 1;

                // When overwriting is avoided, the new index is appended to the name, so a second
                // "Pump" saved at index 4 becomes "Pump4".
                if (avoidOverwritesWhenSameName && existingTemplate != null)
                    templateToSave.TemplateName = templateToSave.TemplateName + templateToSave.TemplateIndex;

                Tracer.Trace(TraceLevel.Verbose, string.Format("{0} Saving a new template. New template index is: {1}.", TagLoadTemplateList, templateToSave.TemplateIndex));
            }

            // The file name is recomputed from the index and the name on every save, and stored on
            // the template before it is serialized.
            var newFileName = ResourceSetTemplateSerializer.CreateFileNameFromIndex(templateToSave.TemplateIndex, templateToSave.TemplateName);
            templateToSave.FileName = newFileName;

            var path = Path.Combine(Paths.ResourceSetTemplateFolder, newFileName);
            Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Saving a new template, new template file name is: " + path + ".");
            var serializedTemplate = new ResourceSetTemplateSerializer().SerializeSingleTemplate(templateToSave);
            Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Template serialization completed: " + templateToSave.TemplateName + ".");

            try
            {
                File.WriteAllText(path, serializedTemplate, Encoding.UTF8);
                Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] template successfully written to disk: " + templateToSave.TemplateName + ".");
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error, "[LoadTemplateList] Template write to disk failed for template: " + templateToSave.TemplateName + ".", ex);
                // The failure is logged and passed on to the caller, and the list is then not
                // reloaded.
                throw ex;
            }

            // Reloads from disk, so the new or overwritten template appears in TemplateList with
            // the values read back from its file.
            this.ReloadTemplates();
        }

        #region XML Serialization
        /// <summary>
        /// Serializes the specified templates to an XML string.
        /// </summary>
        /// <param name="templateIndexList">The template index list.</param>
        /// <returns>An XLM string.</returns>
        public string SerializeForExport(List<int> templateIndexList)
        {
            var templateSerializer = new ResourceSetTemplateSerializer();
            // Requested indexes that are not found are skipped. Templates come out in list order,
            // not in the order of the requested indexes.
            var serializedTemplate = templateSerializer.SerializeForExport(this.TemplateList.Where(x => templateIndexList.Contains(x.TemplateIndex)).ToList());
            return serializedTemplate;
        }

        private List<ResourceSetTemplate> LoadTemplateList()
        {
            List<ResourceSetTemplate> templateList = new List<ResourceSetTemplate>();

            Tracer.Trace(TraceLevel.Verbose, "[LoadTemplateList] Searching for application template files, scanning " + Paths.ResourceSetTemplateFolder);
            var fileDir = Paths.ResourceSetTemplateFolder;
            FileSystemHelper.EnsureExists(fileDir);
            // Only files matching the serializer's filter are read, and other files in the folder
            // are ignored.
            FileInfo[] di = new DirectoryInfo(fileDir).GetFiles(ResourceSetTemplateSerializer.FILE_FILTER_FOR_DIRECTORY_LISTING);
            Tracer.Trace(TraceLevel.Verbose, string.Format("{0} Found {1} application templates XML files in directory.", TagLoadTemplateList, di.Length));

            var newSerializer = new ResourceSetTemplateSerializer();

            foreach (FileInfo file in di)
            {
                Tracer.Trace(TraceLevel.Debug, "[LoadTemplateList] Parsing file: " + file.Name + ".");

                try
                {
                    // Reading the file is inside the try, so an unreadable file is skipped instead of
                    // stopping the whole scan.
                    var fileContentAsString = File.ReadAllText(file.FullName);

                    var parsedTemplateFromFile = newSerializer.DeserializeSingleTemplate(file.Name, fileContentAsString);

                    Tracer.Trace(TraceLevel.Debug, string.Format("{0} File parsed with name: {1} and index: {2}.", TagLoadTemplateList, parsedTemplateFromFile.TemplateName, parsedTemplateFromFile.TemplateIndex));
                    // A template parsed with index 0 is left out of the list.
                    // RemoveAndDeleteTemplate and SerializeForExport both search TemplateList, so
                    // neither can find it.
                    if (parsedTemplateFromFile.TemplateIndex != 0)
                    {
                        templateList.Add(parsedTemplateFromFile);
                    }
                    else
                    {
                        // Avoid loading templates with no valid index
                        Tracer.Trace(TraceLevel.Error, "[LoadTemplateList] Template not loaded. File index inside file name was wrong. File name was: " + file.FullName + ".");
                    }
                }
                catch (ResourceSetTemplateFileContentFormatException svex)
                {
                    // A format error is logged with the error type, the tag or attribute name and
                    // its value, joined by spaces.
                    string[] strArr = new string[3]
                    {
            svex.Type.ToString(),
            svex.TagOrAttributeName,
            svex.TagOrAtttributeValue
                    };

                    string appendText = string.Join(" ", strArr);
                    Tracer.Trace(TraceLevel.Error, "[LoadTemplateList] Error parsing file: " + file.Name + " " + appendText);
                }
                catch (Exception ex)
                {
                    // Any other exception is logged with its details, and the scan continues with
                    // the next file.
                    Tracer.Trace(TraceLevel.Error, "[LoadTemplateList] Error parsing file: " + file.Name + ".", ex);
                }
            }

            // Holds only the successfully parsed templates, in the order the directory listing
            // returned them.
            return templateList;
        }

        private void ReloadTemplates()
        {
            // Replaces the whole list reference rather than editing the old list, so a caller
            // holding the previous list keeps a stale copy.
            this.TemplateList = LoadTemplateList();
        }
        #endregion
    }
}
