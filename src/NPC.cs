/*
 * Switches the helper's Animator to the idle, thinking, right or wrong state by name, fetching the
 * Animator again on each call.
 */
using UnityEngine;

/// <summary>
/// 游戏中的小助手
/// </summary>
public class NPC : MonoBehaviour
{
    public void npcIdle()
    {
        this.GetComponent<Animator>().Play("idle");
    }

    public void npcThinking()
    {
        this.GetComponent<Animator>().Play("thinking");
    }

    public void npcRight()
    {
        this.GetComponent<Animator>().Play("right");
    }

    public void npcWrong()
    {
        this.GetComponent<Animator>().Play("wrong");
    }
}
