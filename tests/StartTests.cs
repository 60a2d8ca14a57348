/*
 * Checks the start of the program and its save: the logo leads to the title, quitting writes
 * PlayerPrefs.txt, and a save prepared before boot is loaded. An edited save fails its check and
 * the game starts anew. DataSave's raw values survive a reboot unchanged.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LogoLeadsToTitleAndTheSaveIsWrittenThenLoaded()
	{
		Host host = Play.title();
		// Ad log lines are dropped so only the scene order is compared.
		Assert.StartsWith("scene: Scene_logo\nscene: Scene_title\n", Play.output.ToString().Replace("ads: stopAds\n", ""));
		Assert.True(Play.shows("・タッチ"));
		host.run("quit");
		Assert.Contains("SaveData1_h0=", File.ReadAllText(Path.Combine(Play.dir, "PlayerPrefs.txt")));

		host = Play.start(g => g.setMoney(4321));
		Assert.Equal(4321, GameData.getInstance().money);
	}

	[Fact]
	public void AChangedSaveFailsItsCheckAndStartsANewGame()
	{
		Host host = Play.start(g => g.setMoney(4321));
		host.run("quit");
		string prefs = Path.Combine(Play.dir, "PlayerPrefs.txt");
		// Changing one stored value without its check data makes the load fall back to a new game,
		// with money 0 and humidifier 4.
		File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("SaveData1_d0=4321", "SaveData1_d0=4322"));
		Play.boot();
		Assert.Equal(0, GameData.getInstance().money);
		Assert.Equal(4, GameData.getInstance().humiType);
	}

	[Fact]
	public void DataSaveKeepsTheGameThroughFileIo()
	{
		Play.start();
		GameData g = GameData.getInstance();
		g.setMoney(99);
		g.humiType = 7;
		g.moldDialgFlg = true;
		g.setMoldItemIndex(1, 0.5f);
		g.setBornFlagAtIndex(3, 1);
		((GameDataNameko)g.namekoItems[5]).setType(9);
		new DataSave().save();
		List<uint> saved = new List<uint>();
		// The raw values saved under the key are kept, to be compared with what readGameData
		// returns after the reboot.
		Assert.True(FileIo.ext_load("SaveData1", saved));
		PlayerPrefs.Save();

		Play.boot();
		g = GameData.getInstance();
		Assert.Equal(99, g.money);
		Assert.Equal(7, g.humiType);
		Assert.True(g.moldDialgFlg);
		Assert.Equal(0.5f, g.moldItemAtIndex(1));
		Assert.Equal(1, g.bornFlagAtIndex(3));
		Assert.Equal(9, ((GameDataNameko)g.namekoItems[5]).type);
		Assert.Equal(saved, new DataSave().readGameData());
	}
}
