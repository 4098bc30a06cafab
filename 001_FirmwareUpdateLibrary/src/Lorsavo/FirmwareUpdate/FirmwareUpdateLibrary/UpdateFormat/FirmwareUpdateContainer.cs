/*
 * Top-level model of an update container. It holds the format and product metadata, the packages,
 * and the files and targets keyed by name, along with bootloader and physical-layer options.
 */
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;
using System;
using System.Collections.Generic;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat
{
    internal class FirmwareUpdateContainer
    {
        public string FormatVersion { get; set; }

        public string ProductName { get; set; }

        public string Description { get; set; }

        public int ProductId { get; set; }

        public string Version { get; set; }

        public Package[] Packages { get; set; }

        /// <summary>
        /// The only collection declared nullable, so a container may carry no file table at all.
        /// </summary>
        public Dictionary<string, File>? Files { get; set; }

        public Dictionary<string, Target> Targets { get; set; }

        public bool BootloaderUpdate { get; set; }

        public PhysicalLayer PhysicalLayer { get; set; }
    }
}
