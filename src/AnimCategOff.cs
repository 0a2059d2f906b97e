/*
 * Keeps one static flag shared by every instance of this behaviour: entering a state sets it,
 * exiting clears it, and ISANIM reads or overrides it.
 */
using UnityEngine;

/// <summary>
/// 初期化専用アニメ終了用のステートマシンビヘイビア
/// </summary>
public class AnimCategOff : StateMachineBehaviour
{
    static bool mIsAnim;
    public static bool ISANIM { get { return mIsAnim; } set { mIsAnim = value; } }
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mIsAnim = true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mIsAnim = false;
    }
}
