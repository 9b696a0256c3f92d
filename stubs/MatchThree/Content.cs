// Stand-in for the match-three framework's board content (IBooster, booster kinds, ILiveContent,
// Dynamite, Reaction): plain components and data with no board around them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
    public class IBooster : MonoBehaviour
    {
        public ItemID itemID;
        public bool localized;
        public string title;
        public string description;
    }

    public interface ISingleUseBooster
    {
    }

    public interface IMultipleUseBooster
    {
    }

    public class ILiveContent : MonoBehaviour
    {
        // The live contents of type T in the loaded scenes that pass filter.
        public static List<T> GetAll<T>(Func<T, bool> filter) where T : ILiveContent
        {
            List<T> all = new List<T>(FindObjectsOfType<T>());
            return filter == null ? all : all.FindAll(x => filter(x));
        }
    }

    public class Dynamite : ILiveContent
    {
        public bool isActiveContent = true;
        // Moves left before it explodes.
        public int layer = 3;
        public int shownLayer = 3;

        public void OnChangeLayer(int newLayer)
        {
            shownLayer = newLayer;
        }

        public void Explosion()
        {
            isActiveContent = false;
            Destroy(gameObject);
        }
    }

    public enum ReactionType
    {
        Move
    }

    public enum ReactionResult
    {
        Gravity
    }

    public abstract class Reaction
    {
        public abstract int GetPriority();
        public abstract ReactionType GetReactionType();
        public abstract IEnumerator React();
    }
}
