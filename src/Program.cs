using System;
using System.IO;
using NGenerate;

namespace NGenerateCmd {
	/// <summary>
	/// Entry point for the command-line generator.
	/// </summary>
	class Program {
		static void Main(string[] args) {
			Console.Out.WriteLine();
            Console.Out.WriteLine("NGenerate Command Tool - version 0.1b");
			Console.Out.WriteLine();

			// The help flag is read from the first argument, so "ngeneratecmd -h a b" shows usage;
			// fewer than three arguments also shows it.
			string help = (args.Length > 0) ? args[0].ToLower() : string.Empty;
			if (args.Length < 3 || help.Equals("-h") || help.Equals("/?")) {
				Console.Out.WriteLine("ngeneratecmd.exe input_path template_path output_path");
                Console.Out.WriteLine();
				Console.Out.WriteLine("input_path        - path to the folder which contains the source XML files");
				Console.Out.WriteLine("template_path     - path to the folder which contains the velocity templates");
				Console.Out.WriteLine("output_path       - path to the folder where the output files will be generated");
				Console.Out.WriteLine();
				return;
			}

            string inputPath = args[0];
            string templatePath = args[1];
            string outputPath = args[2];
            Console.Out.WriteLine();
			// All three folders must already exist; nothing is created, and the first missing one
			// stops the run.
			if (!Directory.Exists(inputPath)) {
				Console.Out.WriteLine("Error: input_path is not valid");
				return;
			}
			if (!Directory.Exists(templatePath)) {
				Console.Out.WriteLine("Error: template_path is not valid");
				return;
			}
			if (!Directory.Exists(outputPath)) {
				Console.Out.WriteLine("Error: output_path is not valid");
				return;
			}
			// Each folder path gets a trailing backslash, because the engine appends
			// file names directly; "C:\in" becomes "C:\in\".
			inputPath = inputPath.EndsWith(@"\") ? inputPath : inputPath + @"\";
			templatePath = templatePath.EndsWith(@"\") ? templatePath : templatePath + @"\";
			outputPath = outputPath.EndsWith(@"\") ? outputPath : outputPath + @"\";

            NGenerateEngine engine = new NGenerateEngine(inputPath, templatePath, outputPath, Console.Out);
			engine.generate();
		}
	}
}
