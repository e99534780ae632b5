/*
 * Checks for a directory, optionally creating each missing level, and lists a folder's file names
 * filtered by extension. Both methods build the path one backslash-separated segment at a time, so
 * D:\a\b creates D:\, then D:\a\, then D:\a\b\ as needed.
 */
using System;
using System.Data.SqlClient;
using System.Management;
using Microsoft.SqlServer.Management.Smo;
using System.IO; 


namespace Frame.Basic.Common
{
	public class BDirectoryFile
	{
		public BDirectoryFile()
		{
			
		}
		/// <summary>
		/// Returns false only when an exception is thrown; a missing folder with IsCreate false
		/// still returns true.
		/// </summary>
		public static bool BDirectoryCheck(string DirectoryPath,bool IsCreate)
		{			
			bool bReturn=true;
			try
			{
				if (!Directory.Exists(DirectoryPath)) 
				{
					if (IsCreate)
					{
						string sTempDirectory="";
						string[] sPathSplit =DirectoryPath.Split('\\');
				
						for (int i=0;i<sPathSplit.Length;i++)
						{

							// Empty segments, as from doubled or trailing backslashes, are
							// skipped.
							if(sPathSplit[i]!="")
							{
								sTempDirectory=sTempDirectory + sPathSplit[i] + "\\";								
								if(!Directory.Exists(sTempDirectory))
								{
									Directory.CreateDirectory(sTempDirectory); 									
								}
							}		      					
						}					
					}
				}
				
			}
			catch
			{
				bReturn=false;
			}
			return bReturn;
		}

		public static string[] BGetDirectoryFile(string DirectoryPath,string FileType,bool IsCreate) 
		{			
			string FileList="";
			if (DirectoryPath.LastIndexOf('\\')==DirectoryPath.Length-1)
			{
				DirectoryPath.Remove(DirectoryPath.Length-1);
			}
			if (!Directory.Exists(DirectoryPath)) 
			{
				if (IsCreate)
				{
					string sTempDirectory="";
					string[] sPathSplit =DirectoryPath.Split('\\');
				
					for (int i=0;i<sPathSplit.Length;i++)
					{
						sTempDirectory=sTempDirectory + sPathSplit[i] + "\\";
				
						if(!Directory.Exists(sTempDirectory))
						{
							// A missing first segment means the drive is absent, so the method
							// reports it and returns a one-element array holding an empty string.
							if (i==0)
							{
								BFunction.BJSMsg("盘符 " + sTempDirectory.Replace(":","") + " 不存在！" ,2);
								return FileList.Split('|');
							}
							Directory.CreateDirectory(sTempDirectory); 
						}
				      					
					}					
				}
			}

			
			DirectoryInfo theFolder = new DirectoryInfo(DirectoryPath);  
			//遍历文件夹  
					
			FileInfo[] thefileInfo = theFolder.GetFiles();  
			//遍历文件  
			foreach(FileInfo NextFile in thefileInfo)  
			{  
				if (FileType!="")
				{
					// This is a substring test on the extension without its dot, so FileType
					// "jpg|gif" keeps .jpg files; files with no extension are dropped whenever a
					// filter is given.
					if (NextFile.Extension!="" && FileType.IndexOf(NextFile.Extension.Remove(0,1))!=-1)
					{
						FileList=FileList + NextFile.Name + "|";
					}
				}
				else
				{
					FileList=FileList + NextFile.Name + "|";
				}
			}
			// Trims the trailing separator; with no matches the split yields one empty string, not
			// an empty array.
			if (FileList!="") { FileList=FileList.Substring(0,FileList.Length-1);}
			return FileList.Split('|');
		}


	}
}
