/*
 * Signs PDF files with a digital signature, either through the main window when started without
 * arguments or as a console command that signs one file or every PDF in a folder. The console path
 * attaches or allocates a console, validates the arguments, checks registration, and picks the
 * configuration file. The same configuration file feeds both the signature object built by Helper
 * and the Settings object. Copies that are not registered but still usable get a demo text stamped
 * into unsigned documents before signing. Most exits print a message and then call ConsoleNewLine.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PdfSigner
{
  static class Program
  {
    /// <summary>
    /// Win32 console functions, used only on the command-line path so this forms application can
    /// write output.
    /// </summary>
    [DllImport("kernel32.dll")]
    static extern bool AllocConsole();
    [DllImport("kernel32.dll")]
    static extern bool AttachConsole(int pid);

    /// <summary>
    /// Writes a blank line and sends an Enter keystroke to the active window, so a parent shell
    /// this process attached to shows a fresh prompt line; any failure is swallowed so finishing
    /// output never throws.
    /// </summary>
    static void ConsoleNewLine()
    {
            try
            {
            Console.WriteLine(Environment.NewLine);
            SendKeys.SendWait("{ENTER}");
            }
        catch
        {
        }
    }

    /// <summary>
    /// Returns true through any of three routes: the default-registered flag, the Registration
    /// object reporting a registration, or an expiration date still in the future. For example, an
    /// unregistered copy expiring tomorrow still passes.
    /// </summary>
    static bool IsRegistered()
    {
      //check if the registration info is registration file
      if (Registration._IS_DEFAULT_REGISTERED_ == true)
        return true;

      PdfSigner.Registration reg = new PdfSigner.Registration(Application.ProductName, Application.ProductVersion);

      if (reg.IsRegistered == true)
        return true;

      if (reg.GetExpirationDate() > DateTime.Now)
        return true;

      return false;
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
            
      // Any argument at all selects console mode; no arguments opens the main form.
      if (args.Length > 0)
      {
        //start from command line - show console
        try
        {
                        // AttachConsole(-1) attaches to the parent process's console so output
                        // appears in the shell that launched the program; only when there is no
                        // parent console is a new window allocated.
                        // Without kernel32 (Mono) the output already goes to the calling shell.
                        try
                        {
                        if (AttachConsole(-1) == false)
                        {
                            AllocConsole();
                        }
                        }
                        catch (Exception)
                        {
                        }
                        
            Console.WriteLine(Environment.NewLine);

            // Two to four arguments are accepted; one or five print the usage line and stop.
            if (args.Length != 2 && args.Length != 3 && args.Length != 4)
            {
              Console.WriteLine("Command line options: PDF Server.exe <source file | folder> <destination file | folder> [<XML configuration file>]");
              ConsoleNewLine();
              return;
            }

            if (File.Exists(args[0]) == false && Directory.Exists(args[0]) == false)
            {
              Console.WriteLine("Input file or folder not exists.");
              ConsoleNewLine();
              return;
            }

            // For a single file the destination is only checked for a well-formed path:
            // GetFullPath throws on malformed input, while a missing folder is not detected here.
            if (File.Exists(args[0]) == true)
            {
              try
              {
                Path.GetFullPath(args[1]);
              }
              catch (Exception ex)
              {
                Console.WriteLine("Output file path is invalid: " + ex.Message);
                ConsoleNewLine();
                return;
              }
            }

            // A folder source needs an existing destination folder, because signed files are
            // written there under their source names.
            if (Directory.Exists(args[0]) == true && Directory.Exists(args[1]) == false)
            {
              Console.WriteLine("Output folder not exists.");
              ConsoleNewLine();
              return;
            }

            if (args.Length == 3 && File.Exists(args[2]) == false)
            {
              Console.WriteLine("Specified configuration file not exists.");
              ConsoleNewLine();
              return;
            }

                        // With four arguments the configuration file is still taken from the third
                        // argument.
                        if (args.Length == 4 && File.Exists(args[2]) == false)
                        {
                            Console.WriteLine("Specified configuration file not exists.");
                            ConsoleNewLine();
                            return;
                        }

            // Registration is checked only after all argument checks, so usage and path errors are
            // reported first.
            if (IsRegistered() == false)
            {
              Console.WriteLine("PDF Signer Server is not registered.");
              ConsoleNewLine();
              return;
            }

            // Used when no configuration file is given on the command line.
            string ConfigurationFileName = Txt.defaultConfigurationFile;

            if (args.Length == 3 && File.Exists(args[2]) == true)
              ConfigurationFileName = args[2];

            if (args.Length == 4 && File.Exists(args[2]) == true)
                ConfigurationFileName = args[2];

            //signature object
            SignLib.Pdf.PdfSignature pdf_signature = Helper.BuildPDFSignatureObject(ConfigurationFileName);

            //configuration
            Settings setts = null;

            try
            {
              // Settings reads the same file independently, supplying SignaturePage and
              // PerformAdditionalOperation for the signing loop.
              setts = new Settings(ConfigurationFileName);
              setts.ReadConfiguration();
            }
            catch (Exception ex)
            {
              Console.WriteLine("An error has occured while reading the configuration: " + ex.Message);
              return;
            }

            //registration
            PdfSigner.Registration reg = new PdfSigner.Registration(Application.ProductName, Application.ProductVersion);

            if (File.Exists(args[0]) == true)
            {
              try
              {
                pdf_signature.LoadPdfDocument(args[0]);

                // When the product is not registered but still allowed (for example during a
                // trial), documents without existing signatures are copied through
                // PdfInsertObject. The demo text is added there and the resulting bytes are
                // reloaded for signing. The password is copied over so that protected documents
                // can be opened a second time.
                if (reg.IsRegistered == false && pdf_signature.DocumentProperties.DigitalSignatures.Count == 0)
                {
                  SignLib.Pdf.PdfInsertObject insert = new SignLib.Pdf.PdfInsertObject();
                  insert.DocumentProperties.Password = pdf_signature.DocumentProperties.Password;
                  insert.LoadPdfDocument(args[0]);
                  insert.AddText(Helper.GetDemoMessageText());
                  pdf_signature.LoadPdfDocument(insert.InsertObjects());
                }

                // The page count is known only after loading, so "Last Page" is resolved per
                // document here.
                if (setts.SignaturePage == "Last Page")
                {
                  pdf_signature.SignaturePage = pdf_signature.DocumentProperties.NumberOfPages;
                }

                // ApplyDigitalSignature returns the signed bytes; WriteAllBytes overwrites any
                // existing destination file.
                File.WriteAllBytes(args[1], pdf_signature.ApplyDigitalSignature());
                Helper.WriteLog("The file " + args[0] + " was signed and the resulting signed file is " +  args[1], false);
              }
              catch (Exception ex)
              {
                Console.WriteLine("An error has occured : " + ex.Message);
                Helper.WriteLog("The file " + args[0] + " was not signed succefully. The error message is: " + ex.Message, true);
                ConsoleNewLine();
                return;
              }

              Console.WriteLine("The file was digitally signed succesfully.");
            }

            // Runs independently of the file branch; a path cannot be both a file and a folder.
            if (Directory.Exists(args[0]) == true)
            {
              DirectoryInfo directory = new DirectoryInfo(args[0]);
              // Only PDFs directly inside the folder are matched; subfolders are not searched.
              FileInfo[] files = directory.GetFiles("*.pdf");

              bool error = false;
              string error_message = string.Empty;
              int number_of_files_processed = 0;

              // Per-file errors are caught so that one bad document does not stop the batch. Only
              // the most recent error message is kept for the summary.
              foreach (FileInfo info in files)
              {
                  try
                  {
                    pdf_signature.LoadPdfDocument(args[0] + "\\" + info.Name);

                    if (reg.IsRegistered == false && pdf_signature.DocumentProperties.DigitalSignatures.Count == 0)
                    {
                      SignLib.Pdf.PdfInsertObject insert = new SignLib.Pdf.PdfInsertObject();
                      insert.DocumentProperties.Password = pdf_signature.DocumentProperties.Password;
                      insert.LoadPdfDocument(args[0] + "\\" + info.Name);
                      insert.AddText(Helper.GetDemoMessageText());
                      pdf_signature.LoadPdfDocument(insert.InsertObjects());
                    }

                    if (setts.SignaturePage == "Last Page")
                    {
                      pdf_signature.SignaturePage = pdf_signature.DocumentProperties.NumberOfPages;
                    }

                    File.WriteAllBytes(args[1] + "\\" + info.Name, pdf_signature.ApplyDigitalSignature());
                    Helper.WriteLog("The file " + args[0] + "\\" + info.Name + " was signed and the resulting signed file is " +
                      args[1] + "\\" + info.Name, false);

                    number_of_files_processed++;

                    // Follow-up tasks run only after the signed file was written; failed files go
                    // to SaveErrorFile instead.
                    if (setts.PerformAdditionalOperation == true)
                    {
                      Helper.AdditionalTasks(setts, args[0] + "\\" + info.Name);
                    }
                  }
                  catch (Exception ex)
                  {
                    error = true;
                    error_message = ex.Message + " File name: " + info.Name;
                    Helper.WriteLog("The file " + args[0] + "\\" + info.Name + " was not signed succefully. The error message is: " + ex.Message, true);

                    if (setts.PerformAdditionalOperation == true)
                    {
                      Helper.SaveErrorFile(setts, args[0] + "\\" + info.Name, ex.Message);
                    }
                  }
              }

              // The count includes only files that were signed and written, so a folder with no
              // PDFs reports zero.
              if (error == false)
              {
                Console.WriteLine("The files available on the source folder was digitally signed succesfully. Number of files processed: " +
                  number_of_files_processed.ToString());
              }
              else
              {
                Console.WriteLine("Operation finished with errors. Last error: " + error_message);
              }
            }

            ConsoleNewLine();

        }
        catch (Exception ex)
        {
          Console.WriteLine("An error has occured : " + ex.Message);
          ConsoleNewLine();
        }
      }
      else
      {
        // GUI mode: visual styles must be set before any window is created.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new FrmMain());
      }


    }
  }
}
