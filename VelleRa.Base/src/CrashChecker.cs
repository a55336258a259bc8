/*
 * Reports whether a flag file named crash_check.dat existed in the temp folder when the object was
 * created, and the finalizer deletes that file. The answer is fixed at construction.
 */
using System.IO;

namespace VelleRa.Base
{
    /// <summary>
    /// 检查上次程序是否有非法闪退过
    /// 注：如果程序是由用户在任务管理器中“结束进程”而中断的话，那么也认为崩溃
    /// </summary>
    public class CrashChecker
    {
        private bool _hasCrashed = false;
        private string flagFilename = Path.GetTempPath() + "crash_check.dat";

        /// <summary>
        /// Constructor
        /// </summary>
        public CrashChecker()
        {
            // Only existence is tested; the file's contents are never read.
            _hasCrashed = File.Exists(flagFilename);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CrashChecker()
        {
            // 如果刚刚上次程序崩溃的话，brinovik.exe会重新启动
            // 此时，上次的标记文件应该是存在的
            // 否则，则说明是正常结束退出的上次操作，那么应该删掉这个标记文件
            File.Delete(flagFilename);
        }

        /// <summary>
        /// 检查是否在上次程序运行过程中曾经崩溃过
        /// </summary>
        /// <returns></returns>
        public bool HashCrashed()
        {
            return _hasCrashed;
        }
    }
}
