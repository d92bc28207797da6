using System;

internal partial class Module
{
    #region DLLImport statements

    /// <summary>
    /// PreserveSig hands back the native return value as is instead of turning failures into
    /// exceptions.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32")]
    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    unsafe public static extern Int32 DeviceIoControl(void *p1, UInt32 p2, void *p3, UInt32 p4, void *p5, UInt32 p6, UInt32 *p7, _OVERLAPPED *p8);

    [System.Runtime.InteropServices.DllImport("kernel32")]
    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    unsafe public static extern void *CreateFileA(sbyte *p1, UInt32 p2, UInt32 p3, _SECURITY_ATTRIBUTES *p4, UInt32 p5, UInt32 p6, void *p7);

    [System.Runtime.InteropServices.DllImport("kernel32")]
    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    unsafe public static extern Int32 CloseHandle(void *p1);

    #endregion

    // The board's one control code: CTL_CODE(FILE_DEVICE_UNKNOWN, 0x800, METHOD_BUFFERED, FILE_ANY_ACCESS).
    public const UInt32 IOCTL_BOARD = 0x222000;

    // The handle of the open port; -1 marks it closed.
    public static unsafe void* hDevice = (void*)(-1);

    // The apartment state must be set before the form is created, because Windows Forms needs
    // a single-threaded apartment for its controls and dialogs: STAThread sets it.
    [STAThread]
    public static unsafe int Main()
    {
        return WinMain(null, null, null, 1);
    }

    public static unsafe int WinMain(HINSTANCE__ *hInstance, HINSTANCE__ *hPrevInstance, sbyte *lpCmdLine, int nCmdShow)
    {
        System.Windows.Forms.Application.Run(new bridaza.Form1());
        // Run returns only after the form closes, so this value is always 0.
        return 0;
    }

    public unsafe static bool OpenCOMPort()
    {
        // Only opens when no handle is open, as CloseCOMPort closes only an open handle.
        if (hDevice == (void*)(-1))
        {
            // GENERIC_READ | GENERIC_WRITE, no sharing, OPEN_EXISTING.
            fixed (byte* name = System.Text.Encoding.ASCII.GetBytes("COM1\0"))
                hDevice = CreateFileA((sbyte*)name, 0xC0000000, 0, null, 3, 0, null);
        }
        return hDevice != (void*)(-1);
    }

    // Writes the direction mask (bit n set: line n is an output) and the output latch to the
    // board and reads back the level of each line; false when the board does not answer.
    public unsafe static bool ExchangeLines(byte direction, byte latch, ref byte levels)
    {
        byte* lines = stackalloc byte[2];
        lines[0] = direction;
        lines[1] = latch;
        byte level;
        UInt32 returned;
        if (DeviceIoControl(hDevice, IOCTL_BOARD, lines, 2, &level, 1, &returned, null) == 0)
            return false;
        levels = level;
        return true;
    }

    public unsafe static void CloseCOMPort()
    {
        // Only a handle not already set to -1 is closed.
        if (hDevice != (void*)(-1))
        {
            CloseHandle(hDevice);
            // The value -1 marks the handle as closed; the check above relies on it, so a second
            // call never closes the same handle twice.
            hDevice = (void*)(-1);
        }
    }
}

internal struct _OVERLAPPED { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct HINSTANCE__ { }
