/*
 * Extracts a RAR archive by running the WinRAR executable whose path is stored in the static
 * BWinRARFilePath, which must be set first. MDecompressRAR returns an empty string on success. It
 * returns a Chinese-language message when the path is unset or the file is missing, when the
 * process fails to start, or when WinRAR exits with a non-zero code.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace Frame.Basic.Common
{
    /// <summary>
    /// 描述: RAR压缩文件对象
    /// </summary>
    public class BOptRAR
    {
        //WinRAR的存放位置
        private static string _BWinRARFilePath = "";

        public static string BWinRARFilePath
        {
            get { return _BWinRARFilePath; }
            set { _BWinRARFilePath = value; }
        }

        /// <summary>
        /// RAR文件解压缩
        /// </summary>
        /// <param name="RARFilePath">RAR文件所在的路径</param>
        /// <param name="DirectoryTo">RAR文件所要解压的路径（目标目录）</param>
        /// <returns></returns>
        public static string MDecompressRAR(string RARFilePath, string DirectoryTo)
        {
            string message = "";

            #region
            //首先确认存放文件
            if (BWinRARFilePath == "")
            {
                message = "请先设置WinRAR.EXE文件的路径！";
                return message;
            }

            FileInfo fileWR = new FileInfo(BWinRARFilePath);
            if (!fileWR.Exists)
            {
                message = "无法找到文件：" + BWinRARFilePath.Replace(@"\", @"\\") + @"！\n请重新设置WinRAR.EXE文件的路径！";
                return message;
            }
            #endregion

            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = BWinRARFilePath;
                // x extracts with stored paths, -inul suppresses WinRAR's messages, -y answers yes
                // to prompts and -o+ overwrites existing files.
                string argument = @"x -inul -y -o+";
                argument = argument + " \"" + RARFilePath + "\"";
                if (DirectoryTo != null && DirectoryTo != "")
                {
                    // A trailing backslash is doubled so that it does not escape the closing quote
                    // when Windows splits the arguments; for example, C:\out\ is passed as
                    // "C:\out\\".
                    argument = argument + " \"" + (DirectoryTo.EndsWith("\\") ? DirectoryTo + "\\" : DirectoryTo) + "\"";
                }
                proc.StartInfo.Arguments = argument;
                proc.Start();
                // The caller stays blocked until WinRAR exits, so ExitCode is valid when it is
                // read below.
                do
                {
                } while (!proc.HasExited);
                proc.WaitForExit();
                if (proc.ExitCode != 0)
                {
                    message = "压缩文件在解压缩的过程中出现了错误！" + "\r\n错误代码：" + proc.ExitCode;
                }
            }
            catch (Exception ex)
            {
                message = "压缩文件在解压缩的过程中出现了错误！" + "\r\n错误信息：" + ex.Message.Replace(@"\n", @"\\n");
                return message;
            }

            return message;

        }
    }
}
