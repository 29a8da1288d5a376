using System;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// Common functions
    /// </summary>
    public class ComFn
    {
        #region 接口函数

        /// <summary>
        /// Reads every line of a text file (UTF-8, a BOM honoured)
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileLine">lines of the file</param>
        /// <param name="strError">reason of a failure</param>
        /// <returns>true when the file was read</returns>
        public static bool ReadTextFile(string filePath, ref string[] fileLine, ref string strError)
        {
            try
            {
                fileLine = File.ReadAllLines(filePath, Encoding.UTF8);
            }
            catch (Exception e)
            {
                strError = "Read file [" + filePath + "] failed: " + e.Message;
                return false;
            }

            return true;
        }

        #endregion
    }
}
