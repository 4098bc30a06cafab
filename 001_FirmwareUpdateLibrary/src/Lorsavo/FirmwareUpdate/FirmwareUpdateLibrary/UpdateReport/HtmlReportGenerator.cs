/*
 * Builds one HTML document string from a Report: a fixed head with inline CSS, a summary table, a
 * before/after table of data identifiers for each target that has any readout, and a timeline of
 * update steps with their sub-steps. GenerateHtmlReport calls the section builders in a fixed
 * order and closes body and html itself, so each builder returns only its own fragment. Step bars
 * are coloured through ConvertResultToString, and most free text from steps, messages and logs is
 * HTML-encoded before it is inserted.
 */
using System.Net;
using System.Text;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport;

public class HtmlReportGenerator
{
    /// <summary>
    /// The order matters because GenerateHead opens the html and body tags, and only the final
    /// AppendLine here closes them, so the returned string is a complete document.
    /// </summary>
    public string GenerateHtmlReport(Report report)
    {
        StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.Append(GenerateHead());
        stringBuilder.Append(GenerateSummary(report));
        stringBuilder.Append(GenerateSystemCheck(report));
        stringBuilder.Append(GenerateHistory(report));
        
        stringBuilder.AppendLine("</body></html>");
        return stringBuilder.ToString();
    }

    /// <summary>
    /// The table-history class (800 px wide) and the table-title class (bold, at least 150 px) are
    /// used by every later section, so renaming either one here means changing every fragment that
    /// refers to it.
    /// </summary>
    private static string GenerateHead()
    {
        return
            "<html><head><style>table, th, td {   border: none; border-collapse: collapse; padding-left: 5px;}.table-history{width: 800px;}.table-title{font-weight: bold;min-width: 150px;}</style></head><body>";
    }

    private static string GenerateSummary(Report report)
    {
        StringBuilder stringBuilder = new StringBuilder();

        // The result row keeps this default colour unless TotalResult is false, in which case the
        // error colour replaces it; only the Ergebnis row is tinted.
        string backgroundColor = "#f5f3ff";
        if (!report.Summary.TotalResult)
        {
            backgroundColor = "#ffd7da";
        }

        stringBuilder.Append("<h2>Updateübersicht</h2>");
        var resultMessage = report.Summary.TotalResult ? "Erfolgreich" : "Nicht Erfolgreich";

        // Times are written day.month.year with 24-hour clock. The hh\:mm\:ss format shows only
        // the hours, minutes and seconds parts, so a run of 1 day 2 hours shows as 02:00:00. The
        // container file name is HTML-encoded, but the hash is inserted as it is.
        string result =
            $"<table style=\"padding:10px;\">" +
               $"<tr><td class=\"table-title\">Start Zeit:</td><td>{report.Summary.StartTime:dd.MM.yyyy HH:mm:ss}</td></tr>" +
               $"<tr><td class=\"table-title\">End Zeit:</td><td>{report.Summary.EndTime:dd.MM.yyyy HH:mm:ss}</td></tr>" +
               $"<tr><td class=\"table-title\">Dauer:</td><td>{report.Summary.Duration.ToString(@"hh\:mm\:ss")}</td></tr>" +
               $"<tr><td class=\"table-title\">Containerdatei:</td><td>{WebUtility.HtmlEncode(report.Summary.ContainerFileName)}</td></tr>" +
               $"<tr><td class=\"table-title\">Container Hash:</td><td>{report.Summary.ContainerHash}</td></tr>" +
               $"<tr style=\"background-color:{backgroundColor};\"><td class=\"table-title\">Ergebnis:</td><td>{resultMessage}</td></tr>" +
            $"</table>";
        
        stringBuilder.Append(result);

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Targets appear in the dictionary's enumeration order. A target whose four readouts are all
    /// null gets no section. A target with at least one readout gets the full table, and any
    /// readout that is missing is marked "Nicht ausgelesen".
    /// </summary>
    private static string GenerateSystemCheck(Report report)
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (var targetInfo in report.TargetInfos)
        {
            if (targetInfo.Value.AppBeforeUpdate != null || 
                targetInfo.Value.AppAfterUpdate != null ||
                targetInfo.Value.BootloaderBeforeUpdate != null ||
                targetInfo.Value.BootloaderAfterUpdate != null)
            {
                stringBuilder.Append(GenerateTargetInfo(targetInfo.Key, targetInfo.Value));
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// The title becomes the heading without encoding. The table has one row per entry in
    /// DidSpecifications.AllDids, and each DID is looked up by its Name in the four readout
    /// dictionaries.
    /// </summary>
    private static string GenerateTargetInfo(string title, TargetInfo targetInfo)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append($"<h2>{title}</h2>");
        stringBuilder.AppendLine("<table class=\"table-history\">");
        stringBuilder.AppendLine(
            @"<tr><th></th><th style=""text-align: center;"" colspan=""3"">Bootloader</th> <th style=""text-align: center;"" colspan=""3"">App</th></tr>");  
        stringBuilder.AppendLine("<tr>");
        stringBuilder.AppendLine("<th>DID (hex)</th>");
        stringBuilder.AppendLine("<th>Daten</th> <td>(davor)</td><td>(nachher)</td>");
        stringBuilder.AppendLine("<th>Daten</th> <td>(davor)</td><td>(nachher)</td>");
        stringBuilder.AppendLine("</tr>");
        // Each row holds one DID label cell and, per group, an empty cell under "Daten" plus the
        // before and after cells, matching the seven header columns.
        foreach(var did in DidSpecifications.AllDids)
        {
            stringBuilder.AppendLine("<tr>");
            // X4 pads the identifier to four uppercase hex digits, so 255 becomes 0x00FF and 61840
            // becomes 0xF190.
            stringBuilder.AppendLine($"<td style=\"font-weight: bold;\">0x{did.DataIdentifier:X4} ({did.Name})</td>");
            stringBuilder.AppendLine("<td></td>");
            // The before value decides whether the after cell is bold. It stays empty when the
            // before readout is null, and TryGetValue sets it to null when the DID is missing. For
            // example, before "1.0" and after "1.1" gives a bold dark-green cell. Before and after
            // both "1.0" gives a grey cell. With no before readout, an after of "1.0" differs from
            // the empty string and is shown bold.
            string? bootloaderBefore = string.Empty;
            if (targetInfo.BootloaderBeforeUpdate == null)
            {
                stringBuilder.AppendLine("<td style=\"color: #ffa2b4;\">Nicht ausgelesen</td>");
            }
            else if (targetInfo.BootloaderBeforeUpdate.TryGetValue(did.Name, out bootloaderBefore))
            {
                stringBuilder.AppendLine($"<td style=\"color: #5a566c;\">{WebUtility.HtmlEncode(bootloaderBefore)}</td>");
            }
            else
            {
            stringBuilder.AppendLine("<td>ltr</td>");
        }
        string? bootloaderAfter;
        if (targetInfo.BootloaderAfterUpdate == null)
        {
            stringBuilder.AppendLine("<td style=\"color: #ffa2b4;\">Nicht ausgelesen</td>");
        }
        else if (targetInfo.BootloaderAfterUpdate.TryGetValue(did.Name, out bootloaderAfter))
        {
            if (!bootloaderAfter.Equals(bootloaderBefore))
            {
                stringBuilder.AppendLine($"<td style=\"font-weight: bold;color: #00413c;\">{WebUtility.HtmlEncode(bootloaderAfter)}</td>");
            }
            else
            {
                stringBuilder.AppendLine($"<td style=\"color: #5a566c;\">{WebUtility.HtmlEncode(bootloaderAfter)}</td>");
            }
        }
        else
        {
            stringBuilder.AppendLine("<td>ltr</td>");
        }
        stringBuilder.AppendLine("<td></td>");
        // App columns use the same scheme as the bootloader columns, with appBefore starting empty
        // for each DID.
        string? appBefore = string.Empty;
        if (targetInfo.AppBeforeUpdate == null)
        {
            stringBuilder.AppendLine("<td style=\"color: #ffa2b4;\">Nicht ausgelesen</td>");
        }
        else
        {
            if (targetInfo.AppBeforeUpdate.TryGetValue(did.Name, out appBefore))
            {
                stringBuilder.AppendLine($"<td style=\"color: #5a566c;\">{WebUtility.HtmlEncode(appBefore)}</td>");
            }
            else
            {
                stringBuilder.AppendLine("<td>rtl</td>");
            }
        }
        
        if (targetInfo.AppAfterUpdate == null)
        {
            stringBuilder.AppendLine("<td style=\"color: #ffa2b4;\">Nicht ausgelesen</td>");
        }
        else
        {
            string? appAfter;
            if (targetInfo.AppAfterUpdate.TryGetValue(did.Name, out appAfter))
            {
                if(!appAfter.Equals(appBefore)) 
                {
                    stringBuilder.AppendLine($"<td style=\"font-weight: bold;color: #00413c;\">{WebUtility.HtmlEncode(appAfter)}</td>");
                }
                else
                {
                    stringBuilder.AppendLine($"<td style=\"color: #5a566c;\">{WebUtility.HtmlEncode(appAfter)}</td>");
                }
            }
            else
            {
                stringBuilder.AppendLine("<td>ltr</td>");
            }
        }

        stringBuilder.AppendLine("</tr>");
        }
        
        stringBuilder.AppendLine("</tr>");
        stringBuilder.AppendLine("</table>");
        stringBuilder.AppendLine("<br/>");

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Each top-level step gets a coloured bar and its own table of title, result message, duration
    /// and one Meldung row per message. Each sub-step adds a nested table with its communication
    /// log, result, messages and duration, and its bar is indented by 20 px. A step with no
    /// messages and no sub-steps produces only three rows.
    /// </summary>
    private string GenerateHistory(Report report)
    {
        StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.AppendLine("<h2>Ablaufplan</h2>");
        
        foreach (var updateStep in report.UpdateSteps)
        {
            // The colour string is used for the bar's background and is also written into the
            // first cell of the title row.
            var result = ConvertResultToString(updateStep.Result);
            var rowDivStyle =
                $"style=\"background-color:{result};padding:4px; margin-bottom:2px;\"";

            stringBuilder.AppendLine(
                $"<div {rowDivStyle}></div>" +
                $"<table class=\"table-history\" >" +
                $"<tr><td class=\"table-title\">{result}</td><td>{WebUtility.HtmlEncode(updateStep.Title)}</td></tr>" +
                $"<tr><td class=\"table-title\">Ergebnis</td><td>{WebUtility.HtmlEncode(updateStep.ResultMessage)}</td></tr>" +
                $"<tr><td class=\"table-title\">Dauer (hh:mm:ss)</td><td>{updateStep.Duration.ToString(@"hh\:mm\:ss")}</td></tr>");

            foreach (var message in updateStep.Messages)
            {
                stringBuilder.AppendLine($"<tr><td class=\"table-title\">Meldung</td><td>{WebUtility.HtmlEncode(message)}</td></tr>");
            }

            foreach (var subStep in updateStep.UpdateSteps)
            {
                // Each log line gets its own encoded pre block, so an empty log leaves the
                // Kommunikation cell blank.
                var message = GetLogText(subStep.CommunicationLog);

                var result2 = ConvertResultToString(subStep.Result);

                var logMessages = GetLogMessages(subStep.Messages);

                var rowDiv2Style =
                    $"style=\"background-color:{result2};padding:4px; margin-bottom:2px; margin-left: 20px\"";
                stringBuilder.AppendLine(
                    $"<div {rowDiv2Style}></div>" +
                    $"<tr><td/><td>" +
                    $"<table class=\"table-history\">" +
                    $"<tr><td class=\"table-title\"></td><td>{WebUtility.HtmlEncode(subStep.Title)}</td></tr>" +
                    $"<tr><td class=\"table-title\">Kommunikation</td><td><pre>{message}</pre></td></tr>" +
                    $"<tr><td class=\"table-title\">Ergebnis</td><td>{WebUtility.HtmlEncode(subStep.ResultMessage)}</td></tr>" +
                    $"<tr><td class=\"table-title\">Meldung</td><td>{logMessages}</td></tr>" +
                    $"<tr><td class=\"table-title\">Dauer (hh:mm:ss)</td><td>{subStep.Duration.ToString(@"hh\:mm\:ss")}</td></tr>" +
                    $"</table></td></tr>");
            }
        }

        stringBuilder.AppendLine("</table>");

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Success and SuccessWithInfo share one colour, SuccessWithWarning and Warning share a second,
    /// and Error has a third. Any other Result value throws ArgumentOutOfRangeException, which
    /// stops GenerateHtmlReport before it returns anything.
    /// </summary>
    private string ConvertResultToString(Result result)
    {
        return result switch
        {
            Result.Success => "#bec6d3",
            Result.SuccessWithInfo => "#bec6d3",
            Result.SuccessWithWarning => "#d8cdc8",
            Result.Warning=> "#d8cdc8",
            Result.Error => "#ffa2b4",            
            _ => throw new ArgumentOutOfRangeException(nameof(result), result, null)
        };
    }

    /// <summary>
    /// Each message is encoded and wrapped in its own pre element followed by a newline; an empty
    /// list yields an empty string.
    /// </summary>
    private string GetLogMessages(List<string> logMessages)
    {
        var stringBuilder = new StringBuilder();
        foreach (var logMessage in logMessages)
        {
            stringBuilder.AppendLine($"<pre>{WebUtility.HtmlEncode(logMessage)}</pre>");
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Produces the same markup as GetLogMessages, one encoded pre block per line.
    /// </summary>
    private static string GetLogText(List<string> logTextLines)
    {
        var stringBuilder = new StringBuilder();
        foreach (var line in logTextLines)
        {
            stringBuilder.AppendLine($"<pre>{WebUtility.HtmlEncode(line)}</pre>");
        }

        return stringBuilder.ToString();
    }
}
