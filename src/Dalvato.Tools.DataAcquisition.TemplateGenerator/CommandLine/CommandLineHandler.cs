/*
 * Reads the command-line arguments in one of three fixed layouts, collects the input paths (every
 * file directly in a folder, or one named file) and passes them with an output folder to
 * LeanTemplateFactory.TemplateMassCreation. If the output folder is missing, it is created first.
 * When a layout matches, the messages in the returned LeanResult are serialized to
 * CompilerOutput.xml; otherwise only an error line is printed.
 */
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Supervisor.LeanTemplates;
using System.Collections.Generic;
using System.IO;

namespace Dalvato.Tools.DataAcquisition.TemplateGenerator.CommandLine
{
   /// <summary>
   /// Commandline handler.
   /// </summary>
   public class CommandLineHandler
   {
      /// <summary>
      /// Handlers the command line.
      /// </summary>
      /// <param name="args">The arguments.</param>
      public static void HandleCommandLine(string[] args)
      {
         // device.xml to template.json
         LeanResult result = null;
         var leanTemplateFactory = new LeanTemplateFactory();


         // Layouts are told apart by argument count and flag positions, so the values are always
         // at indices 2 and 4. The 6-argument -jsonOnly form cannot match this 5-argument one.
         if (args.Length == 5 && args[0] == "-doTemplates" && args[1] == "-dfo" && args[3] == "-tfo")
         {
            string pathInput = args[2];
            string pathOutput = args[4];

            //resolving path name
            if (!Directory.Exists(pathOutput))
            {
               Directory.CreateDirectory(pathOutput);
            }
            // Only files directly in the folder are listed, not subfolders. In this branch the
            // paths are used as given, while the -jsonOnly branch resolves relative paths first.
            string[] files = Directory.GetFiles(pathInput);
            result = leanTemplateFactory.TemplateMassCreation(files, pathOutput, false, false);
         }
         else if (args.Length == 6 && args[0] == "-doTemplates" && args[1] == "-dfo" && args[3] == "-tfo" && args[5] == "-jsonOnly")
         {
            string pathInput = FileSystemHelper.ResolveRelativePath(args[2]);
            string pathOutput = FileSystemHelper.ResolveRelativePath(args[4]);

            //resolving path name
            if (!Directory.Exists(pathOutput))
            {
               Directory.CreateDirectory(pathOutput);
            }
            string[] files = Directory.GetFiles(pathInput);
            // This is the only call that passes true as the third argument, and -jsonOnly selects
            // it.
            result = leanTemplateFactory.TemplateMassCreation(files, pathOutput, true, false);
         }
         // programma.exe -doTemplates -dfi "c:\folder\file.xml" -tfo "c:\folder"
         else if (args.Length == 5 && args[0] == "-doTemplates" && args[1] == "-dfi" && args[3] == "-tfo")
         {
            string path = args[2];
            string pathOutput = args[4];

            //resolving path name
            if (!Directory.Exists(pathOutput))
            {
               Directory.CreateDirectory(pathOutput);
            }

            // The single file is wrapped in an array so that the same mass-creation call handles
            // it.
            string[] fileNames = { path };

            result = leanTemplateFactory.TemplateMassCreation(fileNames, pathOutput, false, false);
         }
         else
         {
            System.Console.WriteLine("Wrong input parameters");
         }

         // result stays null when no layout matched, so no result file is written.
         if (result != null)
         {
            // The file lists info messages first, then non-blocking problems, then blocking
            // problems.
            var allMessages = new List<string>(result.Info);
            allMessages.AddRange(result.NonBlockingProblems);
            allMessages.AddRange(result.BlockingProblems);

            var serializedMessages = XmlHelper.Serialize(allMessages);
            // The file goes to the current working directory, not the output folder, and each run
            // overwrites it.
            var resultFilePath = Path.Combine(Directory.GetCurrentDirectory(), "CompilerOutput.xml");
            File.WriteAllText(resultFilePath, serializedMessages);
         }
      }
   }
}
