/*
 * Loads text resources from one .txt file, or from every .txt file in a folder, into named groups
 * of code-to-text entries and answers lookups by group and code. The constructor picks folder or
 * single-file mode; both modes set the name and pass each file to AnalyseFile, which reads its
 * lines through ComFn.ReadTextFile. A line "[code]" with no "=" after the bracket opens a group,
 * and a line "[code] = text" adds an entry to the group opened last. Repeated item codes keep
 * their first text and log a warning, and a lookup that misses returns an empty string.
 */
using System;
using System.Collections.Generic;

namespace Common.Language
{
    public class LanguageFile
    {
        #region 常量
        private const string ClassName = "Common.LanguageFile";
        #endregion

        #region 属性
        public string Name
        {
            get { return _name; }
        } 
        #endregion

        #region 成员变量

        private string _name = "";          //名称
        /// <summary>
        /// Keyed by the code between the brackets of a group header line, using the default
        /// case-sensitive string comparer.
        /// </summary>
        Dictionary<string, LanguageGroup>   //语言项组
                                    _groupList = new Dictionary<string, LanguageGroup>(); 
        #endregion

        #region 初始化

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="path">路径或文件</param>
        /// <param name="isMutilFile">是否多文件模式</param>
        public LanguageFile(string name, string path, bool isMutilFile)
        {
            // When true, path is a folder and each .txt file in it is loaded; when false, path is
            // a single file.
            if (isMutilFile)
            {
                InitByFolder(name, path);
            }
            else
            {
                InitByFile(name, path);
            }
        }
        /// <summary>
        /// 将指定文件夹下的语言文件初始化
        /// </summary>
        /// <param name="name">语言资源名</param>
        /// <param name="folderPath">文件夹</param>
        private void InitByFolder(string name, string folderPath)
        {
            _name = name;

            // A missing folder or an unreadable file ends this loop and is thrown on to the caller.
            try
            {
                // Each file is parsed on its own, so items have to follow a group header inside
                // the same file.
                string[] strFileList = System.IO.Directory.GetFiles(folderPath, "*.txt");
                foreach (string file in strFileList)
                {
                    AnalyseFile(file);
                }
            }
            catch (Exception e)
            {
                string strError = e.Message;
                throw;
            }
        }

        /// <summary>
        /// 初始化指定文件语言资
        /// </summary>
        /// <param name="name">资源名</param>
        /// <param name="filePath">文件路径</param>
        private void InitByFile(string name, string filePath)
        {
            _name = name;

            AnalyseFile(filePath);
        }

        /// <summary>
        /// 分析文件资源
        /// </summary>
        /// <param name="filePath">资源文件</param>
        private void AnalyseFile(string filePath)
        {
            string strError = "";
            string[] fileLine = null;
            // ReadTextFile reports failure by returning false with a message in strError, which
            // becomes the exception text.
            if (false == ComFn.ReadTextFile(filePath, ref fileLine, ref strError))
            {
                // 文件打开出错
                throw new Exception(strError);
            }

            // Starts as null for each file, so a group is never carried over from the previous
            // file in folder mode.
            LanguageGroup group = null;

            foreach (string strLine in fileLine)
            {
                // 没有一行起始符的行忽略
                if (strLine.StartsWith("[") == false)
                    continue;

                // 查找终止符的位置
                int endIndex = strLine.IndexOf("]");
                if (endIndex < 0)
                    continue;

                // 取出组码字符串
                string code = strLine.Substring(1, endIndex -1 ).Trim();
                if (code == "") // 资源标号没有
                {
                    continue;
                }

                // 在改值中查找是否包含值
                int sepIndex;
                // The search starts after "]", so an "=" inside the brackets does not count:
                // "[a=b]" is a group header named "a=b".
                sepIndex = strLine.IndexOf("=", endIndex + 1);
                if (sepIndex < 0) // 不存在"="说明是一个语言组
                {
                    group = new LanguageGroup(code);
                    if (_groupList.ContainsKey(code))
                    {
                        Common.Log.LogMng.GetLog().PrintWarning(ClassName, "InitByFile", "Group [" + code.ToUpper() + "] existed.");
                    }
                    else
                        _groupList.Add(code, group);
                }
                else // 存在"="就添加到语言项表中
                {
                    // 将"\n"翻译成回车
                    string text = strLine.Substring(sepIndex + 1).Trim().Replace("\\n", Environment.NewLine);

                    // An item line that comes before any group header in its file is dropped
                    // without a warning.
                    if (group != null)
                    {
                        group.AddItem(code, text);
                    }
                }
            }
        }
        #endregion


        #region 语言资源的接口

        /// <summary>
        /// 获取指定值
        /// </summary>
        /// <param name="groupName">语言组名称</param>
        /// <param name="itemCode">语言项码</param>
        /// <returns></returns>
        public string GetItem(string groupName, string itemCode)
        {
            // A missing group and a missing item both return "", so callers cannot tell an absent
            // entry from empty text.
            if (_groupList.ContainsKey(groupName) == true)
            {
                return _groupList[groupName].GetItem(itemCode);
            }

            return "";
        }




        #endregion
    }

    /// <summary>
    /// 语言资源项组
    /// </summary>
    public class LanguageGroup
    {
        #region 常量
        private const string ClassName = "Common.LanguageGroup";
        #endregion

        #region 成员变量
        private string     _name = "";                                      // 名称
        private Dictionary<string, string> _list = new Dictionary<string, string>();     // 语言项列表
        #endregion

        #region 构造函数
        /// <summary>
        /// 语言资源包
        /// </summary>
        /// <param name="name">资源名称</param>
        public LanguageGroup(string name)
        {
            _name = name;
        } 
        #endregion

        #region 属性
        public string Name
        {
            get { return _name; }
        }
        #endregion

        #region 接口函数

        /// <summary>
        /// 添加一项
        /// </summary>
        /// <param name="code">项码</param>
        /// <param name="text">内容</param>
        public void AddItem(string code, string text)
        {
            // The first text stays in place; a later entry with the same code is only logged.
            if (_list.ContainsKey(code))
            {
                // 已经存在
                Common.Log.LogMng.GetLog().PrintWarning(ClassName, "AddItem", "Item [" + code + "] existed in group[" + _name + "].");
            }
            else
                _list.Add(code, text);
        }

        /// <summary>
        /// 获取指定值
        /// </summary>
        /// <param name="code">关键字</param>
        public string GetItem(string code)
        {
            if (_list.ContainsKey(code))
                return _list[code];

            return "";
        }

        #endregion
    }

}
