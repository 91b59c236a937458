/*
 * Reads the scroll bar state of a RichTextBox through the Win32 GetScrollInfo call. SCROLLINFO
 * mirrors the native structure field by field, and the enums supply the bar and mask values. The
 * public wrapper fills in the size and mask, makes the native call on the control's handle and
 * returns the struct.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// Sequential layout keeps the field order identical to the native structure the call writes
    /// into.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SCROLLINFO
    {
        public int Size;
        public uint Mask;
        public int Min;
        public int Max;
        public uint Page;
        public int Pos;
        public int TrackPos;
    }

    public enum ScrollBarDirection
    {
        SB_HORZ = 0,
        SB_VERT = 1,
        SB_CTL = 2,
        SB_BOTH = 3
    }

    public enum ScrollInfoMask
    {
        SIF_RANGE = 0x1,
        SIF_PAGE = 0x2,
        SIF_POS = 0x4,
        SIF_DISABLENOSCROLL = 0x8,
        SIF_TRACKPOS = 0x10,
        SIF_ALL = SIF_RANGE + SIF_PAGE + SIF_POS + SIF_TRACKPOS,
    }

    public class NativeMethods
    {
        public const int SB_VERT = (int)ScrollBarDirection.SB_VERT;

        [DllImport("user32.dll")]
        private static extern bool GetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO scrollInfo);

        public static SCROLLINFO GetScrollInfo(RichTextBox richtxt, int bar)
        {
            var scrollinfo = new SCROLLINFO();
            // The native call reads the byte size of the struct from this field.
            scrollinfo.Size = Marshal.SizeOf(scrollinfo);
            // SIF_ALL asks for range, page, position and track position (0x1 + 0x2 + 0x4 + 0x10 =
            // 0x17); SIF_DISABLENOSCROLL is not included.
            scrollinfo.Mask = (int)ScrollInfoMask.SIF_ALL;
            GetScrollInfo(richtxt.Handle, bar, ref scrollinfo);
            return scrollinfo;
        }
    }
}
