using System;
using System.Security;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;

internal partial class Module
{
    #region DLLImport statements

    /// <summary>
    /// PreserveSig hands back the native return value as is instead of turning failures into
    /// exceptions.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    unsafe public static extern Int32 DeviceIoControl(void *p1, UInt32 p2, void *p3, UInt32 p4, void *p5, UInt32 p6, UInt32 *p7, _OVERLAPPED *p8);

    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    unsafe public static extern void *CreateFileA(sbyte *p1, UInt32 p2, UInt32 p3, _SECURITY_ATTRIBUTES *p4, UInt32 p5, UInt32 p6, void *p7);

    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    unsafe public static extern Int32 CloseHandle(void *p1);

    #endregion

    [System.Security.SuppressUnmanagedCodeSecurity] 
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    public static extern UInt32 _WinMainCRTStartup();

    public static unsafe int WinMain(HINSTANCE__ *hInstance, HINSTANCE__ *hPrevInstance, sbyte *lpCmdLine, int nCmdShow)
    {
        // The apartment state must be set before the form is created, because Windows Forms needs
        // a single-threaded apartment for its controls and dialogs.
        System.Threading.Thread.CurrentThread.ApartmentState = System.Threading.ApartmentState.STA;
        System.Windows.Forms.Application.Run(new bridaza.Form1());
        // Run returns only after the form closes, so this value is always 0.
        return 0;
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
