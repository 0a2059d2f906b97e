/*
 * Animates a rating change and, when the rank changed too, a rank up or down. OpenRankRatingWindow
 * is a coroutine: it stores the close callback, registers closing on the back history and opens.
 * It then counts the rating toward its new value while filling a gauge within the current rank's
 * band, and only afterwards sets the new rank image and triggers the rank animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class RankChangeWindow : AUIMessageWin
{
    [Header("Rating")]
    [SerializeField] UINumberCounter ratingText;
    [SerializeField] Text rankMinRatingText;
    [SerializeField] Text rankMaxRatingText;
    [SerializeField] Image ratingGauge;

    [Space]

    [Header("Rank")]
    [SerializeField] PlayerRankImage prevRankImg;
    [SerializeField] PlayerRankImage afterRankImg;
    [SerializeField] Text rankChaningText;

	[Space]

	[SerializeField] Animator animator;
	
	/// <summary>
	/// Shared by the back-history action and OnClickCloseRankRatingWindow, so either path runs it
	/// once the close finishes.
	/// </summary>
	System.Action closeAction;

	private static RankChangeWindow m_Instance = null;

	int minRating;
	int maxRating;
	int rankSpan;

	private readonly int anim_RankUp = Animator.StringToHash( "RankUp" );
	private readonly int anim_RankDown = Animator.StringToHash( "RankDown" );

	public static RankChangeWindow GetInstance( Transform i_Parent )
	{
		if( m_Instance == null )
		{
			GameObject obj = Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( "Prefabs/UI/OutGame/RankChangeWindow" ),
				new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity ) as GameObject;

			if( obj == null )
			{
				return null;
			}

			m_Instance = obj.GetComponent<RankChangeWindow>();
		}

		if( i_Parent != null )
		{
			m_Instance.gameObject.transform.parent = i_Parent;
		}

		m_Instance.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		return m_Instance;
	}

	public IEnumerator OpenRankRatingWindow(int prevRating, int afterRating, int prevRank, int afterRank, System.Action i_closeAction = null)
	{
		closeAction = i_closeAction;

		BackHistoryManager.Instance.AddAction(() =>
		{
			Close( () =>
			{
				if ( closeAction != null ) closeAction();
			});
		});

		Open();

		prevRankImg.SetRank(prevRank);

        yield return PlayRatingChangeAnimation(prevRating, afterRating);

        if (prevRank != afterRank)
        {
            afterRankImg.SetRank(afterRank);
            // A smaller rank number counts as a rank up, for example 4 to 3.
            PlayRankChangeAnimation(afterRank < prevRank);
        }
	}

    IEnumerator PlayRatingChangeAnimation(int prevRating, int afterRating)
    {
        UpdateMinMaxRating(prevRating);

        float time = 0f;

        float animationTime;

        // An unchanged rating skips the counter and the loop and only sets the final gauge fill.
        if (prevRating == afterRating)
        {
            ratingText.SetText(prevRating.ToString());
            animationTime = 0f;
        }
        else
        {
            ratingText.SetTargetNumber(prevRating, afterRating);
            animationTime = ratingText.GetCountPeriod();
        }

        while (time < animationTime)
        {
            int rating = (int)Mathf.Lerp(prevRating, afterRating, time / animationTime);

            // Example: a band of 1000 to 1199 gives rankSpan 199, so a rating of 1100 fills about
            // 0.50 of the gauge.
            ratingGauge.fillAmount = (float)(rating - minRating) / (float)rankSpan;

            time += Time.deltaTime;

			// 문구 실시간 업데이트 부분
			if (rating < minRating || rating > maxRating)
			{
				UpdateMinMaxRating( rating );
			}
			
            yield return null;
        }

        // Sets the exact final fill, since the loop ends before reaching afterRating.
        ratingGauge.fillAmount = (float)(afterRating - minRating) / (float)rankSpan;
    }

    void UpdateMinMaxRating(int rating)
    {
        int playerRank;

        CMonoSingleton<CResourceManager>.Instance.DB.SetCurrentRankRatingData(rating,
            out playerRank, out minRating, out maxRating);

        // Outside ranks 2 to 7, minRating and maxRating still take the database values, but
        // rankSpan and both labels keep their previous contents.
        if (playerRank > 7 || playerRank < 2) return;

        rankSpan = maxRating - minRating;

        // Rank 7 hides the lower label and rank 2 hides the upper one. The upper label shows
        // maxRating + 1, so a band ending at 1199 shows 1200.
        rankMinRatingText.text = playerRank > 6 ? string.Empty : minRating.ToString();
        rankMaxRatingText.text = playerRank < 3 ? string.Empty : (maxRating + 1).ToString();
    }

    void PlayRankChangeAnimation(bool isRankUp)
    {
		if ( isRankUp )
		{
			animator.SetTrigger( anim_RankUp );
			rankChaningText.text = "ランクが昇格しました！";
			rankChaningText.gameObject.SetActive( true );
		}
		else
		{
			animator.SetTrigger( anim_RankDown );
			rankChaningText.text = "ランクが降格しました。";
			rankChaningText.gameObject.SetActive( true );
		}
    }

	public void OnClickCloseRankRatingWindow()
	{
		// Removing the back action first stops the back key from closing the window again.
		BackHistoryManager.Instance.PopAction();
		
		Close( () =>
		{
			if ( closeAction != null ) closeAction();
		} );
	}
}
