// Stand-in for the match-three framework's player profile (CurrentUser, ItemID, ItemCounter,
// UserUtils, ProfileAssistant, LevelStatistic): item counts and level statistics kept for real, saved
// into PlayerPrefs and loaded back.
using System;
using System.Collections.Generic;
using UnityEngine;
using Yurowm.GameCore;

public enum ItemID
{
    coin,
    life,
    pearl,
    tornado,
    glove,
    firework
}

public class CurrentUser
{
    // Loaded by ProfileAssistant when the match-three scene starts.
    public static CurrentUser main;

    readonly Dictionary<ItemID, int> items = new Dictionary<ItemID, int>();
    internal readonly SortedDictionary<int, LevelStatistic> levels = new SortedDictionary<int, LevelStatistic>();

    public int this[ItemID id]
    {
        get
        {
            int count;
            items.TryGetValue(id, out count);
            return count;
        }
        set { items[id] = value; }
    }

    public void UpdateLevelStatistic(int level, Action<LevelStatistic> update)
    {
        LevelStatistic statistic;
        if (!levels.TryGetValue(level, out statistic))
        {
            statistic = new LevelStatistic();
            statistic.level = level;
            levels[level] = statistic;
        }
        update(statistic);
    }
}

public static class ItemCounter
{
    // Never null: counters add their refresh here; RefreshAll calls them all.
    public static Action refresh = delegate { };

    public static void RefreshAll()
    {
        refresh();
    }
}

namespace Yurowm.GameCore
{
    public class LevelStatistic
    {
        public int level;
        public bool complete;
        public int bestScore;
    }

    public static class UserUtils
    {
        const string Prefix = "Profile.";

        public static void WriteProfileOnDevice(CurrentUser user)
        {
            foreach (ItemID id in Enum.GetValues(typeof(ItemID)))
            {
                PlayerPrefs.SetInt(Prefix + id, user[id]);
            }
            List<string> levels = new List<string>();
            foreach (LevelStatistic s in user.levels.Values)
            {
                levels.Add(s.level + ":" + (s.complete ? 1 : 0) + ":" + s.bestScore);
            }
            PlayerPrefs.SetString(Prefix + "levels", string.Join(";", levels));
            PlayerPrefs.Save();
        }

        // Stand-in only by name: what ProfileAssistant loads.
        public static CurrentUser ReadProfileFromDevice()
        {
            CurrentUser user = new CurrentUser();
            foreach (ItemID id in Enum.GetValues(typeof(ItemID)))
            {
                user[id] = PlayerPrefs.GetInt(Prefix + id, 0);
            }
            foreach (string entry in PlayerPrefs.GetString(Prefix + "levels", string.Empty).Split(';'))
            {
                string[] parts = entry.Split(':');
                if (parts.Length == 3)
                {
                    user.UpdateLevelStatistic(int.Parse(parts[0]), s =>
                    {
                        s.complete = parts[1] == "1";
                        s.bestScore = int.Parse(parts[2]);
                    });
                }
            }
            return user;
        }
    }

    public class ProfileAssistant : MonoBehaviourAssistant<ProfileAssistant>
    {
        void Awake()
        {
            CurrentUser.main = UserUtils.ReadProfileFromDevice();
        }
    }
}
