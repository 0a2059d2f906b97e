/*
 * Holds one banner's ranking id and image path, read by key from a hashtable.
 */
using System.Collections;

public class BannerScrollNodeBase
{
	public int RankingId { get; private set; }

	public string ImagePass { get; private set; }

	public virtual void SetData(Hashtable inData)
	{
		// This unboxing cast throws if the key is missing or its value is not a boxed int.
		this.RankingId = (int)inData["ranking_id"];
		this.ImagePass = inData["image_pass"].ToString();
	}
}
