/*
 * Serializable synthesis recipe whose fields are exposed read-only, with index accessors that
 * return null for a missing list or an out-of-range index. NormalizeResultProbability writes each
 * result's probability as its share of the summed probabilityWeight.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 合成のレシピ定義
/// </summary>
[Serializable]
public class CSynthesisRecipeDef : ISynthesisRecipeDef
{
	public int id;
	public int duration;
	public string name;
	[Multiline(2)]
	public string description;
	public List<CSynthesisMaterialData> materialDataList;
	public List<CSynthesisResult> resultList;


	public int Id{ get{ return this.id; } }

	public int Duration{ get{ return this.duration; } }

	public string Name{ get{ return this.name; } }
	
	public string Description{ get{ return this.description; } }

	public int MaterialDataCount{ get{ return (null == this.materialDataList ? 0 : this.materialDataList.Count); } }
	
	public int ResultCount{ get{ return (null == this.resultList ? 0 : this.resultList.Count); } }

	public ISynthesisMaterialData GetMaterialData( int i_Index )
	{
		if( null == this.materialDataList || i_Index < 0 || this.materialDataList.Count <= i_Index ) {
			return null;
		}

		return this.materialDataList[ i_Index ];
	}

	public ISynthesisResult GetResult( int i_Index )
	{
		if( null == this.resultList || i_Index < 0 || this.resultList.Count <= i_Index ) {
			return null;
		}
		
		return this.resultList[ i_Index ];
	}

	public void NormalizeResultProbability()
	{
		// An empty or null result list leaves every probability untouched.
		int length = this.ResultCount;
		if( length <= 0 ) return;

		float fTotal = 0f;
		foreach( CSynthesisResult data in this.resultList ) {
			fTotal += data.probabilityWeight;
		}

		// Example: weights 1 and 3 sum to 4, giving probabilities 0.25 and 0.75.
		if( 0 < fTotal ) {
			foreach( CSynthesisResult data in this.resultList ) {
				data.probability = data.probabilityWeight / fTotal;
			}
		} else {
			// With a total of zero or less, every result gets an equal share; three results get
			// about 0.333 each.
			float fRatio = ( 1f / length );
			foreach( CSynthesisResult data in this.resultList ) {
				data.probability = fRatio;
			}
		}
	}
}
