using System;

namespace Common.Log
{
    /// <summary>
    /// Log manager: the one shared log
    /// </summary>
    public class LogMng
    {
        #region 成员变量
        private static LogMng _log = new LogMng();      // shared log
        #endregion

        #region 初始化
        private LogMng()
        {
        }
        #endregion

        #region 接口函数

        /// <summary>
        /// Gets the shared log
        /// </summary>
        public static LogMng GetLog()
        {
            return _log;
        }

        /// <summary>
        /// Writes a warning line to standard error
        /// </summary>
        /// <param name="className">类名</param>
        /// <param name="funcName">函数名</param>
        /// <param name="message">内容</param>
        public void PrintWarning(string className, string funcName, string message)
        {
            Console.Error.WriteLine("[WARNING] " + className + "." + funcName + ": " + message);
        }

        #endregion
    }
}
