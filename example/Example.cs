using System;
using System.IO;

// Plays the native program: hands the arguments to one export as null-terminated UTF-16 buffers.
internal static class Example
{
	[STAThread]
	private static unsafe void Main(string[] args)
	{
		if (args[0] == "InitializeReporting")
		{
			Console.WriteLine(Module1.InitializeReporting());
			return;
		}
		// Arguments that an export does not take stay null.
		string[] a = new string[7];
		args.CopyTo(a, 0);
		fixed (char* xml = File.ReadAllText(a[1]), schema = a[2], state = a[3], image = a[4], p5 = a[5], p6 = a[6])
		{
			bool result;
			switch (a[0])
			{
				case "PreviewReport": result = Module1.PreviewReport(xml, schema, state, image); break;
				case "EditReport": result = Module1.EditReport(xml, schema, state, image); break;
				case "CreatePDFDocument": result = Module1.CreatePDFDocument(xml, schema, state, image, p5); break;
				case "CreateHtmlDocument": result = Module1.CreateHtmlDocument(xml, schema, state, image, p5, p6); break;
				case "Print": result = Module1.Print(xml, schema, state, image, p5); break;
				case "PrintDialog": result = Module1.PrintDialog(xml, schema, state, image); break;
				default: throw new ArgumentException(a[0]);
			}
			Console.WriteLine(result);
		}
	}
}
