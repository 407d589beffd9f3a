/*
 * Exposes report operations to callers that pass null-terminated UTF-16 character pointers,
 * marshalling each bool result as a single byte. Every operation copies its pointer arguments into
 * managed strings, builds a fresh SSReport, sets the same four inputs on it and makes one call. No
 * state is kept between calls, so the operations need no set call order.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using StrikerSystems.SSReport;

internal sealed class Module1
{
	/// <summary>
	/// Constructs an SSReport and discards it at once. Returns true unless that constructor throws.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeReporting()
	{
		new SSReport();
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PreviewReport(char* xmlString, char* schema, char* state, char* imagePath)
	{
		// new string(char*) copies characters up to the first null character; a null pointer gives
		// an empty string rather than an exception.
		string xml = new string(xmlString);
		string schemaFile = new string(schema);
		string stateFile = new string(state);
		string imageFile = new string(imagePath);
		// Only this operation catches exceptions. Any failure here is turned into a false result
		// instead of reaching the native caller.
		try
		{
			SSReport ssReport = new SSReport();
			ssReport.StatePath = stateFile;
			ssReport.XmlString = xml;
			ssReport.SchemaPath = schemaFile;
			ssReport.ImagePath = imageFile;
			return ssReport.PreviewReport();
		}
		catch (Exception ex)
		{
			// Every exception is shown with this fixed caption, whatever its actual cause.
			MessageBox.Show(ex.Message, "No Server Name Specified");
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EditReport(char* xmlString, char* schema, char* state, char* imagePath)
	{
		string xml = new string(xmlString);
		string schemaFile = new string(schema);
		string stateFile = new string(state);
		string imageFile = new string(imagePath);
		// Unlike PreviewReport, this method and the ones below have no try block, so exceptions
		// from SSReport propagate to the caller.
		SSReport ssReport = new SSReport();
		ssReport.StatePath = stateFile;
		ssReport.XmlString = xml;
		ssReport.SchemaPath = schemaFile;
		ssReport.ImagePath = imageFile;
		return ssReport.EditReport();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CreatePDFDocument(char* xmlString, char* schema, char* state, char* imagePath, char* pdfFileName)
	{
		string xml = new string(xmlString);
		string schemaFile = new string(schema);
		string stateFile = new string(state);
		string imageFile = new string(imagePath);
		string pdfFile = new string(pdfFileName);
		SSReport ssReport = new SSReport();
		ssReport.StatePath = stateFile;
		ssReport.XmlString = xml;
		ssReport.SchemaPath = schemaFile;
		ssReport.ImagePath = imageFile;
		// The output file name goes to the call itself, not to a property.
		return ssReport.CreatePdfDocument(pdfFile);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CreateHtmlDocument(char* xmlString, char* schema, char* state, char* imagePath, char* htmlFileName, char* htmlTitle)
	{
		string xml = new string(xmlString);
		string schemaFile = new string(schema);
		string stateFile = new string(state);
		string imageFile = new string(imagePath);
		string htmlFile = new string(htmlFileName);
		string title = new string(htmlTitle);
		SSReport ssReport = new SSReport();
		ssReport.StatePath = stateFile;
		ssReport.XmlString = xml;
		ssReport.SchemaPath = schemaFile;
		ssReport.ImagePath = imageFile;
		// The title travels with the file name as a call argument.
		return ssReport.CreateHtmlDocument(htmlFile, title);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Print(char* xmlString, char* schema, char* state, char* imagePath, char* printerName)
	{
		string xml = new string(xmlString);
		string schemaFile = new string(schema);
		string stateFile = new string(state);
		string imageFile = new string(imagePath);
		string printer = new string(printerName);
		SSReport ssReport = new SSReport();
		ssReport.StatePath = stateFile;
		ssReport.XmlString = xml;
		ssReport.SchemaPath = schemaFile;
		ssReport.ImagePath = imageFile;
		// The printer name is passed straight through with no check, so a null pointer arrives as
		// an empty string.
		return ssReport.Print(printer);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PrintDialog(char* xmlString, char* schema, char* state, char* imagePath)
	{
		string xml = new string(xmlString);
		string schemaFile = new string(schema);
		string stateFile = new string(state);
		string imageFile = new string(imagePath);
		SSReport ssReport = new SSReport();
		ssReport.StatePath = stateFile;
		ssReport.XmlString = xml;
		ssReport.SchemaPath = schemaFile;
		ssReport.ImagePath = imageFile;
		// The result depends only on what SSReport.PrintDialog returns.
		return ssReport.PrintDialog();
	}
}
