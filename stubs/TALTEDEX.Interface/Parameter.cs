// Stand-in for the device maker's USB parameter library (TALTEDEX.Interface): one parameter of a
// device. Reads and writes go to the device; the local values follow them.
namespace TALTEDEX.Interface
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    public class Parameter
    {
        readonly Device Owner;

        public UInt16 ParameterID;
        public AccessModes_e AccessModes;
        public object[] Values;

        internal Parameter(Device owner, UInt16 parameterId, AccessModes_e accessModes, object[] values)
        {
            Owner = owner;
            ParameterID = parameterId;
            AccessModes = accessModes;
            Values = values;
        }

        public string Value(int index)
        {
            return Convert.ToString(Values[index], CultureInfo.InvariantCulture);
        }

        public bool ReadFromDevice()
        {
            object[] values = Owner.Unit == null ? null : Owner.Unit.Read(ParameterID);
            if (values == null)
            {
                return false;
            }
            Values = values;
            return true;
        }

        public T ReadFromDevice<T>(int index)
        {
            return ReadFromDevice<T>()[index];
        }

        public T[] ReadFromDevice<T>()
        {
            if (!ReadFromDevice())
            {
                throw new IOException("Parameter " + ParameterID + " could not be read from the device");
            }
            return Values.Select(v => (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture)).ToArray();
        }

        public bool WriteToDevice<T>(T value, int index = 0)
        {
            return Write(index, new object[] { value });
        }

        public bool WriteToDevice<T>(T[] values)
        {
            return Write(0, values.Cast<object>().ToArray());
        }

        bool Write(int index, object[] values)
        {
            if (Owner.Unit == null || !Owner.Unit.Write(ParameterID, index, values))
            {
                return false;
            }
            values.CopyTo(Values, index);
            return true;
        }
    }
}
