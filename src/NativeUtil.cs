/*
 * Reads a RichTextBox's scroll-bar state by calling the Win32 GetScrollInfo function on the
 * control's window handle and returning the filled SCROLLINFO structure.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    public class NativeUtil
    {
        private const uint SIF_RANGE = 0x1;
        private const uint SIF_POS = 0x4;
        private const uint SIF_DISABLENOSCROLL = 0x8;
        private const uint SIF_TRACKPOS = 0x10;

        [DllImport("user32.dll", EntryPoint = "GetScrollInfo")]
        private static extern bool GetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO scrollInfo);

        public static SCROLLINFO GetScrollInfo(RichTextBox richtxt, int bar)
        {
            SCROLLINFO scrollInfo = new SCROLLINFO();
            // Win32 expects the structure's size to be set before the call.
            scrollInfo.Size = Marshal.SizeOf(scrollInfo);
            // Asks for the range, the current position and the position during a drag.
            scrollInfo.Mask = SIF_RANGE | SIF_DISABLENOSCROLL | SIF_POS | SIF_TRACKPOS;
            GetScrollInfo(richtxt.Handle, bar, ref scrollInfo);
            return scrollInfo;
        }
    }
}
