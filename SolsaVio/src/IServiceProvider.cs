/*
 * Declares a COM service-provider interface, so that COM objects can be asked for services through
 * QueryService.
 */
using System;
using System.Runtime.InteropServices;
namespace SolsaVio
{
    [ComImport, ComVisible(true), Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServiceProvider
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing, so callers must check it.
        /// </summary>
        [PreserveSig]
        int QueryService([In] ref  Guid guidService, [In] ref Guid riid,out  IntPtr ppvObject);
    }
}
