/*
 * Manages whole SQL Server databases through SMO: it backs up a database to a file and verifies
 * that file, restores from a file, drops a database and checks that one exists. Each method
 * connects to the named server, or to the local machine name when the name is empty. BDBRestore
 * chains the others: it verifies the file, makes a temporary backup of the current database with
 * BDBBackup, drops it with BDBDrop, restores, and on failure restores the temporary backup.
 * Results are a message string, "" on success, or a bool. BDBBackup and BDBDrop catch every
 * exception, while BDBCheck and the first verification in BDBRestore let them through.
 */
using System;
using Microsoft.SqlServer.Management;
using Microsoft.SqlServer.Management.Smo;

using System.IO;
using System.Data.SqlClient;

namespace Frame.Basic.DataBase
{
    public class BSQLManage
    {
        public static string BDBBackup(string DBServerName, string DBNane, string FilePath)
        {
            string strMessage = "";
            string dbServerName = "";
            try
            {
                // BDBCheck gets the raw server name and maps "" to the machine name itself; a
                // connection failure there is caught below and returned as the message.
                if (!BDBCheck(DBServerName, DBNane))
                {
                    strMessage = "数据库(" + DBServerName + ")" + DBNane + "不存在";
                    return strMessage;
                }
                if (DBServerName != "")
                {
                    dbServerName = DBServerName;
                }
                else
                {
                    dbServerName = System.Environment.MachineName;
                }
                Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(dbServerName);
                BackupDeviceItem destination = new BackupDeviceItem(FilePath, DeviceType.File);
                Backup bkpDatabaseBasicBackup = new Backup();
                bkpDatabaseBasicBackup.Database = DBNane;
                bkpDatabaseBasicBackup.Devices.Add(destination);
                bkpDatabaseBasicBackup.Action = BackupActionType.Database;
                // Initialize makes the backup overwrite any backup sets already in the file
                // instead of appending to them.
                bkpDatabaseBasicBackup.Initialize = true;
                bkpDatabaseBasicBackup.SqlBackup(srv);

                Restore rstDatabaseBasicBackup = new Restore();
                BackupDeviceItem source = new BackupDeviceItem(FilePath, DeviceType.File);
                rstDatabaseBasicBackup.Devices.Add(source);

                // The new file is read back with a separate Restore object on the same server; a
                // failed verification only sets the message, and the file stays.
                Boolean BlnVerify = rstDatabaseBasicBackup.SqlVerify(srv);
                if (!BlnVerify)
                {
                    strMessage = "数据库备份文件未通过验证";
                }
            }
            catch (Exception se)
            {
                strMessage = se.Message;
            }
            return strMessage;
        }
        public static string BDBRestore(string DBServerName, string DBNane, string FilePath)
        {
            string strMessage = "";
            string dbServerName = "";
            if (DBServerName != "")
            {
                dbServerName = DBServerName;
            }
            else
            {
                dbServerName = System.Environment.MachineName;
            }

            Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(dbServerName);
            BackupDeviceItem destination = new BackupDeviceItem(FilePath, DeviceType.File);
            Restore rstDatabaseBasicBackup = new Restore();
            rstDatabaseBasicBackup.Devices.Add(destination);
            rstDatabaseBasicBackup.Action = RestoreActionType.Database;
            rstDatabaseBasicBackup.ContinueAfterError = false;
            rstDatabaseBasicBackup.Database = DBNane;
            // NoRecovery false leaves the restored database online as soon as the restore
            // finishes.
            rstDatabaseBasicBackup.NoRecovery = false;
            // This verification runs outside any try, so an SMO exception here leaves the method
            // instead of becoming a message.
            Boolean BlnVerify = rstDatabaseBasicBackup.SqlVerify(srv);
            if (!BlnVerify) strMessage = "备份文件验证失败";
            string TempBackFileName = "";
            if(strMessage=="")
            {
                try
                {
                    // The temporary backup goes beside the source file: "D:\bak\app.bak" gives
                    // "D:\bak\TempDBBack.bak". A path without a backslash makes Substring throw,
                    // which is caught as a failed temporary backup. If FilePath is itself that
                    // name, the temporary backup overwrites it before the restore.
                    TempBackFileName = FilePath.Substring(0, FilePath.LastIndexOf('\\')) + "\\TempDBBack.bak";
                    // Restoring a database that does not exist yet stops here, because BDBBackup
                    // reports it as missing and the message gets the temporary-backup prefix.
                    strMessage = BDBBackup(DBServerName, DBNane, TempBackFileName);
                    if (strMessage != "") strMessage = "生成数据库临时备份失败。" + strMessage;
                }
                catch (Exception se)
                {
                    strMessage = "生成数据库临时备份失败。"+se.Message;
                }
            }
            // The drop runs only after a good temporary backup; when it fails, nothing is restored
            // and the temporary file stays on disk.
            if (strMessage == "") if(!BDBDrop(DBServerName, DBNane))strMessage = "数据库删除失败。";
            if(strMessage=="")
            {
                try
                {
                    rstDatabaseBasicBackup.SqlRestore(srv);
                }
                catch (Exception se)
                {
                    // The error of the first restore is returned, and the database is rebuilt from
                    // the temporary backup; an exception from that second restore leaves the
                    // method after the finally block runs.
                    strMessage = se.Message;
                    BackupDeviceItem tempbk = new BackupDeviceItem(TempBackFileName, DeviceType.File);
                    rstDatabaseBasicBackup = new Restore();
                    rstDatabaseBasicBackup.Devices.Add(tempbk);
                    rstDatabaseBasicBackup.Action = RestoreActionType.Database;
                    rstDatabaseBasicBackup.ContinueAfterError = false;
                    rstDatabaseBasicBackup.Database = DBNane;
                    rstDatabaseBasicBackup.NoRecovery = false;
                    rstDatabaseBasicBackup.SqlRestore(srv);
                }
                finally
                {
                    // Runs after a successful restore and after the fallback alike, so the
                    // temporary file is removed in both cases.
                    System.IO.FileInfo ff = new System.IO.FileInfo(TempBackFileName);
                    ff.Delete();
                }
            }
            return strMessage;
        }

        /// <summary>
        /// 删除指定数据库
        /// </summary>
        /// <param name="DBServerName">数据库服务器名称</param>
        /// <param name="DBNane">数据库名</param>
        /// <returns></returns>
        public static bool BDBDrop(string DBServerName, string DBNane)
        {
            
            try
            {
                bool check = false;
                string dbServerName = "";
                if (DBServerName != "")
                {
                    dbServerName = DBServerName;
                }
                else
                {
                    dbServerName = System.Environment.MachineName;
                }

                Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(dbServerName);
                for (int i = 0; i < srv.Databases.Count; i++)
                {

                    // Names are compared with ==, an exact case-sensitive match, and KillDatabase
                    // closes active connections before dropping the database.
                    if (srv.Databases[i].Name == DBNane)
                    {
                        check = true;
                        srv.KillDatabase(DBNane);
                        break;
                    }
                }
                if (check)
                {
                    // Polls with a new Server object until the name no longer appears, with no
                    // delay or limit; a database that never existed also gives true.
                    while (check)
                    {
                        check = false;
                        srv = new Microsoft.SqlServer.Management.Smo.Server(dbServerName);

                        for (int i = 0; i < srv.Databases.Count; i++)
                        {

                            if (srv.Databases[i].Name == DBNane)
                            {
                                check = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 检查服务器上是否存在指定数据库
        /// </summary>
        /// <param name="DBServerName">数据库服务器名称</param>
        /// <param name="DBNane">数据库名</param>
        /// <returns></returns>
        public static bool BDBCheck(string DBServerName, string DBNane)
        {
            bool check = false;
            string dbServerName = "";
            if (DBServerName != "")
            {
                dbServerName = DBServerName;
            }
            else
            {
                dbServerName = System.Environment.MachineName;
            }

            Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(dbServerName);
            for (int i = 0; i < srv.Databases.Count; i++)
            {

                // Exact case-sensitive match: "App" does not find a database listed as "app", and
                // with no try a connection failure throws to the caller.
                if (srv.Databases[i].Name == DBNane)
                {
                    check = true;
                    break;
                }
            }
            return check;
        }
    }
}
