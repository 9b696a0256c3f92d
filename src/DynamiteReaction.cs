/*
 * Counts down each active dynamite by one layer per move, detonates those that reach zero, then
 * arms a mild level failure. If none is active or none reaches zero, the coroutine ends without a
 * result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Yurowm.GameCore;

public class DynamiteReaction : Reaction
{
    public override int GetPriority() { return 200; }

    public override ReactionType GetReactionType() { return ReactionType.Move; }

    public override IEnumerator React()
    {
        List<Dynamite> active = ILiveContent.GetAll<Dynamite>(x => x.isActiveContent);
        Debug.Log("Should show level fail 1");
        if (active.Count == 0) yield break;

        List<Dynamite> killers = new List<Dynamite>();
        killers.Clear();
        Debug.Log("Should show level fail 2");

        foreach (Dynamite d in active)
        {
            // A dynamite at layer 1 drops to 0 and is collected; one at 3 drops to 2 and survives.
            d.layer -= 1;
            d.OnChangeLayer(d.layer);
            if (d.layer <= 0) killers.Add(d);
        }
        Debug.Log("Should show level fail 3");

        if (killers.Count == 0) yield break;
        Debug.Log("Should show level fail 4 : " + killers.Count);

        // Every dynamite is decremented before any explodes.
        foreach (Dynamite k in killers)
            k.Explosion();
        Debug.Log("Should show level fail 5");
        // Failing waits for the next switch to Wait mode, so the explosions and the falling pieces
        // play out before the level ends; the listener then removes itself.
        UnityAction<PlayingMode> fail = null;
        // The listener is declared first so the lambda can remove itself.
        fail = x =>
        {
            if (x == PlayingMode.Wait)
            {
                Project.onPlayingModeChanged.RemoveListener(fail);
                SessionInfo.current.rule.FailMild();
            }
        };
        Project.onPlayingModeChanged.AddListener(fail);
        Debug.Log("Should show level fail 6");


        // Gravity is requested only after an explosion.
        yield return ReactionResult.Gravity;
    }
}
