// A plain stand-in for the SSReport report engine, which can't be had here; it draws no image.
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Schema;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace StrikerSystems.SSReport
{
	public class SSReport
	{
		public string XmlString { get; set; }
		public string SchemaPath { get; set; }
		public string StatePath { get; set; }
		public string ImagePath { get; set; }

		public bool PreviewReport()
		{
			ShowReport("Preview Report", true);
			return true;
		}

		public bool EditReport()
		{
			File.WriteAllText(StatePath, ShowReport("Edit Report", false));
			return true;
		}

		public bool CreatePdfDocument(string fileName)
		{
			string[] lines = ReportText().Split('\n');
			PdfDocument document = new PdfDocument();
			XGraphics graphics = XGraphics.FromPdfPage(document.AddPage());
			for (int i = 0; i < lines.Length; i++)
			{
				graphics.DrawString(lines[i], new XFont("DejaVu Sans", 12), XBrushes.Black, 40, 40 + 16 * i);
			}
			document.Save(fileName);
			return true;
		}

		public bool CreateHtmlDocument(string fileName, string title)
		{
			title = WebUtility.HtmlEncode(title);
			File.WriteAllText(fileName, "<title>" + title + "</title><h1>" + title + "</h1><pre>\n" + WebUtility.HtmlEncode(ReportText()) + "\n</pre>\n");
			return true;
		}

		public bool Print(string printerName)
		{
			// Mono throws on a PrinterName that no printer has.
			if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains(printerName))
			{
				return false;
			}
			PrintDocument document = MakeDocument();
			document.PrinterSettings.PrinterName = printerName;
			document.Print();
			return true;
		}

		public bool PrintDialog()
		{
			PrintDocument document = MakeDocument();
			if (new System.Windows.Forms.PrintDialog { Document = document }.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			document.Print();
			return true;
		}

		// One line "name: value" for each element that holds no child element; bad data throws.
		private string ReportText()
		{
			XDocument document = XDocument.Parse(XmlString);
			if (SchemaPath != "")
			{
				XmlSchemaSet schemas = new XmlSchemaSet();
				schemas.Add(null, SchemaPath);
				document.Validate(schemas, null);
			}
			return string.Join("\n", document.Descendants().Where(e => !e.HasElements).Select(e => e.Name.LocalName + ": " + e.Value));
		}

		private string ShowReport(string title, bool readOnly)
		{
			TextBox box = new TextBox { Multiline = true, ReadOnly = readOnly, Dock = DockStyle.Fill, Text = ReportText() };
			Form form = new Form { Text = title };
			form.Controls.Add(box);
			form.ShowDialog();
			return box.Text;
		}

		private PrintDocument MakeDocument()
		{
			string text = ReportText();
			PrintDocument document = new PrintDocument();
			document.PrintPage += (sender, e) => e.Graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, e.MarginBounds.Location);
			return document;
		}
	}
}
