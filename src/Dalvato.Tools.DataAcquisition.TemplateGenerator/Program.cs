/*
 * Entry point that passes the arguments to CommandLineHandler and turns any exception thrown there
 * into a console message, so the process does not end with an unhandled error.
 */
using Dalvato.Tools.DataAcquisition.TemplateGenerator.CommandLine;
using System;

namespace Dalvato.Tools.DataAcquisition.TemplateGenerator
{
   /// <summary>
   /// Program per la generazione dei template
   /// </summary>
   public class Program
   {
      /// <summary>
      /// Entry point Template generator
      /// </summary>
      /// <param name="args">parametri di input</param>
      static void Main(string[] args)
      {
         if (args != null)
         {
            try
            {
               CommandLineHandler.HandleCommandLine(args);
            }
            catch (Exception ex)
            {
               // The handler is called directly with a hand-built event argument: sender is null
               // and the exception is marked as terminating.
               CurrentDomain_UnhandledException(null, new UnhandledExceptionEventArgs(ex, true));
            }
         }
      }

      private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
      {
         // A generic text is printed instead when the object is not an Exception or has no
         // message.
         if (!(e.ExceptionObject is Exception ex)
             || ex.Message == null)
         {
            Console.WriteLine("Unknown error");
            return;
         }

         Console.WriteLine(ex.Message);
      }
   }
}
