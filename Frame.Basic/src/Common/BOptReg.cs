/*
 * Wraps registry access under one root hive that the constructor picks by name; every method then
 * works on subkey paths relative to that root. Each method catches all exceptions and reports
 * failure as false, null or the caller's default. A missing key, a lack of permission and a bad
 * path therefore all look the same to callers.
 */
using System;

//使用命名空间
using Microsoft.Win32;

namespace Frame.Basic.Common
{
    /// <summary>
    /// 描述: 注册表读取操作
    /// </summary>
    public class BOptReg
    {
        private RegistryKey rootkey;

        /// <summary>
        /// 构造函数:初始化根节点
        /// </summary>
        /// <param name="RootKey"></param>
        public BOptReg(string RootKey)
        {
            // Names match case-insensitively. Any name not listed falls back to HKEY_CURRENT_USER,
            // while a null name throws from the constructor.
            switch (RootKey.ToUpper())
            {
                case "HKEY_CLASSES_ROOT":
                    this.rootkey = Registry.ClassesRoot;
                    break;
                case "HKEY_CURRENT_USER":
                    this.rootkey = Registry.CurrentUser;
                    break;
                case "HKEY_LOCAL_MACHINE":
                    rootkey = Registry.LocalMachine;
                    break;
                case "HKEY_USERS":
                    rootkey = Registry.Users;
                    break;
                case "HKEY_CURRENT_CONFIG":
                    rootkey = Registry.CurrentConfig;
                    break;
                case "HKEY_DYN_DATA":
                    rootkey = Registry.DynData;
                    break;
                case "HKEY_PERFORMANCE_DATA":
                    rootkey = Registry.PerformanceData;
                    break;
                default:
                    rootkey = Registry.CurrentUser;
                    break;
            }
        }

        /// <summary>
        /// 子节点是否已经存在
        /// </summary>
        /// <param name="keypath"></param>
        /// <returns></returns>
        public bool BIsExist(string keypath)
        {
            try
            {
                // OpenSubKey returns null for a missing key, which maps to false; the key is
                // opened read-only.
                RegistryKey Key = rootkey.OpenSubKey(keypath);
                if (Key == null) { return false; }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 读取子节点键值
        /// </summary>
        /// <param name="keypath"></param>
        /// <param name="keyname"></param>
        /// <returns></returns>
        public string BGetRegVal(string keypath, string keyname, string def)
        {
            try
            {
                RegistryKey Key = rootkey.OpenSubKey(keypath);
                // GetValue returns def when the value is missing, and a missing key leaves Key
                // null, whose exception also returns def. Values that are not strings come back
                // through ToString; a DWORD of 5, for example, becomes "5".
                return Key.GetValue(keyname, def).ToString();
            }
            catch
            {
                return def;
            }
        }

        /// <summary>
        /// 设置子节点值
        /// </summary>
        /// <param name="keypath"></param>
        /// <param name="keyname"></param>
        /// <param name="keyval"></param>
        /// <returns></returns>
        public bool BSetRegVal(string keypath, string keyname, string keyval)
        {
            try
            {
                // Opened writable. A missing key gives null, so SetValue throws and false is
                // returned; a string argument is stored as a string value.
                RegistryKey Key = rootkey.OpenSubKey(keypath, true);
                Key.SetValue(keyname, keyval);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 新建注册子节点
        /// </summary>
        /// <param name="keypath"></param>
        /// <returns></returns>
        public RegistryKey BCreateRegKey(string keypath)
        {
            try
            {
                // Opens the key if it exists, or creates it together with any missing parents. The
                // returned key is writable and stays open until the caller closes or disposes it.
                return rootkey.CreateSubKey(keypath);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 删除注册节点
        /// </summary>
        /// <param name="keypath"></param>
        /// <returns></returns>
        public bool BDelRegSubKey(string keypath)
        {
            try
            {
                // Returns false when the key has subkeys or does not exist; BDelRegSubKeyTree
                // removes a key together with its children.
                rootkey.DeleteSubKey(keypath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除注册树节点集合
        /// </summary>
        /// <param name="keypath"></param>
        /// <returns></returns>
        public bool BDelRegSubKeyTree(string keypath)
        {
            try
            {
                rootkey.DeleteSubKeyTree(keypath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除注册节点键值集合
        /// </summary>
        /// <param name="keypath"></param>
        /// <param name="keyname"></param>
        /// <returns></returns>
        public bool BDelRegKeyVal(string keypath, string keyname)
        {
            try
            {
                RegistryKey Key = rootkey.OpenSubKey(keypath, true);
                // Returns false when the key or the named value is missing.
                Key.DeleteValue(keyname);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
