// Stand-in for the match-three framework's level sessions (LevelAssistant, LevelDesign, SessionAssistant,
// SessionInfo, SessionSettings, LevelRule, Project): a session counts its moves and ends won or failed,
// firing the level delegates and showing the "YouWin" / "YouLose" page; after a move the game's move
// reactions run and the board switches to Wait; the board itself is not played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Yurowm.GameCore
{
    [Serializable]
    public class LevelDesign
    {
        public int number;
        public int movesCount = 30;
    }

    public class LevelAssistant : MonoBehaviourAssistant<LevelAssistant>
    {
        public List<LevelDesign> designs = new List<LevelDesign>();
        // Stand-in only: the design SelectDesign picked.
        public static LevelDesign selected;

        // Picks the design numbered level (added to designs when the list lacks it).
        public static void SelectDesign(int level)
        {
            LevelAssistant assistant = main;
            List<LevelDesign> list = assistant != null ? assistant.designs : new List<LevelDesign>();
            selected = list.Find(d => d.number == level);
            if (selected == null)
            {
                selected = new LevelDesign();
                selected.number = level;
                list.Add(selected);
            }
        }
    }

    public class SessionAssistant : MonoBehaviourAssistant<SessionAssistant>
    {
        // With no design given: the selected one, else the level after the profile's last completed.
        public void StartSession(LevelDesign design)
        {
            if (design == null && LevelAssistant.selected == null)
            {
                int next = 1;
                if (CurrentUser.main != null)
                {
                    foreach (LevelStatistic s in CurrentUser.main.levels.Values)
                    {
                        if (s.complete && s.level >= next)
                        {
                            next = s.level + 1;
                        }
                    }
                }
                LevelAssistant.SelectDesign(next);
            }
            SessionInfo.current = new SessionInfo(design ?? LevelAssistant.selected);
            PlayerPrefs.SetInt(SessionInfo.SavedSessionKey, SessionInfo.current.design.number);
            if (UIAssistant.main != null)
            {
                UIAssistant.main.ShowPage("Field");
            }
        }

        // After a move: the game's move reactions one after another, highest priority first, then the
        // board waits (Project.onPlayingModeChanged with Wait).
        internal IEnumerator MoveReactions()
        {
            IEnumerable<Reaction> reactions = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == typeof(Reaction).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(Reaction)) && !t.IsAbstract)
                .Select(t => (Reaction)Activator.CreateInstance(t))
                .Where(r => r.GetReactionType() == ReactionType.Move)
                .OrderByDescending(r => r.GetPriority());
            foreach (Reaction reaction in reactions.ToList())
            {
                yield return reaction.React();
            }
            Project.onPlayingModeChanged.Invoke(PlayingMode.Wait);
        }
    }

    public class SessionSettings
    {
        public bool sBoostersEnable = true;
        public bool mBoostersEnable = true;
    }

    public class SessionInfo
    {
        internal const string SavedSessionKey = "SavedSession";
        public static SessionInfo current;

        public LevelDesign design;
        public SessionSettings settings = new SessionSettings();
        public LevelRule rule;
        public IBooster mBooster;
        public bool boosterSelected;
        // Stand-in only: null while playing, then "Complete" or "Failed".
        public string outcome;
        int moves;

        public SessionInfo(LevelDesign design)
        {
            this.design = design;
            moves = design.movesCount;
            rule = new LevelRule(this);
        }

        public int GetMovesCount()
        {
            return moves;
        }

        public void AddMove()
        {
            moves++;
        }

        // A move made: the board reacts (see SessionAssistant.MoveReactions); out of moves, the level fails.
        public void BurnMove()
        {
            if (moves > 0)
            {
                moves--;
            }
            if (SessionAssistant.main != null)
            {
                SessionAssistant.main.StartCoroutine(SessionAssistant.main.MoveReactions());
            }
            if (moves == 0)
            {
                rule.Fail();
            }
        }

        public string[] SessionEventKeys()
        {
            return new string[] { "Level:" + design.number, "MovesLeft:" + moves, "Outcome:" + outcome };
        }

        public static void RemoveSavedSession()
        {
            PlayerPrefs.DeleteKey(SavedSessionKey);
        }
    }

    public class LevelRule
    {
        readonly SessionInfo session;

        public LevelRule(SessionInfo session)
        {
            this.session = session;
        }

        // Stand-in only: the level's goal is reached (what the board would decide).
        public void Complete()
        {
            if (!End("Complete"))
            {
                return;
            }
            if (CurrentUser.main != null)
            {
                CurrentUser.main.UpdateLevelStatistic(session.design.number, s => s.complete = true);
                UserUtils.WriteProfileOnDevice(CurrentUser.main);
            }
            Project.onLevelComplete();
            Project.onLevelEnd();
            AudioAssistant.Shot("YouWin");
            ShowPage("YouWin");
        }

        // Fail and FailMild end the level the same way here: there is no board to treat differently.
        public void Fail()
        {
            FailMild();
        }

        public void FailMild()
        {
            if (!End("Failed"))
            {
                return;
            }
            Project.onLevelEnd();
            AudioAssistant.Shot("YouLose");
            ShowPage("YouLose");
        }

        bool End(string outcome)
        {
            if (session.outcome != null)
            {
                return false;
            }
            session.outcome = outcome;
            return true;
        }

        static void ShowPage(string page)
        {
            if (UIAssistant.main != null)
            {
                UIAssistant.main.HideAll(true);
                UIAssistant.main.ShowPage(page);
            }
        }
    }

    public enum PlayingMode
    {
        Playing,
        Wait
    }

    [Serializable]
    public class PlayingModeEvent : UnityEvent<PlayingMode>
    {
    }

    public static class Project
    {
        // Never null; ClearDelegates empties them again.
        public static Action onLevelComplete = delegate { };
        public static Action onLevelEnd = delegate { };
        public static PlayingModeEvent onPlayingModeChanged = new PlayingModeEvent();

        public static void ClearDelegates()
        {
            onLevelComplete = delegate { };
            onLevelEnd = delegate { };
            onPlayingModeChanged.RemoveAllListeners();
        }
    }
}
