/*
 * Runs the gacha screen tutorial as steps counted in nStep. Each step first disables every button
 * under the main canvases, then enables only the one to press. Step 0 shows text and then arrows
 * the first banner; pressing it moves to step 1, which arrows OK. Pressing OK waits for the result
 * animation, then shows text and points at return. Pressing return shows more text and then points
 * at home. HomeButtonTap writes the tutorial data and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUITutorialGacha : MonoBehaviour
{
    private CUserTutorialData userTutorialData;

    [SerializeField]
    private GameObject[] mainCanvas;
    [SerializeField]
    private Button homeButton;

    [SerializeField]
    private GameObject listRoot;

    [SerializeField]
    private Button okButton;
    [SerializeField]
    private Button returnButton;

    [SerializeField]
    private Animator resultAnimator;

    private CUITutorialAdventure tutoAdv;
    private CUIArrowAnm tutoArrow;

    /// <summary>
    /// Current tutorial step; 0 is the banner step, 1 the OK step, and other values do nothing
    /// beyond disabling buttons.
    /// </summary>
    private int nStep;

    [SerializeField]
    private GameObject fundagePanel;


    private void Start()
    {
    }

    private void TutorialStepAction()
    {
        // Disabling everything first means only the control enabled by the step can be pressed.
        AllButtonInteractableChange(false);

        switch(nStep)
        {
            case 0:
                {
                    // The banner is armed only after this text sequence finishes.
                    tutoAdv.SetTextStart(CMonoSingleton<CResourceManager>.Instance.Load("Text/tuto_05_02") as TextAsset, () =>
                    {
                        BannersInteractable();
                    });
                        
                    break;
                }
            case 1:
                {
                    okButton.interactable = true;

                    // This arrow is created once here and later moved with ChangeParent to the
                    // return and home buttons.
                    tutoArrow = CUIArrowAnm.Instantiate(okButton.gameObject.transform, CUIArrowAnm.ArrowPos.upper, 0);

                    // Pressing OK starts the animation wait and hides the arrow; each run of step
                    // 1 adds another listener.
                    okButton.onClick.AddListener(() =>
                    {
                        StartCoroutine(waitAnimation());
                        tutoArrow.gameObject.SetActive(false);
                    });
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// すべてのボタンのInteractableを変更
    /// </summary>
    private void AllButtonInteractableChange(bool isInteractable)
    {
        // Passing true includes buttons on inactive children of every canvas.
        for(int i=0;i< mainCanvas.Length;i++)
        {
            Button[] buttons = mainCanvas[i].GetComponentsInChildren<Button>(true);
            for (int j = 0; j < buttons.Length; j++)
            {
                buttons[j].interactable = isInteractable;
            }
        }
    }

    /// <summary>
    /// 見えているバナーのみ押せるように設定(2つ目ステップ)
    /// </summary>
    private void BannersInteractable()
    {
        // Without includeInactive, only active banner nodes are found; the loop stops at the first
        // non-null one, so exactly one banner gets the arrow and callback.
        CGachaSimple_ListNode[] forGachaNodeList = listRoot.GetComponentsInChildren<CGachaSimple_ListNode>();
        foreach (CGachaSimple_ListNode forGachaNode in forGachaNodeList)
        {
            if (forGachaNode != null)
            {
                forGachaNode.TutorialArrowView(CallbackGachaNode);
                break;
            }
        }
    }

    /// <summary>
    /// ガチャノード押事の処理
    /// </summary>
    private void CallbackGachaNode()
    {
        // Moves the banner press on to step 1.
        nStep++;
        TutorialStepAction();
    }

    /// <summary>
    /// Animation完了を待つ
    /// </summary>
    private System.Collections.IEnumerator waitAnimation()
    {
        // After a fixed 0.5-second delay, layer 0 is checked every frame until normalizedTime
        // reaches 1, meaning the current state has played through once.
        yield return new WaitForSeconds(0.5f);

        AnimatorStateInfo info = resultAnimator.GetCurrentAnimatorStateInfo(0);
        while (info.normalizedTime < 1)
        {
            yield return null;
            info = resultAnimator.GetCurrentAnimatorStateInfo(0);
        }
        GachaResultText();
        
    }

    /// <summary>
    /// ガチャ結果表示後の説明文(ステップ3)
    /// </summary>
    private void GachaResultText()
    {
        // The return button is enabled and wired only after this text ends, and the OK arrow is
        // reused for it.
        tutoAdv.SetTextStart(CMonoSingleton<CResourceManager>.Instance.Load("Text/tuto_05_03") as TextAsset, () =>
        {
            returnButton.interactable = true;
            returnButton.onClick.AddListener(CallbackReturnButton);
            tutoArrow.ChangeParent(returnButton.gameObject.transform,CUIArrowAnm.ArrowPos.upper,0);
        });
    }

    /// <summary>
    /// ガチャ結果後の「戻る」ボタンの処理
    /// </summary>
    private void CallbackReturnButton()
    {
        returnButton.interactable = false;
        tutoArrow.gameObject.SetActive(false);
        tutoAdv.SetTextStart(CMonoSingleton<CResourceManager>.Instance.Load("Text/tuto_05_04") as TextAsset, () =>
        {
            // Moving the panel to last sibling draws it above its siblings before the home button
            // is pointed at.
            if (fundagePanel != null)
            {
                fundagePanel.gameObject.transform.SetAsLastSibling();
            }
            homeButton.interactable = true;
            tutoArrow.ChangeParent(homeButton.gameObject.transform, CUIArrowAnm.ArrowPos.under, 0);
        });
    }

    /// <summary>
    /// Advances a step only when the toggle turns on; turning it off is ignored.
    /// </summary>
    private void CallbackWeaponTabToggle(bool flg)
    {
        if(flg == true)
        {
            nStep++;
            TutorialStepAction();
        }
    }

    /// <summary>
    /// ホームボタン押下時にチュートリアルフラグアップ
    /// </summary>
    private void HomeButtonTap()
    {
        // SetTutorialData changes the data in memory and Save persists it.
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetTutorialData(userTutorialData);
        CMonoSingleton<CSaveDataManager>.Instance.Save();
    }
}
