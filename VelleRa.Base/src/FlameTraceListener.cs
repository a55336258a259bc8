/*
 * Writes trace events to a new timestamped .log file in the given folder, deleting the oldest file
 * first when ten or more already exist. TraceEvent drops events below BrinovikTrace.TraceLevel,
 * formats the rest and flushes after each item.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace VelleRa.Base
{
	/// <summary>
	/// Trace侦听类，负责文件化以及事件显示
	/// </summary>
	internal class FlameTraceListener : TextWriterTraceListener
	{
		private const int MAX_LOG_NUM = 10;
		private const string LOGFILE_SUFFIX = ".log";
		private string _logPath;
		private string _logFileName;

		public string LogFileName
		{
			get { return _logFileName; }
		}

		/// <summary>
		/// FlameTraceListener 的构造函数
		/// </summary>
		/// <param name="logPath"></param>
		public FlameTraceListener(string logPath)
		{
			_logPath = logPath;

			try
			{
				if (!Directory.Exists(logPath))
				{
					Directory.CreateDirectory(logPath);
				}

				// Create a log file
				string logFilename = GenerateLogFilename(logPath);
				_logFileName = logFilename;
				// By this point GenerateLogFilename has already deleted the oldest log if the
				// limit was reached.
				this.Writer = new StreamWriter(logFilename);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				// With a null Writer, TraceEvent writes nothing, so a folder or file error never
				// reaches callers.
				this.Writer = null;
			}
		}

        public override void TraceEvent(System.Diagnostics.TraceEventCache eventCache, string source,
            System.Diagnostics.TraceEventType eventType, int id, string format, params object[] args)
        {
			if (!CheckLevel(eventType)) return;		// 不符合写入的级别

			// 格式化参数
			string msg = string.Format(format, args);
			// The writer is read once, so the null check and the write use the same object.
			TextWriter tw = this.Writer;

			// 写消息
			if (tw != null)
			{
				tw.WriteLine(msg);
				// Flushing after each item keeps the file up to date if the process ends abruptly.
				tw.Flush();
			}
		}

		private bool CheckLevel(TraceEventType inLevel)
		{
			// The level is read on each call, so changes to BrinovikTrace.TraceLevel take effect at
			// once without re-creating the listener.
			TraceEventType currentLevel = BrinovikTrace.TraceLevel;

			switch (currentLevel)
			{
				case TraceEventType.Warning:
					if (inLevel == TraceEventType.Warning || inLevel == TraceEventType.Error || inLevel == TraceEventType.Critical)
					{
						return true;
					}
					else
					{
						return false;
					}

				case TraceEventType.Error:
					if (inLevel == TraceEventType.Error || inLevel == TraceEventType.Critical)
					{
						return true;
					}
					else
					{
						return false;
					}

				case TraceEventType.Information:
					// Information admits every event type, while Verbose or any other setting
					// admits none.
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// 生成日志文件名
		/// </summary>
		/// <param name="logPath"></param>
		/// <returns></returns>
		private string GenerateLogFilename(string logPath)
		{
			DirectoryInfo di = new DirectoryInfo(logPath);
			FileInfo[] files = di.GetFiles("*" + LOGFILE_SUFFIX);
			// For example, Ticks 638000000000000000 gives "<logPath>\638000000000000000.log".
			string logFilename = logPath + "\\" + DateTime.Now.Ticks + LOGFILE_SUFFIX;

			// With exactly ten existing files, one is deleted and the new file brings the count
			// back to ten. With more than ten, only one is removed per call.
			if (files.Length >= MAX_LOG_NUM)
			{
				Array.Sort<FileInfo>(files, new Comparison<FileInfo>(this.Comparison));
				files[0].Delete();
			}

			return logFilename;
		}

		private int Comparison(FileInfo x, FileInfo y)
		{
			return x.CreationTime.CompareTo(y.CreationTime);
		}
	}
}
