/*
 * Shows a time as MM:SS with four Image digits, each taking its sprite from numberSprites by digit
 * value, so the list needs entries 0 to 9.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SpriteClock : MonoBehaviour //時計表示
{
    public List<Sprite> numberSprites;  // 色々な数字のスプライト画像

    public Image min10;            //分の10の位
    public Image min1;             //分の1の位
    public Image sec10;            //秒の10の位
    public Image sec1;             //秒の1の位


    // 時間指定をして反映する
    public void SetTimeLimit(float i_TimeSec)
    {
        if (i_TimeSec < 0)
        {
            return;
        }

        // Rounds up and caps at 5999 seconds (99:59): 125.2 becomes 126, which is 2 minutes 6
        // seconds.
        int iTime = Mathf.CeilToInt(i_TimeSec);
        if (iTime > 99 * 60 + 59)
        {
            iTime = 99 * 60 + 59;
        }

        int minNumber = iTime / 60;                 // 分
        int secNumber = iTime - (minNumber * 60);   // 秒

        // Each value is formatted as two digits and split; 2 minutes gives "02", so the tens digit
        // is 0.
        int min10num = int.Parse(minNumber.ToString("00")[0].ToString());
        int min1num = int.Parse(minNumber.ToString("00")[1].ToString());
        int sec10num = int.Parse(secNumber.ToString("00")[0].ToString());
        int sec1num = int.Parse(secNumber.ToString("00")[1].ToString());

        // A zero tens-of-minutes digit is hidden rather than drawn, so 2:06 shows as three digits.
        if (min10num > 0)
        {
            min10.enabled = true;
            
            this.min10.sprite = numberSprites[min10num];            // 表示すべき値に対応したスプライト画像を表示
        }
        else
        {
            min10.enabled = false;
        }
        min1.sprite = numberSprites[min1num];            // 表示すべき値に対応したスプライト画像を表示
        sec10.sprite = numberSprites[sec10num];            // 表示すべき値に対応したスプライト画像を表示
        sec1.sprite = numberSprites[sec1num];            // 表示すべき値に対応したスプライト画像を表示
    }
    public void Set9999()
    {
            // Only swaps sprites; the min10 image keeps whatever enabled state SetTimeLimit left
            // it in.
            this.min10.sprite = numberSprites[9];            // 表示すべき値に対応したスプライト画像を表示

            this.min1.sprite = numberSprites[9];            // 表示すべき値に対応したスプライト画像を表示

        this.sec10.sprite = numberSprites[9];            // 表示すべき値に対応したスプライト画像を表示

        this.sec1.sprite = numberSprites[9];            // 表示すべき値に対応したスプライト画像を表示
    }
}
