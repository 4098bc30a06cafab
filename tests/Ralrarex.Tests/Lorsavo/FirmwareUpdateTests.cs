/*
 * Tests a firmware download to a simulated UART device, the report that logs it, bootloader entry
 * and the download's refusal of bad configurations. The first test sets up a factory, runs a
 * download of 300 bytes with the factory's log feeding a report, then enters the bootloader and
 * checks the device memory, the adapter state and the HTML report. The other tests each build
 * their own device or report and check one behaviour.
 */
using System;
using System.IO;
using System.Linq;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport;
using Lorsavo.Sdl.SdlClientLibrary.FirmwareUpdate;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using LorsavoDevice;
using File = System.IO.File;
using Result = Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport.Result;
using SdlClientBuilder = Lorsavo.Sdl.SdlClientLibrary.SdlClientBuilder;
using Xunit;

namespace Ralrarex.Tests.Lorsavo;

public class FirmwareUpdateTests
{
    [Fact]
    public void UpdateRunsThroughAdapterOverUdsAndIsReported()
    {
        // The device answers at node 0x01 and also serves as the serial line that LineAdapter
        // hands out.
        var device = new SdlUartDevice(0x01);
        var adapter = new LineAdapter(device);
        using var factory = new ServiceLayerFactory(adapter);
        var report = new Report();
        factory.ServiceLayerSettings.PhysicalLayer = PhysicalLayer.Uart;
        // The download's traffic goes into the report through this callback, which is why the HTML
        // report can contain the request download at the end.
        factory.ServiceLayerSettings.LogCallback = report.LogCommunication;
        factory.Setup();
        var file = Path.GetTempFileName();
        // Values 0 to 299 wrap through the byte cast, so 256 becomes 0 and 299 becomes 43.
        var firmware = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
        File.WriteAllBytes(file, firmware);

        report.BeginStep("Firmware herunterladen");
        report.BeginSubStep("Target 1");
        using (var sdl = factory.Build())
        {
            // LogicalBlockNumber 1 must match the memory slot read at the end:
            // device.Server.Memory[1].
            new FirmwareDownload(0x01, sdl, new FirmwareDownloadConfigurationV3 { LogicalBlockNumber = 1, PathToFirmwareFile = file }, null).Run();
        }
        report.EndSubStep(Result.Success);
        report.EndStep(Result.Success);
        new SessionChangeBootloaderEntryStrategy(adapter, factory, 0x01).EnterBootLoader();
        File.Delete(file);

        Assert.Equal(firmware, device.Server.Memory[1]);
        // Only LineAdapter.Close sets Closed, so this shows the sequence above reached Close.
        Assert.True(adapter.Closed);
        var html = new HtmlReportGenerator().GenerateHtmlReport(report);
        Assert.Contains("Target 1", html);
        Assert.Contains("src: F0 dst: 01  34", html); // the request download in the communication log
    }

    [Fact]
    public void DownloadRefusesMissingFileAndEncryptionWithoutSeed()
    {
        var client = new SdlClientBuilder()
            .WithCustomSerialPortImplementation((_, _) => new SdlUartDevice(0x01)).WithUartTp20("COM-test").Build();
        var file = Path.GetTempFileName();
        try
        {
            // The path points to a file that was never created.
            Assert.Throws<InvalidOperationException>(() => new FirmwareDownload(0x01, client,
                new FirmwareDownloadConfigurationV3 { PathToFirmwareFile = file + ".missing" }, null).Run());
            // The file exists, but Encrypted is set with no seed, which must also be refused.
            Assert.Throws<InvalidOperationException>(() => new FirmwareDownload(0x01, client,
                new FirmwareDownloadConfigurationV3 { PathToFirmwareFile = file, Encrypted = true }, null).Run());
        }
        finally
        {
            File.Delete(file);
            client.Dispose();
        }
    }

    [Fact]
    public void BootloaderEntryRequestsTheProgrammingSession()
    {
        var device = new SdlUartDevice(0x01);
        var adapter = new LineAdapter(device);
        using var factory = new ServiceLayerFactory(adapter);
        factory.ServiceLayerSettings.PhysicalLayer = PhysicalLayer.Uart;
        factory.Setup();

        new SessionChangeBootloaderEntryStrategy(adapter, factory, 0x01).EnterBootLoader();

        // 0x02 is the UDS programming session.
        Assert.Equal(0x02, device.Server.Session);
    }

    [Fact]
    public void ReportShowsBootloaderValuesReadAfterTheUpdate()
    {
        var report = new Report();
        // Only a TargetInfo is given, with no steps, so the product id can only reach the HTML
        // through BootloaderAfterUpdate.
        report.TargetInfos.Add("Target 1", new TargetInfo
        {
            BootloaderAfterUpdate = new() { [DidSpecifications.ProductId.Name] = "0x4711" }
        });

        Assert.Contains("0x4711", new HtmlReportGenerator().GenerateHtmlReport(report));
    }

    /// <summary>
    /// Stands in for the USB adapter: hands out the line to the device.
    /// </summary>
    private class LineAdapter : IAdapter
    {
        /// <summary>
        /// The adapter replaces the USB adapter with a single line, here the simulated device.
        /// </summary>
        private readonly ISerialPort _line;
        public LineAdapter(ISerialPort line) => _line = line;
        /// <summary>
        /// Close only records the call; the line stays open until Dispose.
        /// </summary>
        public bool Closed { get; private set; }
        /// <summary>
        /// The physical layer argument is ignored and the line is just opened.
        /// </summary>
        public void Setup(PhysicalLayer physicalLayer) => _line.Open();
        public void Close() => Closed = true;
        public ISerialPort GetSerialPort() => _line;
        public void Dispose() => _line.Dispose();
    }
}
