/*
 * Opens or closes the clan chat panel by setting its Open animator bool, plays the OK or cancel
 * system sound, and disables HomeSceneSleepController while the panel is open.
 */
using UnityEngine;

public class ClanChatButtonController : MonoBehaviour
{
    [SerializeField]
    private Animator clanPannel;

    private static readonly int anim_OpenChat = Animator.StringToHash("Open");

    public void togglePannel(bool b)
    {
        if (b) CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
        else CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Cancel);

        clanPannel.SetBool(anim_OpenChat, b);
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = !b;
    }
}
