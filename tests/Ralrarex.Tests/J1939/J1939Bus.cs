using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LorsavoDevice;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;

namespace Ralrarex.Tests.J1939
{
    /// <summary>
    /// A CAN channel with J1939 nodes on its bus (stand-in): a frame sent on the channel reaches
    /// every node, a frame a node sends reaches the channel's subscribers.
    /// </summary>
    public class J1939Bus : DispatchProxy
    {
        private readonly List<(Action<Sample<CanFrame>> OnNext, IFilter<CanFrame>[] Filters)> _subscribers = new();
        private J1939Node[] _nodes;

        public static ICanChannel Create(params J1939Node[] nodes)
        {
            var channel = Create<ICanChannel, J1939Bus>();
            var bus = (J1939Bus)(object)channel;
            bus._nodes = nodes;
            foreach (var node in nodes)
                node.FrameSent += bus.Deliver;
            return channel;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case "Subscribe":
                    var subscriber = ((Action<Sample<CanFrame>>)args[0], (IFilter<CanFrame>[])args[1]);
                    lock (_subscribers)
                        _subscribers.Add(subscriber);
                    return new Unsubscriber(() => { lock (_subscribers) _subscribers.Remove(subscriber); });
                case "Send":
                    var (id, data) = ((uint)args[0], (byte[])args[1]);
                    if (args.Length > 2)
                        args[2] = new Sample<CanFrame>(CanFrame.CreateTransmitDataFrame(id, 0, data.Length, data, true), DateTime.Now);
                    foreach (var node in _nodes)
                        node.Receive(id, data);
                    return null;
                case "add_DeInitializing":
                case "remove_DeInitializing":
                    return null;
                default:
                    throw new NotSupportedException(method.Name);
            }
        }

        private void Deliver(uint id, byte[] data)
        {
            var frame = CanFrame.CreateReceiveDataFrame(id, 0, data.Length, data, true);
            List<(Action<Sample<CanFrame>> OnNext, IFilter<CanFrame>[] Filters)> subscribers;
            lock (_subscribers)
                subscribers = _subscribers.ToList();
            foreach (var (onNext, filters) in subscribers.Where(s => s.Filters.All(f => f.Evaluate(frame))))
                onNext(new Sample<CanFrame>(frame, DateTime.Now));
        }

        private sealed class Unsubscriber(Action dispose) : IDisposable
        {
            public void Dispose() => dispose();
        }
    }
}
