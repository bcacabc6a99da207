using System;
using System.IO;
using System.Windows.Forms;

namespace Share
{
	/// <summary>
	/// 公用数据方法
	/// </summary>
	public static class ShareData
	{
		/// <summary>
		/// 写入日志,相对路径在程序目录下
		/// </summary>
		/// <param name="logFile">日志文件</param>
		/// <param name="message">日志内容</param>
		public static void WriteLog(string logFile, string message)
		{
			string path = Path.Combine(Application.StartupPath, logFile);
			File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
		}
		/// <summary>
		/// 是否为数字
		/// </summary>
		public static bool IsNumeric(string text)
		{
			double value;
			return double.TryParse(text, out value);
		}
	}
}
