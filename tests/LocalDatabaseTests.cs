/*
 * The local database on a fresh file made from the schema: empty tables, the single player row
 * and the ten-row match history.
 */
using System.IO;
using System.Linq;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in this collection never run at the same time, because they share one database file.
/// </summary>
[Collection("PersistentData")]
public class LocalDatabaseTests
{
    private readonly SQLiteManager _manager;

    public LocalDatabaseTests()
    {
        TestDataFolder.Use();
        _manager = new SQLiteManager();
        // Deleting the file after the manager exists means its DataBaseName can be used, and each
        // test starts from the schema again. File.Delete does not throw when the file is missing.
        File.Delete(Path.Combine(Application.persistentDataPath, _manager.DataBaseName));
    }

    [Fact]
    public void FreshDatabaseReadsAnEmptyTableAsOneRowWithIdMinusOne()
    {
        // Reading an empty table gives one row with Id -1, not an empty list.
        var rows = _manager.GetTableValue<PlayerInfo>();

        Assert.Single(rows);
        Assert.Equal(-1, rows[0].Id);
        Assert.True(_manager.IsCurrentDataBase());
        // A fresh file already holds a LastEntrySeason row with Id 1.
        Assert.Equal(1, _manager.GetTableValue<LastEntrySeason>()[0].Id);
    }

    [Fact]
    public void SetPlayerInfoInsertsThenUpdatesTheSingleRow()
    {
        // Id -1 inserts a row. The second call reuses the Id read back, so it updates that row in
        // place.
        _manager.SetPlayerInfo(new PlayerInfo(-1, "first", 5, 100, "then"));
        var inserted = _manager.GetTableValue<PlayerInfo>();

        _manager.SetPlayerInfo(new PlayerInfo(inserted[0].Id, "second", 7, 250, "now"));
        var updated = _manager.GetTableValue<PlayerInfo>();

        Assert.Single(inserted);
        Assert.Equal("first", inserted[0].LoginId);
        Assert.Single(updated);
        Assert.Equal(inserted[0].Id, updated[0].Id);
        var row = updated[0];
        Assert.Equal(("second", 7, 250, "now"), (row.LoginId, row.CountryId, row.Ranking, row.LastEntrance));
        Assert.Equal("second", _manager.GetPlayerIdentity());
    }

    [Fact]
    public void SetPlayerStatisticKeepsTheLastTenMatches()
    {
        // Twelve matches with SelfGoals 0 to 11. Only the newest ten stay, so SelfGoals runs from
        // 2 to 11, oldest first.
        for (var i = 0; i < 12; i++)
        {
            _manager.SetPlayerStatistic(new PlayerStatistic(-1, 1, 2, i, 0));
        }

        var rows = _manager.GetTableValue<PlayerStatistic>();

        Assert.Equal(Enumerable.Range(2, 10), rows.Select(r => r.SelfGoals));
        Assert.All(rows, r => Assert.Equal((1, 2, 0), (r.SelfTeamId, r.EnemyTeamId, r.EnemyGoals)));
    }

    [Fact]
    public void SetAllHashDataStoresTheHashesWhereTheyAreRead()
    {
        // Id -1 again inserts the first and only row.
        _manager.SetAllHashData(new AllHashData(-1, "art1", "sound1", "configs1"));

        var row = Assert.Single(_manager.GetTableValue<AllHashData>());
        Assert.Equal(("art1", "sound1", "configs1"), (row.Art, row.Sound, row.Configs));
    }
}
