/*
 * Holds one device record as plain mutable state: each of the eighteen values sits in a private
 * field, filled either by the full constructor or by the matching property setters. String
 * properties hand back a trimmed value and read a null field as an empty string, so callers
 * comparing or displaying them need no null checks. Numeric properties pass values through
 * unchanged, and nothing in the class validates or relates one field to another.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
    /// <summary>
    /// Serialization captures the private fields rather than the getters, so a serialized record
    /// keeps any null strings and surrounding whitespace that the properties hide on read.
    /// </summary>
    [Serializable]
    public class Device
    {
        #region Private Attributes

        private long _DeviceID;
        private long _SubmapID;
        /// <summary>
        /// String fields keep exactly what was assigned, including null and padding; trimming
        /// happens only when a property is read.
        /// </summary>
        private string _DeviceName;
        private string _TypeName;
        private int _IntfCount;
        private string _GetComm;
        private string _SetComm;
        private string _TrapComm;
        private string _Description;
        private short _State;
        private string _UpPortNum;
        private short _Property;
        private int _RectLeft;
        private int _RectTop;
        private int _RectWidth;
        private int _RectHeight;
        private int _PortNum;
        private int _Safeguard;

        #endregion

        #region Public Methods

        /// <summary>
        /// Leaves every numeric field at zero and every string field null, which the string
        /// properties then report as empty strings.
        /// </summary>
        public Device(){ }
        /// <summary>
        /// Copies each argument straight into its field in parameter order with no checks. Several
        /// neighbouring parameters share a type, such as the four rectangle ints, so a value passed
        /// in the wrong position is accepted without any error.
        /// </summary>
        public Device(long DeviceID,long SubmapID,string DeviceName,string TypeName,int IntfCount,string GetComm,string SetComm,string TrapComm,string Description,
            short State,string UpPortNum,short Property,int RectLeft,int RectTop ,int RectWidth ,int RectHeight,int PortNum,int Safeguard)
        {
            _DeviceID = DeviceID;
            _SubmapID = SubmapID;
            _DeviceName = DeviceName;
            _TypeName = TypeName;
            _IntfCount = IntfCount;
            _GetComm = GetComm;
            _SetComm = SetComm;
            _TrapComm = TrapComm;
            _Description = Description;
            _State = State;  
            _UpPortNum = UpPortNum; 
            _Property = Property;
            _RectLeft = RectLeft;
            _RectTop = RectTop;
            _RectWidth = RectWidth;
            _RectHeight = RectHeight;
            _PortNum = PortNum;
            _Safeguard = Safeguard;
        }

        public long DeviceID
        {
            get
            {
                return _DeviceID;
            }
            set
            {
                _DeviceID = value;
            }
        }

        public long SubmapID
        {
            get
            {
                return _SubmapID;
            }
            set
            {
                _SubmapID = value;
            }
        }

        public string DeviceName
        {
            get
            {
                // Example: a stored value of "  Router1 " reads as "Router1" and null reads as "";
                // the field itself is left untouched, so reading twice gives the same result.
                return _DeviceName == null ? string.Empty : _DeviceName.Trim();
            }
            set
            {
                _DeviceName = value;
            }
        }

        public string TypeName
        {
            get
            {
                return _TypeName == null ? string.Empty : _TypeName.Trim();
            }
            set
            {
                _TypeName = value;
            }
        }

        public int IntfCount
        {
            get
            {
                return _IntfCount;
            }
            set
            {
                _IntfCount = value;
            }
        }

        public string GetComm
        {
            get
            {
                return _GetComm == null ? string.Empty : _GetComm.Trim();
            }
            set
            {
                _GetComm = value;
            }
        }
        
        public string SetComm
        {
            get
            {
                return _SetComm == null ? string.Empty : _SetComm.Trim();
            }
            set
            {
                _SetComm = value;
            }
        }

        public string TrapComm
        {
            get
            {
                return _TrapComm == null ? string.Empty : _TrapComm.Trim();
            }
            set
            {
                _TrapComm = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description == null ? string.Empty : _Description.Trim();
            }
            set
            {
                _Description = value;
            }
        }

        public short State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
            }
        }

        public string UpPortNum
        {
            get
            {
                // Although it is a port number, this value is held as a string and read back
                // trimmed like the other text fields, unlike PortNum, which is a plain int.
                return _UpPortNum == null ? string.Empty :  _UpPortNum.Trim();
            }
            set
            {
                _UpPortNum = value;
            }
        }

        public short Property
        {
            get
            {
                return _Property;
            }
            set
            {
                _Property = value;
            }
        }

        /// <summary>
        /// The four rectangle values are stored as given; negative or zero width and height are
        /// accepted, and no bounds are computed from them.
        /// </summary>
        public int RectLeft
        {
            get
            {
                return _RectLeft;
            }
            set
            {
                _RectLeft = value;
            }
        }

        public int RectTop
        {
            get
            {
                return _RectTop;
            }
            set
            {
                _RectTop = value;
            }
        }

        public int RectWidth
        {
            get
            {
                return _RectWidth;
            }
            set
            {
                _RectWidth = value;
            }
        }

        public int RectHeight
        {
            get
            {
                return _RectHeight;
            }
            set
            {
                _RectHeight = value;
            }
        }

        /// <summary>
        /// Setter and getter appear in reverse order here, which has no effect on behaviour.
        /// </summary>
        public int PortNum
        {
            set
            {
                _PortNum = value;
            }
            get
            {
                return _PortNum;
            }
        }
        public int Safeguard
        {
            set
            {
                _Safeguard = value;
            }
            get
            {
                return _Safeguard;
            }
        }
        #endregion
    }
}
