/*
 * Builds a PDF report of a sensor's parameters with MigraDocCore and saves it through
 * PdfSharpCore. CreatePdfDocumentation sets up the document and its Heading1 style, then fills one
 * section. The section holds a title, an optional identity table and one two-column table per
 * distinct ContextTitle, in first-seen order. Page-number footers are added after the content, and
 * rendering saves the file under the input path with ".parameter" swapped for ".pdf".
 */
using System.Globalization;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;
using Unit = MigraDocCore.DocumentObjectModel.Unit;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.Utils;
public class PdfExportHandler
{
    public void CreatePdfDocumentation(IFlexSensor flexSensor, IEnumerable<FlexParameterExportObject> values, string filePath)
    {
        var reportTitle = flexSensor.Name + " Parameters";

        Document document = new()
        {
            Info =
            {
                Title = reportTitle,
                Author = "Lorsavo",
            }
        };

        // Heading1 is changed before any paragraph uses it, so the report title is drawn at 20
        // points and centered.
        Style style = document.Styles["Heading1"];
        style.Font.Size = 20;
        style.ParagraphFormat.Alignment = ParagraphAlignment.Center;

        Section mainSection = document.AddSection();
        SetupDocumentHeader(mainSection, flexSensor);
        SetupDocumentContent(mainSection, values);

        // Footers are added only after the content is built. AddPageNumbers walks every section,
        // and here there is just mainSection.
        AddPageNumbers(document);

        RenderDocument(document, filePath);
    }

    private static void SetupDocumentHeader(Section mainSection, IFlexSensor flexSensor)
    {
        Paragraph paragraph = mainSection.AddParagraph(flexSensor.Name + " Parameters", "Heading1");
        paragraph.Format.SpaceAfter = Unit.FromCentimeter(3);

        // Without a FlexDeviceIdentity, only the title is written: no info table and no export
        // metadata rows are added.
        if (flexSensor.Identity is not FlexDeviceIdentity identity)
        {
            return;
        }

        // Add identity information as first table
        Table infoTable = mainSection.AddTable();
        infoTable.Borders.Visible = false;
        infoTable.AddColumn(Unit.FromCentimeter(5));
        infoTable.AddColumn(Unit.FromCentimeter(12));

        // Each identity field gets a row only when its trimmed text is not empty, and the row
        // shows the trimmed value.
        if (!identity.Name.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "Product name:", identity.Name.Trim());
        }

        if (!identity.ProductId.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "Product ID:", identity.ProductId.Trim());
        }

        if (!identity.SerialNumber.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "Serial number:", identity.SerialNumber.Trim());
        }

        if (identity.HwVersion is not null && !identity.HwVersion.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "Hardware version:", identity.HwVersion.Trim());
        }

        if (identity.FirmwareVersion is not null && !identity.FirmwareVersion.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "Firmware version:", identity.FirmwareVersion.Trim());
        }

        if (identity.ProductionDate is not null && !identity.ProductionDate.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "Production date:", identity.ProductionDate.Trim());
        }

        if (identity.ApplicationTag is not null && !identity.ApplicationTag.Trim().IsNullOrEmpty())
        {
            AddInfoRow(infoTable, "App. specific tag:", identity.ApplicationTag.Trim());
        }

        // These four rows are added whenever an identity exists. The timestamp uses local time in
        // the current culture's format.
        AddInfoRow(infoTable, "Device vendor:", "Lorsavo");
        AddInfoRow(infoTable, "Exported by:", Environment.UserName);
        AddInfoRow(infoTable, "Exported from:", Environment.MachineName);
        AddInfoRow(infoTable, "Exported on:", DateTime.Now.ToString(CultureInfo.CurrentCulture));
    }

    /// <summary>
    /// The bold label goes in column 0 and the value in column 1, in a 0.6 cm row of the 5 cm plus
    /// 12 cm info table.
    /// </summary>
    private static void AddInfoRow(Table table, string label, string value)
    {
        Row row = table.AddRow();
        row.Height = Unit.FromCentimeter(0.6);
        row.VerticalAlignment = VerticalAlignment.Center;

        Cell labelCell = row.Cells[0];
        labelCell.Format.Alignment = ParagraphAlignment.Left;
        labelCell.Format.Font.Bold = true;
        labelCell.AddParagraph(label);

        Cell valueCell = row.Cells[1];
        valueCell.Format.Alignment = ParagraphAlignment.Left;
        valueCell.AddParagraph(value);
    }

    private static void SetupDocumentContent(Section mainSection, IEnumerable<FlexParameterExportObject> values)
    {
        List<FlexParameterExportObject> valueList = values.ToList();

        foreach (var title in CollectGroups(valueList))
        {
            Paragraph headingParagraph = mainSection.AddParagraph(title, "Normal");
            headingParagraph.Format.SpaceBefore = Unit.FromCentimeter(1);
            headingParagraph.Format.SpaceAfter = Unit.FromPoint(4);
            headingParagraph.Format.KeepWithNext = true;  // First keep heading with next element
            headingParagraph.Format.KeepTogether = true;   // Then keep heading together with its content

            // Rows are matched by exact, case-sensitive ContextTitle, so "Output" and "output"
            // form separate groups. Within a group, rows keep their input order.
            var groupValues = valueList.Where(x => x.ContextTitle.Equals(title));
            // Each group gets its own table with a shaded header row, placed right after its
            // heading.
            Table table = SetupNewTable(mainSection);

            foreach (var clientValue in groupValues)
            {
                Row row = table.AddRow();
                row.Height = Unit.FromCentimeter(0.75);
                row.VerticalAlignment = VerticalAlignment.Center;

                Cell cell = row.Cells[0];
                cell.Format.Alignment = ParagraphAlignment.Left;
                cell.AddParagraph(clientValue.Title);

                var sensorValue = row.Cells[1];
                sensorValue.Format.Alignment = ParagraphAlignment.Left;
                sensorValue.AddParagraph(clientValue.Value);
            }
        }
    }

    private static void AddPageNumbers(Document document)
    {
        foreach (var obj in document.Sections)
        {
            // Sections is enumerated as objects, so this type check skips any entry that is not a
            // Section.
            if (obj is Section section)
            {
                HeaderFooter ftr = section.Footers.Primary;
                ftr.Format.SpaceBefore = Unit.FromPoint(10);

                Paragraph pageNumberInFooter = ftr.AddParagraph();
                pageNumberInFooter.Format.Alignment = ParagraphAlignment.Right;
                pageNumberInFooter.Style = "Footer";
                // The footer reads "page / total", for example "3 / 7"; both numbers are filled in
                // at render time.
                pageNumberInFooter.AddPageField();
                pageNumberInFooter.AddText(" / ");
                pageNumberInFooter.AddNumPagesField();
            }
        }
    }

    /// <summary>
    /// The PDF uses a single-page layout and asks the viewer to fit the window.
    /// </summary>
    private static void RenderDocument(Document document, string filePath)
    {
        PdfDocumentRenderer pdfRenderer = new()
        {
            Document = document,
            PdfDocument = new PdfDocument
            {
                PageLayout = PdfPageLayout.SinglePage,
                ViewerPreferences =
                {
                    FitWindow = true,
                }
            }
        };

        pdfRenderer.RenderDocument();

        // Every occurrence of ".parameter" is replaced, so "exports/s1.parameter" becomes
        // "exports/s1.pdf". A path without it is saved exactly as given.
        var exportPath = filePath.Replace(".parameter", ".pdf");
        pdfRenderer.Save(exportPath);
    }

    private static Table SetupNewTable(Section frontPage)
    {
        Table table = frontPage.AddTable();
        table.Format.Alignment = ParagraphAlignment.Center;
        table.Borders.Style = BorderStyle.Single;
        table.Borders.Color = new Color(220, 220, 220);
        table.AddColumn(Unit.FromCentimeter(10));
        table.AddColumn(Unit.FromCentimeter(7));

        var headerRow = table.AddRow();
        headerRow.Shading.Color = new Color(220, 220, 220);
        headerRow.Cells[0].AddParagraph("Variable");
        headerRow.Cells[1].AddParagraph("Value");

        return table;
    }

    /// <summary>
    /// A linear Contains check keeps only the first occurrence of each title, so groups follow
    /// first appearance: A, B, A yields A, B.
    /// </summary>
    private static IEnumerable<string> CollectGroups(IEnumerable<FlexParameterExportObject> valueList)
    {
        List<string> titleList = [];

        foreach (var clientValue in valueList)
        {
            if (!titleList.Contains(clientValue.ContextTitle))
            {
                titleList.Add(clientValue.ContextTitle);
            }
        }

        return titleList;
    }
}
