/*
 * Calls each Module1 export with managed strings pinned as char pointers, passing null for the
 * arguments a test does not use, and checks the return value or the file left behind. Every test
 * writes to, or reads a schema from, the same field `file`, a fresh temp path; xUnit builds a new
 * instance for each test, so each test gets its own path. The constructor's idle handler closes
 * any open form, so modal windows return without a user.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UglyToad.PdfPig;
using Xunit;

// Each window is closed as soon as it is up.
public unsafe class Tests
{
	/// <summary>
	/// Parsing decodes the entities, so the two leaf items are expected as "item: Apple" and "item:
	/// Pear &lt;ripe&gt;"; the HTML test expects the brackets encoded again.
	/// </summary>
	private const string Data = "<order><item>Apple</item><item>Pear &lt;ripe&gt;</item></order>";
	private readonly string file = Path.GetTempFileName();

	public Tests()
	{
		// ToList copies OpenForms first, because closing a form while enumerating the live
		// collection would change it.
		Application.Idle += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(form => form.Close());
	}

	[Fact]
	public void InitializeReportingReturnsTrue()
	{
		Assert.True(Module1.InitializeReporting());
	}

	[Fact]
	public void PdfHoldsEveryItem()
	{
		fixed (char* xml = Data, name = file)
		{
			Assert.True(Module1.CreatePDFDocument(xml, null, null, null, name));
		}
		string text = PdfDocument.Open(file).GetPage(1).Text;
		Assert.Contains("item: Apple", text);
		Assert.Contains("item: Pear <ripe>", text);
	}

	[Fact]
	public void HtmlHoldsTitleAndEncodedValue()
	{
		fixed (char* xml = Data, name = file, title = "Orders")
		{
			Assert.True(Module1.CreateHtmlDocument(xml, null, null, null, name, title));
		}
		Assert.Contains("<title>Orders</title>", File.ReadAllText(file));
		Assert.Contains("item: Pear &lt;ripe&gt;", File.ReadAllText(file));
	}

	[Fact]
	public void PreviewRefusesBadDataAndShowsGoodData()
	{
		// The schema allows only an int root named total, so "<total>x</total>" must fail
		// validation and make the first call return false.
		File.WriteAllText(file, "<schema xmlns='http://www.w3.org/2001/XMLSchema'><element name='total' type='int'/></schema>");
		fixed (char* bad = "<total>x</total>", schema = file, xml = Data)
		{
			Assert.False(Module1.PreviewReport(bad, schema, null, null));
			Assert.True(Module1.PreviewReport(xml, null, null, null));
		}
	}

	[Fact]
	public void EditSavesTheLinesAsState()
	{
		fixed (char* xml = Data, state = file)
		{
			Assert.True(Module1.EditReport(xml, null, state, null));
		}
		// Expects the text exactly as first shown: leaf lines joined by "\n", with no trailing
		// newline.
		Assert.Equal("item: Apple\nitem: Pear <ripe>", File.ReadAllText(file));
	}

	[Fact]
	public void PrintReachesOnlyAnInstalledPrinter()
	{
		// Expects the printer named PDF to write its output into $HOME/PDF; CreateDirectory also
		// returns the folder if it already exists.
		DirectoryInfo folder = Directory.CreateDirectory(Environment.GetEnvironmentVariable("HOME") + "/PDF");
		int before = folder.GetFiles().Length;
		fixed (char* xml = Data, pdf = "PDF", unknown = "None")
		{
			Assert.True(Module1.Print(xml, null, null, null, pdf));
			Assert.False(Module1.Print(xml, null, null, null, unknown));
		}
		// Polls for up to 30000 ms until a file beyond the earlier count appears.
		Assert.True(SpinWait.SpinUntil(() => folder.GetFiles().Length > before, 30000));
	}

	[Fact]
	public void PrintDialogClosedWithoutOkReturnsFalse()
	{
		fixed (char* xml = Data)
		{
			// Relies on the idle handler closing the dialog, so the dialog does not end with OK.
			Assert.False(Module1.PrintDialog(xml, null, null, null));
		}
	}
}
