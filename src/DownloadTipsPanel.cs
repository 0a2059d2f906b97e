/*
 * Runs a slideshow of tip images on top of SlidePanel, looping over a list of tip image paths.
 * Each step loads the current sprite asynchronously and fades it in; AutoChange then waits ten
 * seconds and advances. SetData wraps indexes past either end, so the show cycles until it is
 * stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DownloadTipsPanel : SlidePanel
{
    [SerializeField] private Image frame;
    [SerializeField] private Image bg;

    [SerializeField] private CSO_TipsImagePathList tipsList;


    public string ServerPath { get; set; }

    private void setRange()
    {
        startIndex = 0;
        // The range is recomputed on every SetData from the list size; 5 tips give 0 to 4.
        endIndex = tipsList.GetListMax() - 1;
    }

    public override void SetData(int index)
    {
        StopCoroutine(this.AutoChange());
        this.setRange();
        // Out-of-range indexes wrap instead of being ignored as in the base class: with 5 tips, -1
        // becomes 4 and 5 becomes 0.
        if (index < startIndex)
        {
            this.SetData(endIndex);
            return;
        }
        if (index > endIndex)
        {
            this.SetData(startIndex);
            return;
        }
        // Made fully transparent so the fade in load starts from zero alpha.
        bg.color = new Color(1, 1, 1, 0);
        StopCoroutine(load());
        base.SetData(index);
    }

    private void showData()
    {

    }


    protected override IEnumerator load()
    {

        string name = tipsList.GetTipsImagePath(currentIndex);
        bg.gameObject.SetActive(false);

        
        bool loadFlg = false;
        bool loadFailed = false;
        CResourceManager resMan = CMonoSingleton<CResourceManager>.Instance;
        resMan.LoadAsync<Sprite>(name, (sp) =>
        {
            if (sp == null)
            {
                // When a sprite fails to load, the slideshow restarts from the first tip instead
                // of waiting forever on loadFlg; if the first tip itself fails, it stops.
                loadFailed = true;
                if (currentIndex != 0)
                {
                    currentIndex = 0;
                    SetData(currentIndex);
                }
                return;
            }
            loadFlg = true;
            bg.sprite = sp;
            bg.gameObject.SetActive(true);
        });

        // Waits one frame at a time until the callback reports either a sprite or a failure.
        while (!loadFlg)
        {
            if (loadFailed)
            {
                yield break;
            }
            yield return null;
        }

        //フェードイン開始
        float alpha = 0;
        // Alpha rises by 0.1 per frame until it passes 1, so the fade takes about ten frames at
        // any frame rate.
        while (bg.color.a <= 1)
        {
            alpha += 0.1f;
            bg.color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        // The next auto-advance is scheduled only after a successful load and fade.
        this.StartCoroutine(AutoChange());
        yield return null;
    }

    public IEnumerator AutoChange()
    {
        float startTime = Time.time;
        float elapsedTime = Time.time - startTime;

        // Counts ten seconds of Time.time, which stands still while timeScale is zero, then
        // advances by one; the wrap in SetData turns the last index back into the first.
        while (elapsedTime < 10)
        {
            elapsedTime = Time.time - startTime;
            yield return null;
        }
        this.SetData(currentIndex + 1);
        yield break;
    }


    public void PlayVoice()
    {
    }
}
