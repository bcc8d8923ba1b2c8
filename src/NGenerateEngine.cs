/*
 * Renders each XML file in the input folder through each template, writing one file per pair and
 * logging its path; generate does all the work.
 */
using System.IO;
using System.Xml;
using NVelocity;
using NVelocity.App;

namespace NGenerate {
	/// <summary>
	/// Merges each source XML file with each velocity template into one output file.
	/// </summary>
	public class NGenerateEngine {
		private string inputPath, templatePath, outputPath;
		private TextWriter log;

		public NGenerateEngine(string inputPath, string templatePath, string outputPath, TextWriter log) {
			this.inputPath = inputPath;
			this.templatePath = templatePath;
			this.outputPath = outputPath;
			this.log = log;
		}

		public void generate() {
			VelocityEngine velocity = new VelocityEngine();
			// Templates are listed once and reused for every XML file.
			FileInfo[] templates = new DirectoryInfo(templatePath).GetFiles("*.vm");
			foreach (FileInfo xml in new DirectoryInfo(inputPath).GetFiles("*.xml")) {
				XmlDocument document = new XmlDocument();
				document.Load(xml.FullName);
				foreach (FileInfo template in templates) {
					VelocityContext context = new VelocityContext();
					context.Put("root", document.DocumentElement);
					// No separator is inserted, so outputPath needs a trailing one: "out/" with
					// Order.xml and cs.vm gives "out/Order.cs".
					string path = outputPath + Path.GetFileNameWithoutExtension(xml.Name) + "." + Path.GetFileNameWithoutExtension(template.Name);
					// Disposing the writer flushes and closes the file before the log line; an
					// existing file is overwritten.
					using (StreamWriter writer = new StreamWriter(path)) {
						velocity.Evaluate(context, writer, template.Name, File.ReadAllText(template.FullName));
					}
					log.WriteLine("Generated " + path);
				}
			}
		}
	}
}
