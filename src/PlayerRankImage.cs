/*
 * Shows the player rank icon from IconPool for a rank. The image is hidden for ranks at or below
 * zero, ranks at or beyond the pool's icon count, and ranks with no sprite.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerRankImage : MonoBehaviour
{
    [SerializeField]
    Image TargetImage;

    public void SetRank(int rank)
    {
        if (rank <= 0 || rank >= IconPool.instance.PlayerRankIconCount)
        {
            TargetImage.gameObject.SetActive(false);
            return;
        }

        var sprite = IconPool.instance.GetPlayerRankImage(rank);
        if (sprite == null)
        {
            TargetImage.gameObject.SetActive(false);
            return;
        }

        TargetImage.sprite = sprite;
        TargetImage.gameObject.SetActive(true);
    }
}
