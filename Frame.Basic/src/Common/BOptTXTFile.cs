/*
 * Reads a GB2312-encoded text file as one of four shapes: a line array of StringBuilders, a line
 * array of strings, one StringBuilder, or one string. It also writes or appends lines in the same
 * encoding. The two array readers keep their result in fields and share _sBuilderSize. So when the
 * file does not exist, they return whatever array the last call on this instance left, which
 * starts as a one-element array holding null. The writers report any failure as false.
 */
using System;
using System.IO;
using System.Text;

namespace Frame.Basic.Common
{
	public class BOptTXTFile
	{
        #region 变量
        private StringBuilder[] _SBuilderAry = new StringBuilder[1];
		private string[] _StringAry = new string[1];
		/// <summary>
		/// Capacity of whichever line array was filled last; each array reader resets it to 20
		/// before reading.
		/// </summary>
		private int _sBuilderSize = 20;
		#endregion
		public StringBuilder[] BReadTextFileSBAry(string _BFilePath)
		{
			FileInfo _BFile = new FileInfo(_BFilePath);
			StreamReader objReader ;
			if(_BFile.Exists)
			{
				_SBuilderAry = new StringBuilder[20];
				_sBuilderSize = 20;
				objReader = new StreamReader(_BFilePath,System.Text.Encoding.GetEncoding("GB2312")); 
				string sLine="";//定义用字符串变量
				int _i=0;
				while (( sLine = objReader.ReadLine()) != null)
				{
					if(_i == (_sBuilderSize-1))
					{
						StringBuilder[] _tempAry	= new StringBuilder [_sBuilderSize+20];
						_SBuilderAry.CopyTo(_tempAry,0);
						_SBuilderAry	= new StringBuilder [_sBuilderSize+20];
						_tempAry.CopyTo(_SBuilderAry,0);
						_sBuilderSize = _sBuilderSize + 20;
					}
					if(_SBuilderAry[_i] == null)
					{
						_SBuilderAry[_i] = new StringBuilder();
					}
					_SBuilderAry[_i].Append(sLine);
					_i = _i+ 1;
				}
				objReader.Close();
			}
			return _SBuilderAry;
		}

		public StringBuilder BReadTextFileSB(string _BFilePath)
		{
			StringBuilder _BStringBuilder = new StringBuilder();
			FileInfo _BFile = new FileInfo(_BFilePath);
			if(_BFile.Exists)
			{
				string sLine="";//定义用字符串变量
				StreamReader objReader = new StreamReader(_BFilePath,System.Text.Encoding.GetEncoding("GB2312")); 
				while (( sLine = objReader.ReadLine()) != null)
				{
					// Every line, including the last, gets a "\n", so CRLF endings come back as LF
					// and a trailing newline is added even if the file had none.
					_BStringBuilder.Append(sLine+"\n");
				}
				objReader.Close();
			}
			return _BStringBuilder;
		}

		public string[] BReadTextFileSAry(string _BFilePath)
		{
			FileInfo _BFile = new FileInfo(_BFilePath);
			StreamReader objReader ;
			if(_BFile.Exists)
			{
				_StringAry = new string[20];
				_sBuilderSize = 20;
				objReader = new StreamReader(_BFilePath,System.Text.Encoding.GetEncoding("GB2312")); 
				string sLine="";//定义用字符串变量
				int _i=0;
				while (( sLine = objReader.ReadLine()) != null)
				{
					if(_i == (_sBuilderSize-1))
					{
						string[] _tempAry	= new string[_sBuilderSize+20];
						_StringAry.CopyTo(_tempAry,0);
						_StringAry	= new string[_sBuilderSize+20];
						_tempAry.CopyTo(_StringAry,0);
						_sBuilderSize = _sBuilderSize + 20;
					}
					_StringAry[_i] = sLine;
					_i = _i+ 1;
				}
				objReader.Close();
			}
			return _StringAry;
		}

		public string BReadTextFileS( string _BFilePath )
		{
			string _BString = "";
			FileInfo _BFile = new FileInfo(_BFilePath);
			if(_BFile.Exists)
			{
				string sLine="";//定义用字符串变量
				StreamReader objReader = new StreamReader(_BFilePath,System.Text.Encoding.GetEncoding("GB2312")); 
				while (( sLine = objReader.ReadLine()) != null)
				{
					// Builds the same text as BReadTextFileSB.
					_BString = _BString + sLine+ "\n";
				}
				objReader.Close();
			}
			return _BString;
		}

		public bool BAppendTextFile(string _BFilePath , string _strContent , bool _append )
		{
			try
			{
				// With _append false the file is created or truncated; with true, text goes at its
				// end. Any exception, such as a missing directory, yields false.
				StreamWriter objSW = new StreamWriter(_BFilePath, _append, System.Text.Encoding.GetEncoding("GB2312"));
				objSW.WriteLine( _strContent );
				objSW.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}

		public bool BAppendTextFile(string _BFilePath , string[] _strContent , bool _append )
		{
			try
			{
				StreamWriter objSW = new StreamWriter(_BFilePath, _append, System.Text.Encoding.GetEncoding("GB2312"));
				// Each element becomes its own line. A null array throws inside the try, so the
				// method returns false.
				for (int _i=0;_i<_strContent.Length;_i++)
				{
					objSW.WriteLine( _strContent[_i]);
				}
				objSW.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}
