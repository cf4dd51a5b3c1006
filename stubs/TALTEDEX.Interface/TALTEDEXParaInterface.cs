// Stand-in for the device maker's USB parameter library (TALTEDEX.Interface): the bus access.
// The only device it can find is the stand-in unit of StandInUsbDevice.cs.
namespace TALTEDEX.Interface
{
    using System;
    using System.Collections.Generic;

    public class TALTEDEXParaInterface
    {
        public List<Device> Devices = new List<Device>();

        /// <summary>
        /// Adds the matching devices on the bus that are not in Devices yet; productId -1 takes
        /// any product. Returns how many matching devices were found.
        /// </summary>
        public int UsbLookForDevices(int vendorId, int productId)
        {
            StandInUsbDevice unit = StandInUsbDevice.OnBus();
            if (unit == null || vendorId != StandInUsbDevice.VendorId || (productId != -1 && (uint)productId != StandInUsbDevice.ProductId))
            {
                return 0;
            }
            if (!Devices.Exists(d => d.Unit == unit))
            {
                Devices.Add(new Device(unit));
            }
            return 1;
        }

        public void DropDevice(int index)
        {
            Devices.RemoveAt(index);
        }
    }

    public class ParameterInfoLesenProgressEventArg : EventArgs
    {
        public int Maximum;
        public int Value;
    }
}
