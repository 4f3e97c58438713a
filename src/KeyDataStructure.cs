using System.Runtime.InteropServices;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// The layout of the key file kept in the dog, read by KeyData through Marshal.PtrToStructure.
    /// Dates are packed as year &lt;&lt; 16 | month &lt;&lt; 8 | day.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct KeyDataStructure
    {
        public int nOEMSN;
        public int nOEMEndDate;
        public int nUserEndDate;
        public byte byFPDNum;
        public byte byFPD1Type;
        public byte byFPD2Type;
        public byte byFPD3Type;
        public byte byReserve1;
        public byte byReserve2;
        public byte byReserve3;
        public byte byReserve4;
        public byte byReserve5;
        public byte byReserve6;
        public byte byReserve7;
        public byte byReserve8;
    }
}
