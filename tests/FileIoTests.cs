/*
 * Checks that FileIo stores a list of uints and reads back an equal list in three forms:
 * PlayerPrefs, a binary file and plain files. In the PlayerPrefs and binary forms, changing one
 * stored value makes the next load fail. Each test starts in its own new save folder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FileIoTests
{
	// The last value's bytes (F0 90 80 80) read as text are one character outside the BMP.
	static readonly List<uint> DATA = new List<uint> { 1, 0xFFFFFFFF, 123456, 0, 0x808090F0 };

	static void fresh()
	{
		Engine.Reset();
		// The folder name comes from a new GUID, and Engine.Reset drops the cached prefs, so no
		// test reads what an earlier one stored.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "nameko-io-" + System.Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void PrefsFormRoundTripsAndAChangedValueFailsTheCheck()
	{
		fresh();
		Assert.False(FileIo.exists("S"));
		Assert.True(FileIo.ext_save("S", DATA));
		Assert.True(FileIo.exists("S"));
		List<uint> back = new List<uint>();
		Assert.True(FileIo.ext_load("S", back));
		Assert.Equal(DATA, back);

		// Sets S_d2 one above DATA[2], which is 123456; the next load must then report failure.
		PlayerPrefs.SetInt("S_d2", 123457);
		Assert.False(FileIo.ext_load("S", new List<uint>()));
	}

	[Fact]
	public void BinaryFormRoundTripsAndAChangedValueFailsTheCheck()
	{
		fresh();
		Assert.True(FileIo.ext_save_b("B", DATA));
		Assert.True(FileIo.exists_b("B"));
		List<uint> back = new List<uint>();
		Assert.True(FileIo.ext_load_b("B", back));
		Assert.Equal(DATA, back);

		string path = Path.Combine(Application.persistentDataPath, "B");
		byte[] bytes = File.ReadAllBytes(path);
		// Flips the lowest bit of byte 40 of the file; the load must then report failure.
		bytes[32 + 8] ^= 1;
		File.WriteAllBytes(path, bytes);
		Assert.False(FileIo.ext_load_b("B", new List<uint>()));
	}

	[Fact]
	public void PlainFormRoundTripsWithoutACheck()
	{
		fresh();
		Assert.True(FileIo.save("P", DATA));
		List<uint> back = new List<uint>();
		Assert.True(FileIo.load("P", back));
		Assert.Equal(DATA, back);
		// A name that was never saved loads as false.
		Assert.False(FileIo.load("missing", new List<uint>()));

		Assert.True(FileIo.save2("Q", DATA));
		back = new List<uint>();
		Assert.True(FileIo.load2("Q", back));
		Assert.Equal(DATA, back);
	}
}
