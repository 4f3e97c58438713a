// Stand-in for HardwareInterfaceCLR, the maker's interface to the X-ray generator and the
// flat-panel detector. This file holds the event delegates; it is a stand-in, not the device code.
using System;

namespace HardwareInterfaceCLR
{
    /// <summary>
    /// Every delegate receives a boxed System.Windows.Forms.Message whose Msg, WParam and LParam
    /// carry the device message (LParam: an integer, or a pointer to a string, float or record).
    /// </summary>
    public delegate void delegate_CommonParamHandler(ValueType message);

    public delegate void delegate_ExpSeqEventHandler(ValueType message);

    public delegate void delegate_ExpPostParamHandler(ValueType message);
}
