// Stand-in for HardwareInterfaceCLR (X-ray generator and flat-panel detector interface): what the
// detector reports of the field on each acquired image, as synchronised values: the shutter (the
// collimated field as far as it falls on the panel) and the region of interest. It is a stand-in,
// not the device code.
using System;
using System.Globalization;

namespace HardwareInterfaceCLR
{
    public partial class HWInterface
    {
        /// <summary>SYN_PARAM sub-code of the region of interest.</summary>
        private const int SynRoi = 2;

        /// <summary>
        /// The shutter as "height,width,1" in mm (the trailing 1 marks a shutter), and the region of
        /// interest: the same field centred on the panel in pixels (left, top, right, bottom as
        /// ushorts), kept in memory as the image pixels are.
        /// </summary>
        private void PostImageField()
        {
            float width = Math.Min(m_CollimatorWidth, PanelColumns * PixelPitch);
            float height = Math.Min(m_CollimatorHeight, PanelRows * PixelPitch);
            Post(HWMessageId.SYN_PARAM, HWSubCode.SynCollimator, string.Format(CultureInfo.InvariantCulture, "{0:0.0},{1:0.0},1", height, width));

            int columns = (int)(width / PixelPitch);
            int rows = (int)(height / PixelPitch);
            int left = (PanelColumns - columns) / 2;
            int top = (PanelRows - rows) / 2;
            ushort[] roi = { (ushort)left, (ushort)top, (ushort)(left + columns), (ushort)(top + rows) };
            Post(HWMessageId.SYN_PARAM, SynRoi, KeepImage(roi));
        }
    }
}
