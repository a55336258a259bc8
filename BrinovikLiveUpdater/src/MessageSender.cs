/*
 * Passes a string to another top-level window with the WM_COPYDATA message. Find looks the window
 * up by title alone, since the class name is null, and returns zero when no window matches. Send
 * does nothing for a zero handle; otherwise it blocks in SendMessage until the receiver has
 * handled the message.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Brinovik.LiveUpdater
{
    class MessageSender
    {
        private const int WM_COPYDATA = 0x4A;
        [DllImport("User32.dll")]
        private static extern int SendMessage
        (
            int hWnd,			// handle to destination window 
            int Msg,			// message 
            int wParam,			// first message parameter 
            ref MessageData lParam	// second message parameter
        );
        [DllImport("User32.dll")]
        private static extern int FindWindow
        (
            string lpClassName,//窗口类名
            string lpWindowName//窗口标题
        );

        public static void Send(int windowHandler,string message)
        {
            if(windowHandler != 0)
            { 
                //编码转换
                Byte[] strText = System.Text.Encoding.Default.GetBytes(message);
          
                int len = strText.Length;
          
                MessageData SDat;
          
                SDat.dwData = (IntPtr)100;
                SDat.lpData = message;
          
                // cbData is the byte length of the text in the system default code page, plus one;
                // for example, "abc" gives 3 bytes and a cbData of 4.
                SDat.cbData = len+1;
          
                SendMessage(windowHandler, WM_COPYDATA, 0, ref SDat);
            }
        }

        public static int Find(string windowName) 
        {
            return FindWindow(null,windowName);
        }

    }
}
