/*
 * Runs a complete firmware update over diagnostic services and records every step in a report that
 * is rendered as HTML at the end. RunUpdateInternal calls the private steps in a fixed order. It
 * loads and decrypts the container, configures the service layer, brings every target into its
 * bootloader and reads software data. It then checks the product id and package conditions, may
 * raise the baud rate, unlocks security and runs the package jobs. Finally it returns the targets
 * to their application, marks completion and resets them. The steps share the loaded container,
 * the per-target state and verification dictionaries, and the report, so later steps depend on
 * what earlier ones filled in.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Threading;
using System.Numerics;
using System.Diagnostics;

using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

using Lorsavo.Sdl.SdlClientLibrary.Uds;

using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using UpdateFormat = Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.Sdl.SdlClientLibrary.Security;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.ConditionHandling;
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    /// <summary>
    /// Der UpdateRunner führt das eigentliche Update aus.
    /// Das Update wird in der Regel mit der Methode RunUpdate ausgeführt, die einen Pfad
    /// zu einem Update-Container benötigt.
    /// </summary>
    public class UpdateRunner
    {
        /// <summary>
        /// Der aktuelle Zustand der Targets.
        /// </summary>
        private readonly Dictionary<string, TargetState> TargetStates = new Dictionary<string, TargetState>();
        /// <summary>
        /// Set to false for every target by EnterAllTargetsInBootLoader and to true only when
        /// SwitchToApplicationAfterUpdate reads the default session at a target's address. The
        /// fallback in RunUpdateInternal resets all entries to false again. MarkUpdateCompleted
        /// writes its mark only if every entry is true.
        /// </summary>
        private readonly Dictionary<string, bool> TargetsCommunicationVerified = new Dictionary<string, bool>();

        /// <summary>
        /// Referenz für den Update-Report.
        /// Der Report wird durch den Update-Process befüllt und nach Abschluss des Updates an die UI zurückgegeben.
        /// </summary>
        private readonly Report _report;

        /// <summary>
        /// Carries every diagnostic request of the run: session reads, identifier reads and writes,
        /// erase, download, verify, security access, baud rate changes and resets.
        /// </summary>
        private readonly IUpdateServices _updateServices;

        /// <summary>
        /// Its settings receive the report's communication log callback in the constructor and the
        /// transport protocol and physical layer in SetupServices, which then calls Setup.
        /// </summary>
        private readonly ServiceLayerFactory _serviceLayerFactory;

        /// <summary>
        /// Assigned by LoadContainer at the start of each run; every later step reads targets,
        /// packages, files or the product id from it, so none of them can run before LoadContainer
        /// has succeeded.
        /// </summary>
        private FirmwareUpdateContainer _firmwareUpdateContainer;

        /// <summary>
        /// When null, EnterBootLoader calls nothing and still records its step as successful.
        /// </summary>
        public IBootLoaderEntryStrategy? BootLoaderEntryStrategy { get => _bootLoaderEntryStrategy; set => _bootLoaderEntryStrategy = value; }
        /// <summary>
        /// The setter is private, so callers cannot replace the instance; the flags read by this
        /// class are SkipApplication, UseDefaultBaudrate and IgnoreProductIdCheck.
        /// </summary>
        public UpdateOptions Options { get => _updateOptions; private set => _updateOptions = value; }

        /// <summary>
        /// Needed only for targets whose SecurityLevel is not None and whose seed has a non-zero
        /// byte; RequestAllSecurityAccesses throws inside its loop when it is null at that point.
        /// </summary>
        public ISecurityAccessHandler? SecurityAccessHandler { get => _securityAccessHandler; set => _securityAccessHandler = value; }

        /// <summary>
        /// Reset at the start of each run and set only when ChangeBaudrate succeeds in
        /// TryChangeBaudrate, so RestoreBaudrate runs only after an actual switch.
        /// </summary>
        private bool _baudrateChanged;

        private IBootLoaderEntryStrategy? _bootLoaderEntryStrategy;
        private UpdateOptions _updateOptions = new UpdateOptions();
        private ISecurityAccessHandler? _securityAccessHandler;

        public UpdateRunner(IUpdateServices updateServices, ServiceLayerFactory serviceLayerFactory)
        {
            _report = new Report();
            _updateServices = updateServices;

            _serviceLayerFactory = serviceLayerFactory;
            // Routes each logged communication into the report's current step; CreateHtmlReport
            // empties these logs again once the HTML has been generated.
            _serviceLayerFactory.ServiceLayerSettings.LogCallback = _report.LogCommunication;
        }

        /// <summary>
        /// Öffnet den UpdateContainer und führt für jedes Target das Firmware Update durch.
        /// </summary>
        /// <param name="containerPath">Pfad zum Update Container</param>
        /// <returns></returns>
        public UpdateResult RunUpdate(string containerPath)
        {
            // Exceptions thrown by the update steps are caught in the internal method and returned
            // in UpdateResult.Exception, so callers check Success rather than catching.
            return RunUpdateInternal(containerPath);
        }

        /// <summary>
        /// Führt das Update aus und erzeugt in jedem Fall den Report.
        /// </summary>
        /// <param name="containerPath">Pfad zum Update Container</param>
        /// <returns></returns>
        public UpdateResult RunUpdateInternal(string containerPath)
        {
            Package package;
            // Created before the try so that the catch and the finally can fill in the failure and
            // the report whichever step failed.
            UpdateResult result = new UpdateResult();
            try
            {
                // Cleared per run so that a switch from an earlier run on the same runner does not
                // trigger RestoreBaudrate.
                _baudrateChanged = false;
                _report.Summary.StartTime = DateTime.Now;
                // Must come first: it sets the container every later step reads and seeds the
                // report TargetInfos that the data readers and CheckProductId index.
                LoadContainer(containerPath);
                result.ProductName = _firmwareUpdateContainer.ProductName;
                // Transport and physical layer come from the first target's attributes and the
                // container, so the service layer is configured before the first connection.
                SetupServices();
                // The entry strategy runs before any connection exists; WaitForSessionChange then
                // waits the first target's delay before ConnectNodes opens the connection.
                EnterBootLoader();
                WaitForSessionChange();
                ConnectNodes();
                // Fills TargetStates and TargetsCommunicationVerified for every target; the
                // following steps index these dictionaries by target key.
                EnterAllTargetsInBootLoader();
                EnterBootLoaderIfNecessary();
                // Reads at the bootloader node and stores the values as BootloaderBeforeUpdate.
                // Together with AppBeforeUpdate from the previous step, these values are what
                // CheckProductId compares.
                ReadBootloaderData(SetBootloaderBeforeUpdate);
                CheckProductId();
                package = EvaluatePackageConditions();
                TryChangeBaudrate();
                // Run again after the package choice, so targets whose session read now fails are
                // marked Unknown; nothing in this step stops the run.
                ReadDiagnosticSessions();
                // Seed and key requests go to each target's bootloader node.
                RequestAllSecurityAccesses();
                // Any exception from a job ends the run in the outer catch, skipping the return to
                // the application, the completion mark and the resets.
                ExecuteJobs(package);
                if (_baudrateChanged)
                {
                    RestoreBaudrate();
                }
                // Sets the verification flags that MarkUpdateCompleted checks; a target that
                // answers in programming session or not at all stays unverified.
                SwitchToApplicationAfterUpdate();
                // Stored as AppAfterUpdate; targets still in bootloader state are switched to the
                // application before their data is read.
                ReadApplicationData(SetAppAfterUpdate);
                try
                {
                    // Brings the targets back into the bootloader before the completion mark. If
                    // this fails, all verification flags are cleared so that MarkUpdateCompleted
                    // records a failure instead of writing the mark. The entry strategy then
                    // reconnects the targets for ResetECU.
                    SwitchToBootLoaderForAppTargets();
                }
                catch (Exception)
                {
                    // ToList takes a snapshot of the keys, so the loop does not enumerate the
                    // dictionary it writes to.
                    foreach (string key in TargetsCommunicationVerified.Keys.ToList())
                    {
                        TargetsCommunicationVerified[key] = false;
                    }
                    DisconnectNodes();
                    EnterBootLoader();
                    ConnectNodes();
                }
                // Runs even when targets could not be verified; it then only records which targets
                // failed.
                MarkUpdateCompleted();
                ResetECU();
                // Success means the sequence reached its end; single substeps may still have
                // recorded errors or failures in the report.
                result.Success = true;
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions are returned, not rethrown, so the caller receives the failing step's
                // exception together with the report.
                result.Exception = ex;
                result.Success = false;
                return result;
            }
            finally
            {
                // Runs on success and on failure alike, so every result carries an end time and
                // the HTML report.
                _report.Summary.EndTime = DateTime.Now;
                // Generated last so that it includes the end time; generating it also empties the
                // communication logs held by the report.
                result.Report = CreateHtmlReport();
            }
        }

        private void WaitForSessionChange()
        {
            // Uses only the first target's SessionChangeDelayMs for all targets; First throws
            // InvalidOperationException when the container has no targets.
            Thread.Sleep(_firmwareUpdateContainer.Targets.First<KeyValuePair<string, Target>>().Value.Attributes.SessionChangeDelayMs);
        }

        private void EnterBootLoaderIfNecessary()
        {
            // Returns false when SkipApplication is set or when a target's identifier read
            // returned zero as its first byte. Read exceptions do not make it false.
            if (!TrySetBootloaderState())
            {
                return;
            }

            // Stores AppBeforeUpdate for each target, switching bootloader targets to their
            // application first; CheckProductId later compares these values.
            ReadApplicationData(SetAppBeforeUpdate);
            ReadDiagnosticSessions();
            // Unknown means ReadDiagnosticSessions could not read that target's session. The
            // per-target switch is then not tried, and the entry strategy is used on a fresh
            // connection instead.
            if (TargetStates.Any<KeyValuePair<string, TargetState>>((KeyValuePair<string, TargetState> pair) => pair.Value == TargetState.Unknown))
            {
                DisconnectNodes();
                EnterBootLoader();
                ConnectNodes();
                return;
            }
            try
            {
                // Throws if any target does not reach the programming session; the catch then
                // falls back to the entry strategy with a reconnect.
                SwitchToBootLoaderForAppTargets();
            }
            catch (Exception)
            {
                DisconnectNodes();
                EnterBootLoader();
                ConnectNodes();
            }
        }

        private bool TrySetBootloaderState()
        {
            // With SkipApplication set, no application read happens, so EnterBootLoaderIfNecessary
            // returns at once and AppBeforeUpdate stays null for every target.
            if (Options.SkipApplication)
            {
                return false;
            }

            _report.BeginStep("Versuche Bootloader zu betreten, falls in Anwendung.");
            bool allCheck = true;
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep($"Check Diagnosesession für {target.Key}");
                try
                {

                    // Read at the application address; a first byte of 0 counts as a failed check.
                    // An empty response throws IndexOutOfRangeException on the index below, which
                    // the general catch logs as an error without clearing allCheck.
                    byte[] serviceData = _updateServices.ReadIdentifier(target.Value.Attributes.Address, (ushort)StandardDataIdentifier.ApplicationSoftwareIdentification);

                    if (serviceData[0] == 0)
                    {
                        allCheck = false;
                        _report.EndSubStep(UpdateReport.Result.Error, $"Fehler beim Betreten des Bootloaders für {target.Key} über Anwendung. Response: 0x{serviceData[0]:X2}");
                        continue;
                    }

                    _report.EndSubStep(UpdateReport.Result.Success, $"Inhalte für {target.Key} erfolgreich lesen. Es liegt kein Fehler vor");
                }
                catch (ServiceException sex)
                {
                    // RequestOutOfRange is logged as success; like every exception caught here, it
                    // leaves allCheck unchanged.
                    if (sex.Nrc == NegativeResponseCode.RequestOutOfRange)
                    {
                        _report.EndSubStep(UpdateReport.Result.Success, "Fehler kann ignoriert werden. Normale Anwendung wurde während des Updates gestoppt.");
                    }
                    else
                    {
                        _report.EndSubStep(UpdateReport.Result.Error, "Fehler beim Anwendenlesezugriff. Datei Targetbeschreibung evtl. falsch.", sex);
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    _report.EndSubStep(UpdateReport.Result.Error, "Fehler beim Anwendenlesezugriff. Datei Targetbeschreibung evtl. falsch.", ex);
                    continue;
                }
            }

            if (allCheck)
            {
                _report.EndStep(UpdateReport.Result.Success);
            }
            else
            {
                _report.EndStep(UpdateReport.Result.Warning, $"Probleme beim Betreten der Bootloader. Evtl. Anwendung für ein oder mehrere Targets noch aktiv");
            }

            return allCheck;
        }

        private void SetupServices()
        {
            // Only the first target's interface is consulted. Interfaces other than Udp and Pdu
            // leave the transport protocol as it was already configured.
            Interface interfaceType = _firmwareUpdateContainer.Targets.First().Value.Attributes.Interface;
            if (interfaceType == Interface.Udp)
            {
                _serviceLayerFactory.ServiceLayerSettings.TransportProtocol = TransportProtocol.Uds;
            }
            if (interfaceType == Interface.Pdu)
            {
                _serviceLayerFactory.ServiceLayerSettings.TransportProtocol = TransportProtocol.Pdu;
            }
            _serviceLayerFactory.ServiceLayerSettings.PhysicalLayer = _firmwareUpdateContainer.PhysicalLayer;
            // Setup runs after both settings are assigned, so the layer is built with them.
            _serviceLayerFactory.Setup();
        }

        private void EnterBootLoader()
        {
            _report.BeginStep("Ggf. BootLoaderEntryStrategy aufrufen und auf BootLoader warten.");
            try
            {
                // Read once into a local so that the null check and the call use the same
                // instance.
                var bootLoaderEntryStrategy = BootLoaderEntryStrategy;
                if (bootLoaderEntryStrategy != null)
                {
                    bootLoaderEntryStrategy.EnterBootLoader();
                }

                _report.EndStep(UpdateReport.Result.Success);
            }
            catch (Exception ex)
            {
                // The strategy's type name goes into the report before the rethrow. The rethrow
                // ends the run in RunUpdateInternal's catch, also when this method is called from
                // one of the fallback paths.
                _report.EndStep(UpdateReport.Result.Failure, $"Fehlgeschlagen mittels {nameof(BootLoaderEntryStrategy)} in BootLoader zu wechseln {BootLoaderEntryStrategy?.GetType().Name}: {ex.Message}", ex);
                throw;
            }
        }

        private void ConnectNodes()
        {
            _report.BeginStep("Aufbau connection ab ECU.");
            try
            {
                // A connection failure is reported as critical and rethrown, ending the run.
                _updateServices.Connect();
            }
            catch (Exception ex)
            {
                _report.EndStep(UpdateReport.Result.Failure, $"Kritischer Fehler bei Connection-ECU-Aufbau: {ex.Message}", ex);
                throw;
            }

            _report.EndStep(UpdateReport.Result.Success);
        }

        private void DisconnectNodes()
        {
            _report.BeginStep("Abbau der Verbindung ab ECU");
            // Exceptions from Disconnect are not caught here and propagate to the caller.
            _updateServices.Disconnect();
            _report.EndStep(UpdateReport.Result.Success);
        }

        private void ReadDiagnosticSessions()
        {
            _report.BeginStep("Prüfung des aktuellen Targetzustand");
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep("Check Diagnosesession für " + target.Key + ".");
                try
                {
                    // The returned session is discarded; only a failure matters, and it marks the
                    // target Unknown for EnterBootLoaderIfNecessary. A successful read leaves the
                    // earlier state unchanged.
                    _updateServices.ReadCurrentSession(ToUShort(target.Value));
                }
                catch (Exception)
                {
                    TargetStates[target.Key] = TargetState.Unknown;
                }
                _report.EndSubStep(UpdateReport.Result.Success);
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private void LoadContainer(string containerPath)
        {
            byte[] containerData;
            FileInfo fileInfo = new FileInfo(containerPath);
            _report.BeginStep("Lese firmwareUpdateContainer.bin und dekomprimiere: " + fileInfo.Name);
            // A missing file ends the step as a failure before any decryption is attempted.
            if (!fileInfo.Exists)
            {
                _report.EndStep(UpdateReport.Result.Failure, "Containerdatei " + containerPath + " nicht gefunden.");
                throw new FileNotFoundException("Der Updatecontainer konnte nicht gefunden werden", containerPath);
            }
            try
            {
                ContainerReader containerReader = new ContainerReader();
                // The decrypted bytes are passed to FirmwareContainerLoader; a decryption
                // exception is written to the console and rethrown.
                containerData = containerReader.DecryptFile(containerPath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            try
            {
                _firmwareUpdateContainer = FirmwareContainerLoader.LoadContainer(containerData);
                _report.Summary.ContainerFileName = fileInfo.FullName;
                // The hash is computed from the file on disk, not from the decrypted data.
                _report.Summary.ContainerHash = FileHasher.ComputeSha256(fileInfo);
            }
            catch (Exception ex)
            {
                _report.EndStep(UpdateReport.Result.Failure, "Fehler beim Einlesen des Updatecontainers " + ex.Message, ex);
                throw;
            }
            // Cleared and refilled per run with one empty TargetInfo per container key; the store
            // callbacks and CheckProductId index this collection.
            _report.TargetInfos.Clear();
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.TargetInfos.Add(target.Key, new TargetInfo());
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private string CreateHtmlReport()
        {
            // The HTML is built first so that it still contains the communication logs.
            string htmlReport = new HtmlReportGenerator().GenerateHtmlReport(_report);

            // Clear always all messages after the HTML report is generated
            foreach (var updateStep in _report.UpdateSteps)
            {
                // Logs of each step and of its direct sub-steps are emptied after generation, so
                // the messages are not held on once the report text exists.
                updateStep.CommunicationLog.Clear();
                foreach (var innerStep in updateStep.UpdateSteps)
                {
                    innerStep.CommunicationLog.Clear();
                }
            }
            return htmlReport;
        }

        /// <summary>
        /// Clears the states of an earlier run first, so Add throws only for duplicate target
        /// keys. Every target starts as not verified.
        /// </summary>
        private void EnterAllTargetsInBootLoader()
        {
            _report.BeginStep("Switch in BootLoader für alle Targets.");
            TargetStates.Clear();
            TargetsCommunicationVerified.Clear();
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep("Switch in BootLoader für " + target.Key + ".");

                // A target that answers on neither of its addresses makes
                // IdentifyCurrentTargetState throw, which ends the run.
                TargetState state = IdentifyCurrentTargetState(target.Value);

                _report.EndSubStep(UpdateReport.Result.Success, state == TargetState.Bootloader ? $"{target.Key} ist bereits im BootLoader geblieben." : target.Key + " ist in der Anwendung und wird neu gestartet.");

                TargetStates.Add(target.Key, state);
                TargetsCommunicationVerified[target.Key] = false;
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        /// <summary>
        /// Identifies the current state for a <see cref="Target"/>.
        /// </summary>
        /// <param name="target"></param>
        /// <result>
        /// Returns <see cref="TargetState.Bootloader"/> if the target is still in bootloader, otherwise <see cref="TargetState.Application"/>
        /// </result>
        private TargetState IdentifyCurrentTargetState(Target target)
        {
            // When bootloader and application share an address, one read decides the state, and a
            // failed read propagates to the caller.
            if (target.Attributes.BootloaderNodeId == target.Attributes.Address)
            {
                return _updateServices.ReadCurrentSession(ToUShort(target)) == DiagnosticSession.ProgrammingSession
                 ? TargetState.Bootloader
                 : TargetState.Application;
            }

            //Communication might have changed, just try if first NodeId is correct
            try
            {
                // The application address is tried first; an exception is only printed so that the
                // bootloader node can be tried next.
                return _updateServices.ReadCurrentSession(ToUShort(target)) == DiagnosticSession.ProgrammingSession
                ? TargetState.Bootloader
                : TargetState.Application;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            try
            {
                // With BootloaderNodeId 0 this reads the Address again, because
                // ToUShortBootLoaderNode falls back to it.
                return _updateServices.ReadCurrentSession(ToUShortBootLoaderNode(target)) == DiagnosticSession.ProgrammingSession
               ? TargetState.Bootloader
               : TargetState.Application;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            // Reached only when both reads threw; the exception has an empty message and ends the
            // run through the calling chain.
            throw new AbandonedMutexException("");
        }

        private void SwitchToBootLoaderForAppTargets()
        {
            _report.BeginStep("Eventueller Wechsel des Targetzustands in Bootloader.");
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep($"Switch in BootLoader für {target.Key}.");

                // Bootloader targets are asked at their bootloader node; all others, including
                // Unknown ones, are asked at their application address.
                DiagnosticSession getCurrentDiagnosticSession = TargetStates[target.Key] == TargetState.Bootloader
                    ? _updateServices.ReadCurrentSession(ToUShortBootLoaderNode(target.Value))
                    : _updateServices.ReadCurrentSession(ToUShort(target.Value));

                if (getCurrentDiagnosticSession != DiagnosticSession.ProgrammingSession)
                {
                    // The switch request goes to the application address, and the target's own
                    // delay is waited before the next target is handled.
                    _updateServices.SwitchToBootLoader(ToUShort(target.Value));

                    Thread.Sleep(target.Value.Attributes.SessionChangeDelayMs);
                }

                _report.EndSubStep(UpdateReport.Result.Success);
            }
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep("Prüfe Bootloaderkommunikation für Target: " + target.Key);
                // A second pass checks every target at its bootloader node after all switches were
                // sent. The first target not in programming session throws, and targets checked
                // before it keep their Bootloader state.
                if (_updateServices.ReadCurrentSession(ToUShortBootLoaderNode(target.Value)) != DiagnosticSession.ProgrammingSession)
                {
                    throw new InvalidOperationException("Target befindet sich nicht im Bootloader.");
                }

                TargetStates[target.Key] = TargetState.Bootloader;
                _report.EndSubStep(UpdateReport.Result.Success);
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        /// <summary>
        /// Vermerkt nach erfolgreicher Kommunikation den Abschluss des Updates auf allen Targets.
        /// </summary>
        private void MarkUpdateCompleted()
        {
            _report.BeginStep("Abschluss des Updates auf den Targets vermerken.");
            // Every target gets a false entry before the update, so the mark is written only when
            // SwitchToApplicationAfterUpdate verified all of them.
            if (TargetsCommunicationVerified.All(pair => pair.Value))
            {
                foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
                {
                    _report.BeginSubStep("Vermerke Updateabschluss für " + target.Key + ".");
                    try
                    {
                        // The read result is discarded. If the target answers RequestOutOfRange
                        // here, the write is skipped and the substep counts as success.
                        _updateServices.ReadIdentifier(target.Value.Attributes.Address, (ushort)StandardDataIdentifier.ApplicationSoftwareIdentification);
                        // Writes the single byte 1 to the identifier whose zero first byte
                        // TrySetBootloaderState treats as a failed check.
                        _updateServices.WriteIdentifier(target.Value.Attributes.Address, (ushort)StandardDataIdentifier.ApplicationSoftwareIdentification, new byte[] { 1 });
                        _report.EndSubStep(UpdateReport.Result.Success, "Updateabschluss für " + target.Key + " vermerkt.");
                    }
                    catch (ServiceException ex)
                    {
                        if (ex.Nrc == NegativeResponseCode.RequestOutOfRange)
                        {
                            _report.EndSubStep(UpdateReport.Result.Success, "Vermerk wird vom Target nicht unterstützt.");
                        }
                        else
                        {
                            _report.EndSubStep(UpdateReport.Result.Error, "Fehler beim Vermerken des Updateabschlusses.", ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        _report.EndSubStep(UpdateReport.Result.Error, "Fehler beim Vermerken des Updateabschlusses.", ex);
                    }
                }
                // Failures of single marks remain substep errors; the step itself ends as success.
                _report.EndStep(UpdateReport.Result.Success);
                return;
            }

            // Lists each unverified key followed by a space; for example, with targets A and B
            // unverified, the text ends with "für: A B ".
            var message = new StringBuilder();
            message.Append("Kommunikation nach dem Update nicht bestätigt für: ");
            foreach (var pair in TargetsCommunicationVerified.Where(pair => !pair.Value))
            {
                message.Append($"{pair.Key} ");
            }
            _report.EndStep(UpdateReport.Result.Failure, message.ToString());
        }

        private void RestoreBaudrate()
        {
            _report.BeginStep("Baudrate auf Standardwert zurücksetzen.");
            // Bootloader node ids of all targets in container order, cast to int for
            // ChangeBaudrate.
            int[] array = _firmwareUpdateContainer.Targets.Select((KeyValuePair<string, Target> n) => (int)ToUShortBootLoaderNode(n.Value)).ToArray<int>();
            try
            {
                _report.BeginSubStep("Baudrate für alle Targets zurücksetzen");
                // Sent to the bootloader nodes of all targets in one call. The value 250 is the rate the report
                // names as the standard rate.
                _updateServices.ChangeBaudrate(array, 250);
                _report.EndSubStep(UpdateReport.Result.Success);
            }
            catch (Exception ex)
            {
                // A failed reset is recorded in the substep but not rethrown, so the run continues
                // and the step still ends as success.
                _report.EndSubStep(UpdateReport.Result.Failure, $"Fehler beim Zurücksetzen der Baudrate auf {250}kB.", ex);
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private void SwitchToApplicationAfterUpdate()
        {
            _report.BeginStep("Wechsel aller Targets in die Anwendung nach dem Update.");
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep("Prüfe currentKommunikation für Target: " + target.Key + ".");
                // The switch goes to the bootloader node, while the session read below uses the
                // application address; the delay gives the target time to start.
                _updateServices.SwitchToApplication(ToUShortBootLoaderNode(target.Value));
                Thread.Sleep(target.Value.Attributes.SessionChangeDelayMs);

                int num = 0;
                // A session other than Default or Programming counts as a failed read, so the loop
                // ends once one of those two sessions is returned or three failures have occurred.
                while (true)
                {
                    try
                    {
                        DiagnosticSession diagnosticSession = _updateServices.ReadCurrentSession(ToUShort(target.Value));
                        if (diagnosticSession == DiagnosticSession.DefaultSession)
                        {
                            TargetStates[target.Key] = TargetState.Application;
                            TargetsCommunicationVerified[target.Key] = true;

                            _report.EndSubStep(UpdateReport.Result.Success);
                            break;
                        }

                        // Programming session ends the loop at once without a retry and leaves the
                        // verification flag false.
                        if (diagnosticSession == DiagnosticSession.ProgrammingSession)
                        {
                            TargetStates[target.Key] = TargetState.Bootloader;

                            _report.EndSubStep(UpdateReport.Result.Failure);
                            break;
                        }

                        throw new InvalidOperationException($"Unerwartete Diagnosesession {diagnosticSession}.");
                    }
                    catch (Exception ex)
                    {
                        // Example: two throws followed by DefaultSession give num 2 and a verified
                        // target after 200 ms of extra waiting. Three throws in a row leave the
                        // target unverified and marked Bootloader.
                        num += 1;
                        Thread.Sleep(100);
                        if (num < 3)
                        {
                            continue;
                        }

                        TargetStates[target.Key] = TargetState.Bootloader;
                        _report.EndSubStep(UpdateReport.Result.Failure, "Prüfung " + target.Key + " fehlgeschlagen: " + ex.Message, ex);
                        break;
                    }
                }
            }
            // Ends as success even when substeps failed; those failures surface later through
            // MarkUpdateCompleted.
            _report.EndStep(UpdateReport.Result.Success);
        }

        private void ExecuteJobs(Package package)
        {
            Target target = null;
            Partition partition = null;
            UpdateFormat.File file = null;
            // Jobs run in array order with one report step each. Any exception from a lookup or
            // from the download stops the remaining jobs.
            Job[] jobs = package.Jobs;
            for (int i = 0; i < jobs.Length; i++)
            {
                Job job = jobs[i];
                target = SearchTarget(job.Target);
                partition = SearchPartition(target, job.Partition);
                file = SearchFile(job.File);
                _report.BeginStep($"Job {job.Target}:{job.Partition}:{job.File}");
                DownloadPartition(target, partition, file);
                _report.EndStep(UpdateReport.Result.Success);
            }
        }

        private void DownloadPartition(Target target, Partition partition, UpdateFormat.File file)
        {
            _report.BeginSubStep($"Erase partition {partition.Name} (Nummer: {partition.Number}, Adresse: 0x{partition.Address:X8}, Größe: 0x{partition.Size:X8})");
            // Erase, download and verify all address the bootloader node, in that order, for each
            // job.
            _updateServices.EraseMemory(ToUShortBootLoaderNode(target), (byte)partition.Number, partition.Address, partition.Size, target.Attributes.BlockingErase);
            _report.EndSubStep(UpdateReport.Result.Success);

            _report.BeginSubStep("Download von " + file.Path + " nach " + partition.Name);
            _updateServices.DownloadMemory(ToUShortBootLoaderNode(target), (byte)partition.Number, partition.Address, file.Data);
            _report.EndSubStep(UpdateReport.Result.Success);

            _report.BeginSubStep("Verify partition " + partition.Name);
            _updateServices.VerifyMemory(ToUShortBootLoaderNode(target));
            _report.EndSubStep(UpdateReport.Result.Success);
        }

        private UpdateFormat.File SearchFile(string fileName)
        {
            return _firmwareUpdateContainer.Files[fileName];
        }

        private Partition SearchPartition(Target target, string partitionName)
        {
            return target.Partitions[partitionName];
        }

        private Target SearchTarget(string targetName)
        {
            return _firmwareUpdateContainer.Targets[targetName];
        }

        private void TryChangeBaudrate()
        {
            // With UseDefaultBaudrate set, no switch is attempted and _baudrateChanged stays
            // false.
            if (Options.UseDefaultBaudrate)
            {
                return;
            }

            _report.BeginStep("CanBaudraten im Falle von CanTFD temporär ändern");
            List<int> list = new List<int>();
            // A single candidate rate, 500, sent to all bootloader nodes in one call.
            list.Add(500);
            int[] array = _firmwareUpdateContainer.Targets.Select((KeyValuePair<string, Target> n) => (int)ToUShortBootLoaderNode(n.Value)).ToArray<int>();
            foreach (int num in list)
            {
                _report.BeginSubStep($"Baudrate ändern auf {num}");
                try
                {
                    _updateServices.ChangeBaudrate(array, num);
                    // Marks the switch so that RunUpdateInternal restores the rate after the jobs.
                    _baudrateChanged = true;
                    _report.EndSubStep(UpdateReport.Result.Success, $"Baudrate umgeschaltet auf {num}");
                    continue;
                }
                catch (Exception ex)
                {
                    // A failed switch is logged as an error and the update continues at the
                    // current rate; the step still ends as success.
                    _report.EndSubStep(UpdateReport.Result.Error, $"Fehler bei der Baudratenumschaltung auf {num}kB.", ex);
                    continue;
                }

            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private void RequestAllSecurityAccesses()
        {
            _report.BeginStep("Durchführung von Freigabemechanismen.");
            foreach (var target in _firmwareUpdateContainer.Targets)
            {
                var currentTarget = target.Value;
                // Targets without a security level get an empty success substep and no seed
                // request.
                if (currentTarget.Attributes.SecurityLevel == SecurityAccessType.None)
                {
                    _report.BeginSubStep("Kein SecurityAccess für Target " + target.Key);
                    _report.EndSubStep(UpdateReport.Result.Success);
                    continue;
                }
                _report.BeginSubStep("Starte SecurityAccess für Target " + target.Key);
                int attempt = 0;
                // The loop repeats only when attempt is 1, which happens only after
                // RequiredTimeDelayNotExpired. Every other path, including each continue, reaches
                // the condition with attempt 0 and moves on to the next target.
                do
                {
                    try
                    {
                        // Reset at the top of each pass, so another pass follows only if the delay
                        // error occurs again.
                        attempt = 0;
                        var securityLevel = (byte)currentTarget.Attributes.SecurityLevel;
                        var seed = _updateServices.GetSeed(ToUShortBootLoaderNode(currentTarget), securityLevel);
                        // When every seed byte is zero, no key is requested or sent; continue
                        // jumps to the loop condition, which ends the loop.
                        if (seed.All(x => x == 0))
                        {
                            _report.Message($"Skip sending key due to null seed: {seed}, Target: {target.Key}");
                            continue;
                        }
                        if (SecurityAccessHandler == null)
                        {
                            throw new Exception("SecurityAccessHandler darf nicht null sein");
                        }
                        // The key returned by the handler for this seed and level is sent to the
                        // bootloader node that issued the seed.
                        var key = SecurityAccessHandler.RequestKey(seed, securityLevel);
                        _updateServices.SendKey(ToUShortBootLoaderNode(currentTarget), securityLevel, key);
                    }
                    catch (ServiceException ex)
                    {
                        var nrc = ex.Nrc;
                        if (nrc == NegativeResponseCode.ConditionsNotCorrect)
                        {
                            // ConditionsNotCorrect ends the substep as a warning, and the target
                            // is left without security access.
                            _report.EndSubStep(UpdateReport.Result.Warning, "Error durch nicht vorhandenen HighVoltageSupply Seed wird ignoriert für Target " + currentTarget.Name);
                            continue;
                        }
                        if (nrc == NegativeResponseCode.RequiredTimeDelayNotExpired)
                        {
                            // Waits 100 ms and sets attempt so that the do-while requests a new
                            // seed; this repeats for as long as the target keeps answering with
                            // this code.
                            Thread.Sleep(100);
                            attempt = 1;
                            continue;
                        }

                        // Other negative responses are rethrown and end the run.
                        _report.EndSubStep(UpdateReport.Result.Failure, $"Fehlgeschlagen bei Securityfreigabe für {target.Key}", ex);
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Other exceptions, including a missing SecurityAccessHandler, are logged
                        // as failures, but the loop moves on to the next target without
                        // rethrowing.
                        _report.EndSubStep(UpdateReport.Result.Failure, "Fehlgeschlagen bei Securityfreigabe für " + target.Key, ex);
                        continue;
                    }

                } while (attempt > 0);

            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        /// <summary>
        /// Überprüft die Compatibilität des Updatecontainers mit dem ausgelesenen ProductIdentifier der Targets.
        /// </summary>
        private void CheckProductId()
        {
            _report.BeginStep($"Prüfe ob es sich um die richtige Hardware handelt bzw. Hardware kompatibel ist. ProductId: {_firmwareUpdateContainer.ProductId} - 0x{_firmwareUpdateContainer.ProductId:X8}");
            Console.WriteLine("Prüfe ProductId des Updatecontainers.");
            Console.WriteLine($"ProductId des Updatecontainers: {_firmwareUpdateContainer.ProductId}");
            var error = false;
            // Iterates the report's TargetInfos, so only data stored by ReadApplicationData and
            // ReadBootloaderData is checked; a target with both dictionaries null passes.
            foreach (var targetInfo in _report.TargetInfos)
            {
                _report.BeginSubStep($"Check Anwendungs- und Bootloaderkompatibilität des Target {targetInfo.Key}");
                var mismatch = false;

                if (targetInfo.Value.AppBeforeUpdate != null)
                {
                    // Throws KeyNotFoundException if the data has no ProductIdentifier entry. A value
                    // that is not valid hex counts as a mismatch.
                    string appProductIdText = targetInfo.Value.AppBeforeUpdate["ProductIdentifier"];
                    // Example: "0x0000ABCD" becomes "0000ABCD" and parses to 43981, which must
                    // equal the container ProductId. Values that ReadDid filled with a fixed text
                    // or an exception message fail to parse and count as a mismatch.
                    if (!int.TryParse(appProductIdText.Replace("0x", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int appProductId))
                    {
                        _report.Message($"ProductIdentification konnte nicht ausgewertet werden: {appProductIdText}.");
                        mismatch = true;
                    }
                    else if (appProductId != _firmwareUpdateContainer.ProductId)
                    {
                        _report.Message($"Aktuelle ProductIdentification ist {appProductId} erwartet wird {_firmwareUpdateContainer.ProductId}.");
                        mismatch = true;
                    }
                    else
                    {
                        _report.Message($"Aktuelle ProductIdentification ist {appProductId} == {_firmwareUpdateContainer.ProductId}.");
                    }
                }

                if (targetInfo.Value.BootloaderBeforeUpdate != null)
                {
                    string bootloaderProductIdText = targetInfo.Value.BootloaderBeforeUpdate["ProductIdentifier"];
                    // Checked independently of the application value, so a mismatch on either side
                    // marks the target.
                    if (!int.TryParse(bootloaderProductIdText.Replace("0x", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int bootloaderProductId))
                    {
                        _report.Message($"Bootloader-ProductIdentification konnte nicht ausgewertet werden: {bootloaderProductIdText}.");
                        mismatch = true;
                    }
                    else if (bootloaderProductId == _firmwareUpdateContainer.ProductId)
                    {
                        _report.Message($"Aktuelle Bootloader-ProductIdentification ist {bootloaderProductId} == {_firmwareUpdateContainer.ProductId}.");
                    }
                    else
                    {
                        _report.Message($"Aktuelle Bootloader-ProductIdentification ist {bootloaderProductId} erwartet wird {_firmwareUpdateContainer.ProductId}.");
                        mismatch = true;
                    }
                }

                if (mismatch)
                {
                    error = true;
                    _report.EndSubStep(UpdateReport.Result.Failure, "Compatibilität des Target " + targetInfo.Key + " konnte nicht bestätigt werden.");
                }
                else
                {
                    _report.EndSubStep(UpdateReport.Result.Success, "Compatibilität des Target " + targetInfo.Key + " konnte per ProductIdentifier überprüft werden.");
                }
            }

            // With IgnoreProductIdCheck set, the step still ends as a failure, but no exception is
            // thrown below.
            if (error)
            {
                if (Options.IgnoreProductIdCheck)
                {
                    _report.EndStep(UpdateReport.Result.Failure, "Fehler bei ProductIdentification. Prüfung wird ignoriert.");
                }
                else
                {
                    _report.EndStep(UpdateReport.Result.Failure, $"Fehler bei ProductIdentification.");
                }
            }
            else
            {
                _report.EndStep(UpdateReport.Result.Success);
            }

            if (Options.IgnoreProductIdCheck)
            {
                return;
            }

            if (error)
            {
                // Thrown after the report step is closed, so the report still shows the per-target
                // reasons.
                throw new InvalidOperationException("Updatecontainer ist nicht kompatible mit den angeschlossenen Targets!");
            }
        }

        /// <summary>
        /// Prüft, ob Conditions in den Packages erfüllt werden, selektiert das Package aus und reicht alle geprüften
        /// Targetinformationen weiter.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        private Package EvaluatePackageConditions()
        {
            _report.BeginStep("Auswahl eines passenden Updatepackages anhand angeschlossenen Targets.");

            // All validators share one value reader built on the update services.
            UpdateServicesValueReader valueReader = new UpdateServicesValueReader(_updateServices);
            IConditionValidator[] validators = new IConditionValidator[]
            {
                new ProductMajorVersion(valueReader),
                new Variant(valueReader),
                new SapNumber(valueReader),
                new ProducedSoftwareVersion(valueReader),
                new UpdateCompatibilityVersion(valueReader),
                new ProducedSoftwareVersion(valueReader),
            };
            ConditionHandler conditionHandler = new ConditionHandler(validators);

            var validPackages = new List<Package>();

            foreach (Package package in _firmwareUpdateContainer.Packages)
            {
                if (package is null)
                {
                    continue;
                }
                // Packages without conditions are accepted unchecked and count toward the
                // single-match rule like validated ones.
                if (package.Conditions == null)
                {
                    Console.WriteLine($"Package '{package.Name}' hat keine Conditions, füge es dem validierten Package hinzu.");
                    validPackages.Add(package);
                    continue;
                }

                _report.BeginSubStep($"Checke Valididät des Paketnamens {package.Name}");
                // Packages whose conditions pass are collected; rejected ones get a neutral
                // substep.
                if (conditionHandler.Validate(package.Conditions))
                {
                    _report.EndSubStep(UpdateReport.Result.Success);
                    validPackages.Add(package);
                    continue;
                }

                _report.EndSubStep(UpdateReport.Result.Neutral, "Paket wird nicht ausgewählt.");
                continue;
            }

            // Exactly one valid package is required; two or more throw after their names are
            // listed in the report.
            if (validPackages.Count == 1)
            {
                _report.EndStep(UpdateReport.Result.Success, "Update Package wurde gestartet als: " + validPackages[0].Name);
            }
            else if (validPackages.Count > 1)
            {
                var message = new StringBuilder();
                foreach (var package in validPackages)
                {
                    message.AppendLine(package.Name);
                }
                _report.EndStep(UpdateReport.Result.Failure, $"Mehrere Packages erfüllen die Anforderungen. Bitte erstellen sie Updatecontainer reduzieren die Updatepackages \r\n:{message.ToString()}");
                throw new InvalidOperationException("Mehrere Packages erfüllen die Anforderungen.");

            }
            else if (validPackages.Count == 0)
            {
                // No exception is thrown here; the First call below then throws
                // InvalidOperationException because the list is empty.
                _report.EndStep(UpdateReport.Result.Failure, "Interner Fehler: Bitte kontaktiere den Entwickler wie das passieren konnte");
            }

            return validPackages.First();
        }

        private void ReadApplicationData(Action<string, Dictionary<string, string>> storeData)
        {
            // Used before the update with SetAppBeforeUpdate and after it with SetAppAfterUpdate;
            // the step title is the same in both cases.
            _report.BeginStep("Anwendungsstände vor Updateprozess auslesen");
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                Target currentTarget = target.Value;
                if (currentTarget is null)
                {
                    continue;
                }

                _report.BeginSubStep("Auswertung des Anwendungsstands für " + target.Key);
                Dictionary<string, string> applicationData;
                // A target in bootloader state is started in its application first, because the
                // identifiers are read at the application address.
                if (TargetStates[target.Key] == TargetState.Bootloader)
                {
                    try
                    {
                        _updateServices.SwitchToApplication(ToUShortBootLoaderNode(currentTarget));

                        Thread.Sleep(currentTarget.Attributes.SessionChangeDelayMs);

                        // After the delay, the application must answer in default session;
                        // otherwise the target is skipped and no data is stored for it, leaving
                        // its dictionary null.
                        if (_updateServices.ReadCurrentSession(ToUShort(currentTarget)) != DiagnosticSession.DefaultSession)
                        {
                            _report.EndSubStep(UpdateReport.Result.Failure, "Target:" + target.Key + " konnte nicht in Anwendung gestartet werden. Abbruch des Prozesses");
                            continue;
                        }

                        // Recorded so that later steps such as SwitchToBootLoaderForAppTargets
                        // query the application address.
                        TargetStates[target.Key] = TargetState.Application;
                    }
                    catch (ServiceException sex)
                    {
                        // SubFunctionNotSupported only produces a warning and skips the target;
                        // other negative responses are rethrown and end the run.
                        if (sex.Nrc == NegativeResponseCode.SubFunctionNotSupported)
                        {
                            _report.EndSubStep(UpdateReport.Result.Warning, "Es wird keine Anwendung ausgelesen für Target " + target.Key + ".");
                            continue;
                        }

                        throw;
                    }
                    catch (TimeoutException tex)
                    {
                        // Timeouts and InvalidOperationException skip this target with a failure
                        // substep and store nothing, while the run continues.
                        _report.EndSubStep(UpdateReport.Result.Failure, "Es wird keine Anwendung ausgelesen für Target " + target.Key, tex);
                        continue;
                    }
                    catch (InvalidOperationException invEx)
                    {
                        _report.EndSubStep(UpdateReport.Result.Failure, "Es wird keine Anwendung ausgelesen für Target " + target.Key, invEx);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is printed and rethrown, ending the run.
                        Console.WriteLine(ex);
                        throw;
                    }
                }

                applicationData = new Dictionary<string, string>();

                foreach (DidSpecification applicationDid in DidSpecifications.ApplicationDids)
                {
                    // The flag picks the text stored when the identifier is out of range: "Nicht
                    // unterstützt" for specifications marked NotApplicationUsage, otherwise "Nicht
                    // verfügbar".
                    string data = ReadDid(ToUShort(currentTarget), applicationDid.ApplicationUsage == DidUsage.NotApplicationUsage, applicationDid);

                    applicationData[applicationDid.Name] = data;
                }

                // Stored under the target's Name, which must match the container key used for
                // TargetInfos, or the lookup inside the callback fails.
                storeData(currentTarget.Name, applicationData);
                _report.EndSubStep(UpdateReport.Result.Success);
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private void ReadBootloaderData(Action<string, Dictionary<string, string>> storeData)
        {
            Dictionary<string, string> bootloaderData;
            _report.BeginStep("Prüfung des Softwarestands vor Update im Bootloader.");
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                Target currentTarget = target.Value;
                if (currentTarget is null)
                {
                    continue;
                }

                _report.BeginSubStep("Auswertung des Softwareanwendung vor Update für " + target.Key);
                bootloaderData = new Dictionary<string, string>();
                foreach (DidSpecification applicationDid in DidSpecifications.ApplicationDids)
                {
                    // Reads the same application identifier list, but at the bootloader node and
                    // without any session switch first.
                    string data = ReadDid(ToUShortBootLoaderNode(currentTarget), applicationDid.ApplicationUsage == DidUsage.NotApplicationUsage, applicationDid);
                    bootloaderData[applicationDid.Name] = data;
                }

                storeData(currentTarget.Name, bootloaderData);
                _report.EndSubStep(UpdateReport.Result.Success);
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private string ReadDid(ushort address, bool isNotApplicationUsage, DidSpecification did)
        {
            string result = default(string);
            try
            {
                // Every handled outcome yields a string: the converted data, one of two fixed
                // texts for RequestOutOfRange, or an exception message. Only other negative
                // responses propagate.
                byte[] rawData = _updateServices.ReadIdentifier(address, did.DataIdentifier);
                result = did.Converter(rawData);
            }
            catch (ServiceException ex)
            {
                if (ex.Nrc == NegativeResponseCode.RequestOutOfRange)
                {
                    if (isNotApplicationUsage)
                    {
                        _report.Message($"DataID: 0x{did.DataIdentifier:X4}  Name: '{did.Name}' wird nicht unterstützt.");
                        result = "Nicht unterstützt";
                        return result;
                    }
                    _report.Message($"DataID: 0x{did.DataIdentifier:X4}  Name: '{did.Name}' nicht verfügbar. Keine Verarbeitung im Bootloader vorgesehen.");
                    result = "Nicht verfügbar";
                    return result;
                }
                throw;
            }
            catch (TimeoutException ex)
            {
                // The timeout message is stored as the value, and the method falls through to the
                // final return.
                _report.Message($"DataID nicht möglich auszulesen, da das Target im Bootloader ist und den Datenbereich überschreibt. Adresse: {address}");
                result = ex.Message;
            }
            catch (Exception ex)
            {
                _report.Message($"DataID: 0x{did.DataIdentifier:X4}, Name: '{did.Name}' konnte nicht verarbeitet werden. Ggf. keine Ausleseberechtigung oder Processing fehlerhaft {ex.Message}");
                result = ex.Message;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Verwaltet den Reset der ECU.
        /// </summary>
        private void ResetECU()
        {
            _report.BeginStep("Setze ECU in den Anwendungsmodus.");
            foreach (KeyValuePair<string, Target> target in _firmwareUpdateContainer.Targets)
            {
                _report.BeginSubStep("Setze ECU " + target.Key + " zurück.");
                try
                {
                    // The reset is sent to each target's application address, one target after the
                    // other.
                    _updateServices.EcuReset(target.Value.Attributes.Address);
                    _report.EndSubStep(UpdateReport.Result.Success);
                }
                catch (ServiceException ex)
                {
                    // These two codes are reported as a reset without a usable reply and only
                    // warned. No failure here stops the loop, and the step always ends as success.
                    if (ex.Nrc == NegativeResponseCode.RoutineNotComplete || ex.Nrc == NegativeResponseCode.ConditionsNotCorrect)
                    {
                        _report.EndSubStep(UpdateReport.Result.Warning, "ECU wurde zurückgesetzt, eine Antwort ist nicht möglich: " + target.Key);
                        continue;
                    }

                    _report.EndSubStep(UpdateReport.Result.Failure, "ECU konnte nicht zurückgesetzt werden: " + target.Key, ex);
                    continue;
                }
                catch (Exception ex)
                {
                    _report.EndSubStep(UpdateReport.Result.Failure, "ECU konnte nicht zurückgesetzt werden: " + target.Key, ex);
                }
            }
            _report.EndStep(UpdateReport.Result.Success);
        }

        private ushort ToUShort(Target target)
        {
            // Address used for requests to the application side of a target.
            return (ushort)target.Attributes.Address;
        }

        private ushort ToUShortBootLoaderNode(Target target)
        {
            // BootloaderNodeId 0 means the bootloader uses the application address. Example:
            // Address 0x10 with BootloaderNodeId 0 yields 0x10; with BootloaderNodeId 0x20 it
            // yields 0x20.
            if (target.Attributes.BootloaderNodeId == 0)
            {
                return (ushort)target.Attributes.Address;
            }
            return (ushort)target.Attributes.BootloaderNodeId;
        }

        private void SetBootloaderBeforeUpdate(string name, Dictionary<string, string> data)
        {
            // Passed to ReadBootloaderData as its storeData callback; the three setters differ
            // only in which TargetInfo slot they fill.
            _report.TargetInfos[name].BootloaderBeforeUpdate = data;
        }

        private void SetAppAfterUpdate(string name, Dictionary<string, string> data)
        {
            _report.TargetInfos[name].AppAfterUpdate = data;
        }

        private void SetAppBeforeUpdate(string name, Dictionary<string, string> data)
        {
            _report.TargetInfos[name].AppBeforeUpdate = data;
        }
    }
}
