using System.Collections.Generic;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// Parameters of an IO-Link device read and written by index and subindex through the port
    /// decorator the sensor puts in front of its master port (the stand-in keeps what is written).
    /// </summary>
    public class IoLinkParameterTests
    {
        [Fact]
        public void A_written_parameter_reads_back_and_only_a_modifying_write_asks_for_a_refresh()
        {
            var port = new StandInMaster("M1", 2).Ports[1];
            var observer = new NotifyingVariableChangeObserver(new DataItemBase[]
            {
                new BooleanItem("V_Teach") { Index = 0x40, ModifiesOtherVariables = true },
                new BooleanItem("V_Invert") { Index = 0x41 },
            });
            var writes = new List<int>();
            var modifying = new List<int>();
            observer.WriteEvent += (s, e) => writes.Add(e.Index);
            observer.ModifyingWriteEvent += (s, e) => modifying.Add(e.Index);
            using var decorator = new ChangeObservingPortApiDecorator(port);
            decorator.AddObserver(observer);

            decorator.WriteParameter(0x41, 0, new byte[] { 1 });
            decorator.WriteParameter(0x40, 0, new byte[] { 0, 7 });
            observer.SuppressModifyingWriteEvent = true;
            decorator.WriteParameter(0x40, 0, new byte[] { 0, 8 });

            Assert.Equal(new byte[] { 0, 8 }, decorator.ReadParameter(0x40, 0, 2));
            Assert.Equal(new[] { 0x41, 0x40, 0x40 }, writes);
            Assert.Equal(new[] { 0x40 }, modifying);
        }
    }
}
