// Stand-in for the device maker's USB parameter library (TALTEDEX.Interface): a device and its
// parameter list, and its settings file (parameter ids, access modes and values as XML).
namespace TALTEDEX.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    public class Device
    {
        /// <summary>The unit this device talks to; null for a device read from a file.</summary>
        internal readonly StandInUsbDevice Unit;

        public string Description;
        public Dictionary<UInt16, Parameter> Parameters = new Dictionary<UInt16, Parameter>();

        internal Device(StandInUsbDevice unit)
        {
            Unit = unit;
            Description = unit == null ? "" : unit.Description;
        }

        /// <summary>Reads the parameter list of the device. The flags are not used here.</summary>
        public void DeviceInitialize(bool readParameterInfo, bool readAccessModes)
        {
            Parameters.Clear();
            foreach (KeyValuePair<UInt16, AccessModes_e> entry in Unit.ParameterList())
            {
                Parameters[entry.Key] = new Parameter(this, entry.Key, entry.Value, Unit.Read(entry.Key));
            }
        }

        /// <summary>Reads the values of every parameter. The flag is not used here.</summary>
        public void ReadAllParameterValues(bool readAll)
        {
            foreach (Parameter parameter in Parameters.Values)
            {
                parameter.ReadFromDevice();
            }
        }

        public bool ParameterExists(UInt16 parameterId)
        {
            return Parameters.ContainsKey(parameterId);
        }

        public void WriteToFile(string path)
        {
            new XElement("Device", new XAttribute("Description", Description),
                Parameters.Values.Select(p => new XElement("Parameter",
                    new XAttribute("ID", p.ParameterID),
                    new XAttribute("AccessModes", (int)p.AccessModes),
                    Enumerable.Range(0, p.Values.Length).Select(i => new XElement("Value", p.Value(i))))))
                .Save(path);
        }

        /// <summary>Gives the device of a settings file; it is not connected.</summary>
        public static Device ReadFromFile(string path)
        {
            XElement root = XElement.Load(path);
            Device device = new Device(null) { Description = (string)root.Attribute("Description") };
            foreach (XElement element in root.Elements("Parameter"))
            {
                UInt16 id = UInt16.Parse((string)element.Attribute("ID"), CultureInfo.InvariantCulture);
                AccessModes_e modes = (AccessModes_e)(int)element.Attribute("AccessModes");
                device.Parameters[id] = new Parameter(device, id, modes, element.Elements("Value").Select(v => (object)v.Value).ToArray());
            }
            return device;
        }
    }
}
