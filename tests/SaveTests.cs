/*
 * Checks that PlayerManager writes its save as Save.json under saveDir, that a new PlayerManager
 * loads it, and that out-of-range HP and level are corrected when saving.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    // Job 32: Save.json under persistentDataPath; a new PlayerManager reads it back.
    [Fact]
    public void SaveIsWrittenAndReadBackAndDefaultsStayWithoutAFile()
    {
        PlayerManager first = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        // Before any file exists, a new manager starts from defaults: player 1 with audio on.
        Assert.Equal(1, first.saveLoad.playerNumber);
        Assert.True(first.saveLoad.isAudioOpen);
        Assert.False(File.Exists(Path.Combine(saveDir, "Save.json")));

        first.saveLoad.playerNumber = 3;
        first.saveLoad.Level = 4;
        first.saveLoad.inEvent[8] = 7;
        first.SaveByJson();

        PlayerManager second = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        Assert.Equal(3, second.saveLoad.playerNumber);
        Assert.Equal(4, second.saveLoad.Level);
        Assert.Equal(7, second.saveLoad.inEvent[8]);
        NoExceptions();
    }

    // HP is kept within 0..20 and the level within 0 (the tutorial)..9, else 1, in the save too.
    [Fact]
    public void HpAndLevelOutOfRangeAreNotSaved()
    {
        PlayerManager first = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        first.saveLoad.PlayerHp = 25;
        first.saveLoad.Level = 12;
        first.SaveByJson();
        Save saved = SavedFile();
        Assert.Equal(20, saved.PlayerHp);
        // Level 12 is out of range and becomes 1, and HP 25 is cut to 20. Below, -3 is raised to 0
        // and level 0 is kept.
        Assert.Equal(1, saved.Level);
        first.saveLoad.PlayerHp = -3;
        first.saveLoad.Level = 0;
        first.SaveByJson();
        saved = SavedFile();
        Assert.Equal(0, saved.PlayerHp);
        Assert.Equal(0, saved.Level);
        NoExceptions();
    }
}
