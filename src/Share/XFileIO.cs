/*
 * Reads and writes a whole file as text, in UTF-8 unless another encoding is passed.
 */
using System;
using System.IO;
using System.Text;

namespace Share
{
	/// <summary>
	/// 文件读写
	/// </summary>
	public static class XFileIO
	{
		/// <summary>
		/// 读取文件全部内容(UTF-8),文件不存在时为空
		/// </summary>
		public static string ReadData(string path)
		{
			return ReadData(path, Encoding.UTF8);
		}
		/// <summary>
		/// 读取文件全部内容,文件不存在时为空
		/// </summary>
		public static string ReadData(string path, Encoding encoding)
		{
			// A missing file reads as an empty string instead of File.ReadAllText throwing.
			if(!File.Exists(path)) return string.Empty;
			return File.ReadAllText(path, encoding);
		}
		/// <summary>
		/// 写入文件全部内容(UTF-8),创建或替换文件
		/// </summary>
		public static void WriteData(string path, string text)
		{
			File.WriteAllText(path, text, Encoding.UTF8);
		}
	}
}
