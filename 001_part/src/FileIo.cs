/*
 * Stores a list of 32-bit unsigned values in one of three layouts and reads it back into a list
 * the caller supplies. ext_save and ext_load keep each value as a PlayerPrefs integer under
 * numbered keys, behind an eight-word header. ext_save_b and ext_load_b write the same header and
 * then the values to a binary file under Application.persistentDataPath. save/load and save2/load2
 * write only the raw values. Headed loads rebuild the first four header words from the magic
 * string and recompute the sum and CRC-32, returning false on any mismatch. Only end-of-stream and
 * file-not-found exceptions are caught and turned into false; any other exception reaches the
 * caller.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
public static class  FileIo
{
	
	/// <summary>
	/// Reflected form of the CRC-32 polynomial; with the all-ones seed and the final XOR in crc32,
	/// this gives the usual CRC-32 used by zlib.
	/// </summary>
	public const uint DEFAULT_POLYNOMIAL = 0xedb88320;
	public const uint DEFAULT_SEED = 0xffffffff;
	/// <summary>
	/// The 16 characters are packed four per word into header words 0 to 3, so changing this string
	/// makes every existing headed save fail its magic check.
	/// </summary>
	public const string GAME_DATA_SAVE_MAGIC_NUMBER = "funghigardeningk";


	public static bool ext_save(string fileName, List<uint> Lists)
	{
		
		bool result = true;
		
		// Header words go to keys fileName_h0 through fileName_h7, and values go to fileName_d0,
		// fileName_d1 and so on.
		string fileHeadName = fileName + "_h" ;
		string fileDataName = fileName + "_d" ;
		
		
		// Header layout: words 0 to 3 hold the magic, 4 the additive sum, 5 the CRC-32, 6 zero,
		// and 7 the value count, which tells ext_load how many data keys to read.
		UInt32[] MagioArray  = new UInt32[8] ;
		byte[] parsedData =  Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);
		// 16byteのデータを4に詰める
		for(int iter=0 ; iter < 4 ; iter++ ){
			// Encoding.Unicode is UTF-16 little-endian with two bytes per character, so even
			// offsets hold the low bytes; for iter = 1, the bytes at 8, 10, 12 and 14 are
			// characters 4 to 7, placed from least to most significant, and high bytes are
			// dropped.
			MagioArray[iter] = (UInt32)(parsedData[iter*8] + (parsedData[iter*8+2] << 8) + (parsedData[iter*8+4] << 16) + (parsedData[iter*8+6] << 24));
		}
		MagioArray[4] = sumWithData(Lists);
		MagioArray[5] = (UInt32)crc32( Lists);
		MagioArray[6] = 0; 
		MagioArray[7] = (UInt32)Lists.Count;
		
		try
		{
			
			// The uint to int cast keeps the bit pattern, so values above int.MaxValue come back
			// intact through the (UInt32) cast in ext_load.
			for(int index= 0 ; index < 8 ; index ++)
			{
				// 今回利用するタイプは、int32.
				PlayerPrefs.SetInt(fileHeadName + index.ToString() , (int)MagioArray[index]) ;
				
			}
			// 今回、取得できたデータで　tableの完成
			for(int iter2 =0 ; iter2 < Lists.Count ; iter2 ++)
			{				// 今回利用するタイプは、int32.
				PlayerPrefs.SetInt(fileDataName + iter2.ToString() , (int)Lists[iter2]) ;
			}
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Write Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException) 
		{				
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			// This line is logged whether or not a write failed; only the return value reports the
			// outcome.
			RaLogUtil.debugLog ("********** File Write OK **********");
		}
		
		return result;
	}

	/// <summary>
	/// Appends to Lists and checks the sum and CRC over the whole list, so the caller must pass an
	/// empty list or old entries make the check fail.
	/// </summary>
	public static bool ext_load(string fileName,List<uint> Lists)
	{
		
		bool result = true;
		
		string fileHeadName = fileName + "_h" ;
		string fileDataName = fileName + "_d" ;

		
		UInt32[] MagioArray  = new UInt32[8] ;
		byte[] parsedData =  Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);

		int readByteCount = 0 ;

		try
		{
			
			// PlayerPrefs.GetInt returns 0 for a missing key, so a name never saved reads as a
			// zero header with count zero; no data keys are read and the magic comparison returns
			// false.
			for(int index= 0 ; index < 8 ; index ++)
			{
				// 今回利用するタイプは、int32.
				MagioArray[index] = (UInt32) PlayerPrefs.GetInt(fileHeadName + index.ToString());
				
			}
			// 今回、取得できたデータで　tableの完成
			for(int iter2 =0 ; iter2 < MagioArray[7] ; iter2 ++)
			{				// 今回利用するタイプは、int32.
				uint value = (uint)PlayerPrefs.GetInt(fileDataName + iter2.ToString()) ;
				Lists.Add (value);
				readByteCount ++;
			}			
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Read Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException) 
		{				
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			RaLogUtil.debugLog ("********** File Read OK **********");
		}
		
		RaLogUtil.debugLog("length:" + readByteCount) ;
		
		if(result)
		{
			// マジックチェック＆データSum.
			
			uint dataSum = sumWithData(Lists);
			uint crcVal = crc32(Lists);
			
			// Rebuilds each magic word exactly as ext_save packs it and compares it with the
			// stored one.
			for(int iter = 0; iter < 4 ; iter++)
			{
				UInt32 magicVal =(UInt32)(parsedData[iter*8] + (parsedData[iter*8+2] << 8) + (parsedData[iter*8+4] << 16) + (parsedData[iter*8+6] << 24));
				if(magicVal != MagioArray[iter] )
				{
					result = false;
				}
			}
			
			// Word 6 is never checked, and word 7 is used only as the read count above.
			if(dataSum != MagioArray[4] || crcVal != MagioArray[5])
			{
				result = false;
			}
		}
		
		
		return result;
		
	}

	/// <summary>
	/// True once ext_save has written header key zero for this name; the data keys are not
	/// examined.
	/// </summary>
	public static bool exists (string fileName)
	{
		// このファイルが存在するかチェック
		
		if(PlayerPrefs.HasKey(fileName+"_h0"))
		{
			return true;
		}
		return false;
	}



	/// <summary>
	/// Saves the b because of binary.
	/// </summary>
	/// <returns><c>true</c>, if b was saved, <c>false</c> otherwise.</returns>
	/// <param name="fileName">File name.</param>
	/// <param name="Lists">Lists.</param>
	public static bool ext_save_b(string fileName, List<uint> Lists)
	{
		
		// Same header as ext_save, except word 7 is written as zero, because ext_load_b takes the
		// value count from the file length instead.
		bool result = true;
		
		string fullPath = Application.persistentDataPath + "/" + fileName ;
		BinaryWriter bw = null;
		
		UInt32[] MagioArray  = new UInt32[8] ;
		byte[] parsedData =  Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);
		// 16byteのデータを4に詰める
		for(int iter=0 ; iter < 4 ; iter++ ){
			MagioArray[iter] = (UInt32)(parsedData[iter*8] + (parsedData[iter*8+2] << 8) + (parsedData[iter*8+4] << 16) + (parsedData[iter*8+6] << 24));
		}
		MagioArray[4] = sumWithData(Lists);
		MagioArray[5] = (UInt32)crc32( Lists);
		MagioArray[6] = 0; 
		MagioArray[7] = 0;
		
		try
		{
			// FileMode.Create truncates an existing file, so each save fully replaces the old
			// contents.
			bw = new BinaryWriter(System.IO.File.Open( fullPath, FileMode.Create));
			
			for(int index= 0 ; index < 8 ; index ++)
			{
				// BinaryWriter writes each uint as four little-endian bytes, giving a 32-byte
				// header ahead of the values.
				bw.Write(MagioArray[index]);
				
			}
			// 今回、取得できたデータで　tableの完成
			for(int iter2 =0 ; iter2 < Lists.Count ; iter2 ++){
				bw.Write(Lists[iter2]);
			}
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Write Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException) 
		{				
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			if( bw != null)
			{
				bw.Close ();
			}
		}
		
		return result;
	}

	/// <summary>
	/// A file shorter than 32 bytes throws EndOfStreamException in the header loop, which returns
	/// false; like ext_load, this appends to Lists, so the caller must pass an empty list.
	/// </summary>
	public static bool ext_load_b(string fileName, List<uint> Lists)
	{
		
		bool result = true;
		
		string fullPath = Application.persistentDataPath + "/" + fileName ;
		
		BinaryReader br = null ;
		
		UInt32[] MagioArray  = new UInt32[8] ;
		byte[] parsedData =  Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);

		int readByteCount = 0 ;
		
		try
		{
			// FileMode.Open throws FileNotFoundException when the file is absent, and the catch
			// below turns that into false.
			br = new BinaryReader(System.IO.File.Open( fullPath, FileMode.Open));
			
			for(int index= 0 ; index < 8 ; index ++){
				MagioArray[index] = br.ReadUInt32();
			}
			// Reading goes on until the end of the stream. A trailing part
			// shorter than 4 bytes throws EndOfStreamException, and the load returns false.
			while (br.BaseStream.Position < br.BaseStream.Length) {
				uint value = br.ReadUInt32 ();
				Lists.Add (value);
				readByteCount ++;
			} 
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Read Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException) 
		{				
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			if( br != null)
			{
				br.Close();
			}
			RaLogUtil.debugLog ("********** File Read OK **********");
		}
		
		RaLogUtil.debugLog("length:" + readByteCount) ;
		
		if(result)
		{
			// マジックチェック＆データSum.
			
			uint dataSum = sumWithData(Lists);
			uint crcVal = crc32(Lists);
			
			for(int iter = 0; iter < 4 ; iter++)
			{
				UInt32 magicVal =(UInt32)(parsedData[iter*8] + (parsedData[iter*8+2] << 8) + (parsedData[iter*8+4] << 16) + (parsedData[iter*8+6] << 24));
				if(magicVal != MagioArray[iter] )
				{
					result = false;
				}
			}
			
			if(dataSum != MagioArray[4] || crcVal != MagioArray[5])
			{
				result = false;
			}
		}
		
		
		return result;
		
	}

	/// <summary>
	/// Runs the table-driven reflected CRC-32 over each value's four bytes in the order
	/// BitConverter.GetBytes gives them, which is platform byte order. The 256-entry table is
	/// rebuilt on every call. An empty list returns seed XOR seed, which is 0.
	/// </summary>
	public static UInt32 crc32(List<uint> Lists)
	{
		// uint32で実装していますが、32ビット境界に調整していませんので
		// container構造とかで実装すると、まずいことになりそうです.
		
		UInt32[] crc_table = new UInt32[256];
		UInt32 crc;
		
		/* CRCテーブルの作成 */
		for (UInt32 i = 0 ; i < 256; i++) {
			// Example: for i = 128, the low bit stays 0 for seven shifts, reaching 1, and the
			// eighth step gives 0 XOR polynomial, so table[128] is 0xEDB88320.
			crc = i;								/* counter for 8 bits */
			for (UInt32 j = 8 ; j > 0 ; j--) {
				if ((crc & 1)==1){
					crc = (crc >> 1) ^ DEFAULT_POLYNOMIAL;
				} else {
					crc >>= 1;
				}
			}
			
			crc_table[i] = crc;
		}
		
		crc = DEFAULT_SEED;
		
		
		for(int index = 0 ; index < Lists.Count ; index ++)
		{
			uint oneData = Lists[index];
			byte[] conD = BitConverter.GetBytes(oneData);
			for( int loopCount = 0 ; loopCount < 4 ; loopCount++)
			{
				// The running CRC's low byte XOR the data byte selects a table entry, which is
				// XORed into the CRC shifted right by eight.
				crc = (crc >> 8) ^ crc_table [(crc & 0xff) ^ conD[loopCount]];
			}
			
		}
		
		crc_table = null;
		
		return crc ^ DEFAULT_SEED ;
	}

	/// <summary>
	/// Adds every value modulo 2^32, since overflow wraps in the default unchecked context; for
	/// example, 0xFFFFFFFF plus 2 gives 1, and an empty list gives 0.
	/// </summary>
	public static UInt32 sumWithData(List<uint> Lists)
	{
		// byte配列で何故問題があるかと言うと、byte配列の各々の値が大きい場合、
		// 合計しても大した値にならないから。。。
		
		UInt32 sumVal = 0;
		
		for(int index = 0 ; index < Lists.Count ; index ++)
		{
			sumVal += Lists[index];
		}
		
		return sumVal;
	}

	// バイナリファイルでのやつ
	public static bool exists_b (string fileName)
	{
		// このファイルが存在するかチェック
		
		string fullPath = Application.persistentDataPath + "/" + fileName ;
		
		// Builds the same path as ext_save_b, save and load, so it serves any of those formats.
		if(System.IO.File.Exists(fullPath))
		{
			return true;
		}
		return false;
	}


	// 初期セットでのデータに位置付け

	// バイナリファイルでのやつ
	public static bool save(string fileName, List<uint> Lists)
	{
		// Writes the values with no header, sum or CRC, so load can detect only a missing file or
		// a cut-off final value, not altered data.
		bool result = true;
		
		string fullPath = Application.persistentDataPath + "/" + fileName ;
		BinaryWriter bw = null;
		




		try
		{
			bw = new BinaryWriter(System.IO.File.Open( fullPath, FileMode.Create));
			
			// 今回、取得できたデータで　tableの完成
			for(int iter2 =0 ; iter2 < Lists.Count ; iter2 ++){
				// Writing as int and reading back with ReadInt32 cast to uint keeps the same 32
				// bits, so the round trip is exact.
				bw.Write((int) Lists[iter2]);
			}
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Write Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException e) 
		{				
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			if( bw != null)
			{
				bw.Close ();
			}
		}
		
		return result;
	}

	public static bool load(string fileName, List<uint> Lists)
	{
		
		bool result = true;
		
		string fullPath = Application.persistentDataPath + "/" + fileName ;
		
		BinaryReader br = null ;
		
		int readByteCount = 0 ;
		
		try
		{
			br = new BinaryReader(System.IO.File.Open( fullPath, FileMode.Open));
			
			// An empty file gives an empty list and true; a trailing part under four bytes gives
			// false, but the values read before it stay in Lists.
			while (br.BaseStream.Position < br.BaseStream.Length) {
				uint value = (uint)br.ReadInt32 ();
				Lists.Add (value);
				readByteCount ++;
			} 
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Read Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException e) 
		{				
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			if( br != null)
			{
				br.Close();
			}
			RaLogUtil.debugLog ("********** File Read OK **********");
		}
		

		
		RaLogUtil.debugLog("length:" + readByteCount) ;

		return result;
		
	}

	// Application.persistentDataPathの返却
	public static string getpath()
	{
		// Logs the directory on every call, so exists2, save2 and load2 each log it before logging
		// their full path.
		string path = Application.persistentDataPath;
		
		Debug.Log("---------  access path :" + path);
		return path;
	}
	
	/// <summary>
	/// Same check as exists_b, with the path taken through getpath.
	/// </summary>
	public static bool exists2 (string fileName)
	{
		// このファイルが存在するかチェック
		
		string fullPath = getpath() + "/" + fileName ;
		
		Debug.Log("---------exists  access path :" + fullPath);
		
		if(System.IO.File.Exists(fullPath))
		{
			return true;
		}
		return false;
	}
	
	
	
	// 初期セットでのデータに位置付け
	
	// バイナリファイルでのやつ
	public static bool save2(string fileName, List<uint> Lists)
	{
		// Same format and behaviour as save; since both use persistentDataPath, files from save
		// and save2 are interchangeable.
		bool result = true;
		
		string fullPath = getpath() + "/" + fileName ;

		Debug.Log("---------save  access path :" + fullPath);
		
		BinaryWriter bw = null;
		
		
		
		try
		{
			bw = new BinaryWriter(System.IO.File.Open( fullPath, FileMode.Create));
			
			// 今回、取得できたデータで　tableの完成
			for(int iter2 =0 ; iter2 < Lists.Count ; iter2 ++){
				bw.Write((int) Lists[iter2]);
			}
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Write Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException) 
		{				
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			if( bw != null)
			{
				bw.Close ();
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Same as load, with the path taken through getpath and logged.
	/// </summary>
	public static bool load2(string fileName, List<uint> Lists)
	{
		
		bool result = true;
		
		string fullPath = getpath() + "/" + fileName ;

		Debug.Log("---------laod  access path :" + fullPath);
		
		BinaryReader br = null ;
		
		int readByteCount = 0 ;
		
		try
		{
			br = new BinaryReader(System.IO.File.Open( fullPath, FileMode.Open));
			
			while (br.BaseStream.Position < br.BaseStream.Length) {
				uint value = (uint)br.ReadInt32 ();
				Lists.Add (value);
				readByteCount ++;
			} 
			
		}
		catch (System.IO.EndOfStreamException e)
		{
			RaLogUtil.debugLog("{0} caught and ignored. Using default values."+ e.GetType().Name);
			RaLogUtil.debugLog ("!!!!!!!!!! File Read Error !!!!!!!!!!");
			result = false;
		}
		catch (System.IO.FileNotFoundException) 
		{				
			RaLogUtil.debugLog("!!!!!!!!!! File Open Error !!!!!!!!!!");
			result = false;
		}
		finally
		{
			if( br != null)
			{
				br.Close();
			}
			RaLogUtil.debugLog ("********** File Read OK **********");
		}
		
		
		
		RaLogUtil.debugLog("length:" + readByteCount) ;
		
		return result;
		
	}


}
