/*
 * Wraps a binary key record. SetKeyData marshals a raw byte array into the KeyDataStructure held
 * in m_KeyData, and the properties read and write its fields. The two end dates are stored as
 * packed integers and converted to and from DateTime on each access; the other properties pass
 * values straight through. Setters change only this in-memory copy.
 */
using System;
using System.Runtime.InteropServices;

namespace Belrorel.Library.MVC
{
    public class KeyData
    {
        private KeyDataStructure m_KeyData;

        public void SetKeyData(byte[] byteData)
        {
            // The array is copied into unmanaged memory because PtrToStructure reads from a
            // pointer. It reads as many bytes as the structure's marshaled layout needs, and the
            // buffer is freed in finally even if marshaling throws.
            int size = byteData.Length;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(byteData, 0, buffer, size);
                m_KeyData = (KeyDataStructure)Marshal.PtrToStructure(buffer, typeof(KeyDataStructure));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public int OEMSN
        {
            get { return m_KeyData.nOEMSN; }
            set { m_KeyData.nOEMSN = value; }
        }

        public DateTime OEMEndDate
        {
            get
            {
                // The packed form keeps the year in bits 16–30, the month in bits 8–15 and the day
                // in bits 0–7. A stored value of 0, or any field outside DateTime's ranges, makes
                // the DateTime constructor throw.
                int year = (m_KeyData.nOEMEndDate & 0x7FFF0000) >> 16;
                int month = (m_KeyData.nOEMEndDate & 0xFF00) >> 8;
                int day = m_KeyData.nOEMEndDate & 0xFF;
                DateTime date = new DateTime(year, month, day);
                return date;
            }
            set
            {
                // Time of day is dropped. Example: 2030-06-15 packs to (2030 << 16) | (6 << 8) |
                // 15 = 133,039,631, and the getter unpacks that back to the same date.
                int year = value.Year;
                int month = value.Month;
                int day = value.Day;
                m_KeyData.nOEMEndDate = (year & 0xFFFF) << 16 | (month & 0xFF) << 8 | day & 0xFF;
            }
        }

        public DateTime UserEndDate
        {
            get
            {
                int year = (m_KeyData.nUserEndDate & 0x7FFF0000) >> 16;
                int month = (m_KeyData.nUserEndDate & 0xFF00) >> 8;
                int day = m_KeyData.nUserEndDate & 0xFF;
                DateTime date = new DateTime(year, month, day);
                return date;
            }
            set
            {
                int year = value.Year;
                int month = value.Month;
                int day = value.Day;
                m_KeyData.nUserEndDate = (year & 0xFFFF) << 16 | (month & 0xFF) << 8 | day & 0xFF;
            }
        }

        public byte FPDNum
        {
            get { return m_KeyData.byFPDNum; }
            set { m_KeyData.byFPDNum = value; }
        }

        public byte FPD1Type
        {
            get { return m_KeyData.byFPD1Type; }
            set { m_KeyData.byFPD1Type = value; }
        }

        public byte FPD2Type
        {
            get { return m_KeyData.byFPD2Type; }
            set { m_KeyData.byFPD2Type = value; }
        }

        public byte FPD3Type
        {
            get { return m_KeyData.byFPD3Type; }
            set { m_KeyData.byFPD3Type = value; }
        }

        public byte Reserve1
        {
            get { return m_KeyData.byReserve1; }
            set { m_KeyData.byReserve1 = value; }
        }

        public byte Reserve2
        {
            get { return m_KeyData.byReserve2; }
            set { m_KeyData.byReserve2 = value; }
        }

        public byte Reserve3
        {
            get { return m_KeyData.byReserve3; }
            set { m_KeyData.byReserve3 = value; }
        }

        public byte Reserve4
        {
            get { return m_KeyData.byReserve4; }
            set { m_KeyData.byReserve4 = value; }
        }

        public byte Reserve5
        {
            get { return m_KeyData.byReserve5; }
            set { m_KeyData.byReserve5 = value; }
        }

        public byte Reserve6
        {
            get { return m_KeyData.byReserve6; }
            set { m_KeyData.byReserve6 = value; }
        }

        public byte Reserve7
        {
            get { return m_KeyData.byReserve7; }
            set { m_KeyData.byReserve7 = value; }
        }

        public byte Reserve8
        {
            get { return m_KeyData.byReserve8; }
            set { m_KeyData.byReserve8 = value; }
        }
    }
}
