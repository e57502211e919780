// Stand-in for the Wacom STU signature pad SDK (wgssSTU): the USB tablet a signer writes a
// handwritten signature on. No tablet can be attached here: UsbDevices lists none and a Tablet
// has nothing to connect to.
using System;
using System.Collections.Generic;

namespace wgssSTU
{
    /// <summary>
    /// A tablet found on the USB bus.
    /// </summary>
    public interface IUsbDevice
    {
        ushort idVendor { get; }

        ushort idProduct { get; }
    }

    /// <summary>
    /// The STU tablets attached over USB, listed when created.
    /// </summary>
    public class UsbDevices : List<IUsbDevice>
    {
    }

    /// <summary>
    /// The tablet's coordinate range.
    /// </summary>
    public interface ICapability
    {
        ushort tabletMaxX { get; }

        ushort tabletMaxY { get; }
    }

    /// <summary>
    /// One pen report: position in tablet units, pressure, and sw = 1 while the pen touches.
    /// </summary>
    public interface IPenData
    {
        ushort x { get; }

        ushort y { get; }

        ushort pressure { get; }

        byte sw { get; }
    }

    public delegate void ITabletEvents2_onPenDataEventHandler(IPenData penData);

    /// <summary>
    /// A connection to one tablet, raising onPenData for each pen report. With no tablet attached
    /// there is nothing to connect to.
    /// </summary>
    public class Tablet
    {
#pragma warning disable 0067
        public event ITabletEvents2_onPenDataEventHandler onPenData;
#pragma warning restore 0067

        public void usbConnect(IUsbDevice usbDevice, bool exclusiveLock)
        {
            throw new InvalidOperationException("No tablet is attached");
        }

        public ICapability getCapability()
        {
            throw new InvalidOperationException("No tablet is connected");
        }

        public void disconnect()
        {
        }
    }
}
